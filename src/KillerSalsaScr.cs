/*
 * Moves a hazard upward while Rising and sets a touching player's health to zero, then keeps
 * rising for AfterKillTime before stopping.
 */
using UnityEngine;

public class KillerSalsaScr : MonoBehaviour {

	public enum Staters
	{
		Waiting,
		Rising,
		Killed,
		Stopped,
	}

	public float RiseSpeed;

	public float AfterKillTime;
	private float Timer;

	public Staters CurrState;

	void OnTriggerStay(Collider Detektor)
	{
		// Leaving Rising limits this to one kill per rise.
		if (CurrState == Staters.Rising)
		{
			if (Detektor.gameObject.tag == "Player")
			{
				Detektor.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth = 0;

				Timer = Time.time + AfterKillTime;

				CurrState = Staters.Killed;
			}
		}
	}

	void OnEnable()
	{
		// Deactivates itself when the camera countdown has run out and is not marked done.
		if (PlayerPrefs.GetFloat("CameraCountdownVal") <= 0 && PlayerPrefs.GetInt("CameraCountdownDone") != 1)
		{
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		UberM();
	}

	void UberM()
	{
		switch (CurrState)
		{
		case Staters.Rising:
			
			transform.Translate(Vector3.up * RiseSpeed * Time.deltaTime);
			
			break;
		
		case Staters.Killed:
			
			
			transform.Translate(Vector3.up * RiseSpeed * Time.deltaTime);
			
			if (Time.time >= Timer)
			{
				CurrState = Staters.Stopped;
			}
			
			break;
		}
	}
}
