using UnityEngine;
/// <summary>
/// This is the new Kamikase death script
/// </summary>
public class KamikaseDeathScript : MonoBehaviour
{
    PlayerTrackingFunctions TrackingFunctions = new PlayerTrackingFunctions();

    public bool RealEnemy;
    public bool Defeated;
    public string DeathLeft;
    public string DeathRight;
    public AudioClip DeathSound;
    

    GameObject Player;
    tk2dSpriteAnimator SpriteAnimator;

    public bool Doner;
    void animodelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        Doner = true;
    }
    // Use this for initialization
    void Start()
    {


        Doner = false;

        // The body is frozen and every collider is turned off, so the dying enemy no longer blocks
        // or hurts anyone.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        GetComponent<Collider>().enabled = false;

        GetComponent<BoxCollider>().enabled = false;
        GetComponent<CapsuleCollider>().enabled = false;
        // First its checked if its a real enemy or just a hitting with his partner
        Player = GameObject.Find("Main Character(Clone)");
        SpriteAnimator = GetComponent<tk2dSpriteAnimator>();

        if (RealEnemy == true)
        {
            // if its an actual enemy this part controls the direction on which the animation and the rotation
            // of the enemy will face
            if (Player.transform.position.x > transform.position.x)
                SpriteAnimator.Play(DeathRight);
                

            if (Player.transform.position.x <= transform.position.x)
                SpriteAnimator.Play(DeathLeft);
                

            // Finally it makes the sound effect and if defeated true, it makes it so that they give you experience
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().Stop();
            if (DeathSound != null)
                GetComponent<AudioSource>().PlayOneShot(DeathSound);
            if (Defeated == true)
            {
                PlayerExperienceTracker Experience = GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>();
                // Experience is only given while the player's level is below the enemy's CapForXP.
                if (Experience.PlayerLevel < GetComponent<DeadEnemyScript>().CapForXP)
                {
                    Experience.LevelEXP += GetComponent<DeadEnemyScript>().GivenEXP;
                    Experience.TotalEXP += GetComponent<DeadEnemyScript>().GivenEXP;
                }
            }
            
            // Doner is set only when the death animation ends, and that is what lets the player go
            // back to exploring.
            SpriteAnimator.AnimationCompleted = animodelegate;
        }
        else // if its not an enemy and is a normal part of the story, it checks if its defeated to make the particle effects appear
        {
            if (Defeated)
                GetComponent<DeadEnemyScript>().Defeated = true;
                else
                GetComponent<DeadEnemyScript>().Defeated = false;
            
            GetComponent<Collider>().enabled = false;
                    
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<CapsuleCollider>().enabled = false;
            
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
            GetComponent<DeadEnemyScript>().enabled = true;

            Doner = true;
        }
    }
    /// <summary>
    /// After the enemy finishes dying the player is put back to exploring (unless tossed) and then this script
    /// turns itself off
    /// </summary>
    void Update()
    {
        // It always stops the body from moving
        if (GetComponent<Rigidbody>().velocity != Vector3.zero)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Collider>().enabled = false;
        }
        if (Doner == true && TrackingFunctions.PlayerFindingMethod3() != null)
        {
            Explore_Movement Movement = TrackingFunctions.PlayerFindingMethod3().GetComponent<Explore_Movement>();
            // Once the player is Exploring the script turns itself off. A Tossed player is left
            // alone until that state ends.
            if (Movement.Over_State == Explore_Movement.Player_States.Exploring)
            {
                enabled = false;
            }
            else if (Movement.Over_State != Explore_Movement.Player_States.Tossed)
            {
                Movement.Over_State = Explore_Movement.Player_States.Exploring;
            }
        }


    }
}
