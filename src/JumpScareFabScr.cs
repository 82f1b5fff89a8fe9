/*
 * Shows a randomly chosen jump scare as a fullscreen flipbook, then returns the object to the
 * pool. OnEnable picks the scare and schedules two times in Values; Update advances frames and
 * plays one sound; OnGUI draws the current frame.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class JumpScareBuilder
{
	public string ScareName;
	public AudioClip ScareSound;
	
	public Texture2D[] ScareImages;
}

public class JumpScareFabScr : MonoBehaviour {

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public List<JumpScareBuilder> JumpScares = new List<JumpScareBuilder>();

	GameObject PlayerS;

	private Explore_Movement Explorer;

	private List <Texture2D> SelectedScare = new List<Texture2D>();

	public List<AudioClipsBuilder> ScareSounds = new List<AudioClipsBuilder>();

	float CurrentTime;

	int ScareCounter;

	public bool Sounded = false;

	private PlayerTrackingFunctions TrackingFunctions = new PlayerTrackingFunctions();


	void OnEnable()
	{
		Sounded = false;

		// ScareCounter first holds the chosen scare's index, then is reset and reused as the frame
		// index.
		ScareCounter = TrackingFunctions.RandomizerMethod(JumpScares.Count, 0, 2000 * JumpScares.Count, 0);

		SelectedScare = new List<Texture2D>();
		SelectedScare.Clear();

		for (int i = 0; i < JumpScares[ScareCounter].ScareImages.Length; i++)
		{
			SelectedScare.Add(JumpScares[ScareCounter].ScareImages[i]);
		}

		ScareCounter = 0;

		CurrentTime = Time.time;

		// Values needs four entries: 0 is the end time and 1 the next frame switch, set from the
		// durations in 2 and 3.
		Values[0].ParamValue = CurrentTime + Values[2].ParamValue;

		Values[1].ParamValue = CurrentTime + Values[3].ParamValue;
	}

	void OnGUI()
	{
		GUI.depth = 0;

		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),SelectedScare[ScareCounter]);
	}

	void Update()
	{
		CurrentTime = Time.time;

		UberM();
	}

	void UberM()
	{
		if (CurrentTime > Values[0].ParamValue)
		{
			DoneM();
		}
		else 
		{
			TextSelectM();

			SoundItM();
		}
	}

	void TextSelectM()
	{
		if (CurrentTime > Values[1].ParamValue)
		{
			if (ScareCounter >= SelectedScare.Count - 1)
			{
				ScareCounter = 0;
			}
			else 
			{
				ScareCounter++;
			}

			Values[1].ParamValue = CurrentTime + Values[3].ParamValue;
		}
	}

	void SoundItM()
	{
		if (!Sounded)
		{
			// The sound plays once at a quarter of the frame count by integer division: frame 2 of
			// 8, or at once with fewer than four.
			if (ScareCounter >= SelectedScare.Count / 4)
			{
				TrackingFunctions.PlayOneShotOnSecondary(ScareSounds[TrackingFunctions.RandomizerMethod(ScareSounds.Count, 0, ScareSounds.Count * 2000, 0)].Clip);
				Sounded = true;
			}
		}
	}

	void DoneM()
	{
		ObjectPool.Recycle(transform);
	}
}
