using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Shared helpers the scripts create with new: which input is in use, a scaled random roll, the
/// secondary audio source on the main camera, and finding the player.
/// </summary>
public class PlayerTrackingFunctions
{
    public Explore_Movement.InputType CheckIfControllerConnectedM()
    {
        if (CheckBoolIfControllerConnectedM())
        {
            return Explore_Movement.InputType.PcController;
        }
        return Explore_Movement.InputType.MouseAndKey;
    }

    public bool CheckBoolIfControllerConnectedM()
    {
        return Gamepad.current != null;
    }

    /// <summary>
    /// Rolls between RollMin and RollMax and scales the roll onto Amount options starting at
    /// Lowest. For example (3, 0, 6000, 0) gives 0, 1 or 2, each as likely.
    /// </summary>
    public int RandomizerMethod(int Amount, int Lowest, int RollMax, int RollMin)
    {
        int Roll = Random.Range(RollMin, RollMax);

        return Lowest + (Roll - RollMin) * Amount / (RollMax - RollMin);
    }

    AudioSource SecondarySourceM()
    {
        return GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>();
    }

    public void PlayOneShotOnSecondary(AudioClip Clip)
    {
        SecondarySourceM().PlayOneShot(Clip);
    }

    /// <summary>
    /// Called every frame while a looped sound is wanted, so the clip is only started when it is
    /// not already the one playing.
    /// </summary>
    public void PlayLoopedInSecondary(AudioClip Clip)
    {
        AudioSource Secondary = SecondarySourceM();

        if (Secondary.clip != Clip || !Secondary.isPlaying)
        {
            Secondary.clip = Clip;
            Secondary.loop = true;
            Secondary.Play();
        }
    }

    public void StopLoopedInSecondary()
    {
        SecondarySourceM().Stop();
    }

    public GameObject PlayerFindingMethod3()
    {
        return GameObject.FindWithTag("Player");
    }
}
