/*
 * Replaces a grass block with a transition object, at once if a saved pref matches or when a
 * dialog reaches FallDialogNumber, then disables itself.
 */
using UnityEngine;

public class JungleMazeBlockManager : MonoBehaviour {

	public enum Staters
	{
		Idle,
		Talking,
		Done
	}

	public PrefsBuilderScript CheckPref;
	
	public GameObject TransistObjt;
	public GameObject GrassObjt;

	public DialogScript Dialogger;

	public int FallDialogNumber;

	public AudioClip FallingSound;

	public Staters CurrState;

	void Start()
	{
		if (PlayerPrefs.GetInt(CheckPref.PrefName) == CheckPref.PrefValue)
		{
			TransistObjt.SetActive(true);

			GrassObjt.SetActive(false);

			CurrState = Staters.Done;

			enabled = false;
		}
		else 
		{
			TransistObjt.SetActive(false);

			GrassObjt.SetActive(true);

			CurrState = Staters.Idle;
		}
	}

	void Update()
	{
		switch (CurrState)
		{
		case Staters.Idle:
			// Talking starts when the dialog component is enabled; reaching the given dialog index
			// plays the sound and starts the grass's fall-back script.
			if (Dialogger.enabled)
			{
				CurrState = Staters.Talking;
			}
			break;
		
		case Staters.Talking:
			if (Dialogger.CurrentDialog >= FallDialogNumber)
			{
				PlayerTrackingFunctions TrackingFunctions = new PlayerTrackingFunctions();

				TrackingFunctions.PlayOneShotOnSecondary(FallingSound);

				TransistObjt.SetActive(true);

				GrassObjt.GetComponent<SpriteFallBackScr>().enabled = true;

				CurrState = Staters.Done;

				enabled = false;
			}
			break;
		}
	}
}
