/*
 * Scales a journal or map object to fit the main camera, then lets the player zoom it and, once
 * zoomed, pan it. OnEnable derives BaseSceneSizer from the camera's orthographic size and resets
 * state. Each Update with an orthographic camera runs the zoom state machine, which changes
 * CurrSizer and applies it as the scale, and then the move state machine, whose allowed pan range
 * grows with CurrSizer. The resulting offsets go to the PlayerJournalManagerScr on the same object
 * as its camera offset. MakeAutoZoomOutM eases the zoom back to base and recentres.
 */
using UnityEngine;

public class JournalResizerScr : MonoBehaviour {

	void Awake()
	{
		// GetComponentsInChildren includes this object itself, so a root with either name is
		// scaled too.
		Transform[] Black_Stuffs = gameObject.GetComponentsInChildren<Transform>();
		
		if (Black_Stuffs.Length > 0)
		{
			for (int i = 0; i < Black_Stuffs.Length; i++)
			{
				if (Black_Stuffs[i].name == "Black Solid Bg" || Black_Stuffs[i].name == "Black Bg")
				{
					Black_Stuffs[i].localScale = new Vector3(3, 3, 3);
				}
			}
		}
	}

	void OnEnable()
	{
		// The manager and camera are looked up on the first enable only; the camera must carry the
		// MainCamera tag.
		if (MainCamer == null)
		{
			SceneSizeHolder = BaseCamerSizer;

			Managert = GetComponent<PlayerJournalManagerScr>();

			MainCamer = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		}
		
		// At or below BaseCamerSizer the scale is orthographicSize / BaseCamerSizer, e.g. 4 / 5 =
		// 0.8. Above it, sizes from BaseCamerSizer to BaseCamerSizer * MaxSizer map onto
		// 1..MaxSizer, e.g. 7.5 with base 5 and MaxSizer 2 gives 1.5. InverseLerp clamps, so
		// larger sizes stop at MaxSizer.
		if (MainCamer.orthographicSize <= BaseCamerSizer)
		{
			BaseSceneSizer = Mathf.Lerp(0, 1, Mathf.InverseLerp(0, BaseCamerSizer, MainCamer.orthographicSize));
		}
		else 
		{
			BaseSceneSizer = Mathf.Lerp(1, MaxSizer, Mathf.InverseLerp(BaseCamerSizer, BaseCamerSizer * MaxSizer, MainCamer.orthographicSize));
		}

		Transform[] Black_Stuffs = gameObject.GetComponentsInChildren<Transform>();
		
		if (Black_Stuffs.Length > 0)
		{
			for (int i = 0; i < Black_Stuffs.Length; i++)
			{
				if (Black_Stuffs[i].name == "Black Solid Bg" || Black_Stuffs[i].name == "Black Bg")
				{
					Black_Stuffs[i].localScale = new Vector3(3, 3, 3);
				}
			}
		}

		OffsetY = 0;
		OffsetX = 0;

		if (Application.loadedLevelName == "Finale")
		{
			BaseSceneSizer *= 0.44f;
		}

		// Both limits are taken after the Finale reduction, so they shrink with it.
		MaxSceneSizer = BaseSceneSizer * ZoomInSizerMult;

		MinSceneSizer = BaseSceneSizer * ZoomInSizerMult3D;
		
		// A perspective camera starts at MinSceneSizer; zoom and pan only run with an orthographic
		// camera.
		switch (MainCamer.orthographic)
		{
		case true:
			CurrSizer = BaseSceneSizer;
			break;
		case false:
			CurrSizer = MinSceneSizer;
			break;
		}

		transform.localScale = new Vector3(CurrSizer, CurrSizer, CurrSizer);
		
		MoveState = MoveStaters.Awaiting;
		
		ZoomState = ZoomStaters.Normal;
	}

	void Update()
	{
		// With a SaveAlbumManagerSCr present the scale is held at CurrSizer and no input is read.
		if (GetComponent<SaveAlbumManagerSCr>())
		{
			transform.localScale = new Vector3(CurrSizer, CurrSizer, CurrSizer);
		}
		else 
		{
			// Zoom runs first so the pan limits use this frame's size.
			if (MainCamer.orthographic)
			{
				ZoomingM();
				
				MovingM();
			}
		}
	}

	void MovingM()
	{
		AllowedOffsetActM();
		
		switch (MoveState)
		{
		case MoveStaters.Awaiting:
			
			MoveAwaitingM();
			
			break;
		
		case MoveStaters.Centered:
			
			MoveCenteredM();
			
			break;
		
		case MoveStaters.Moved:
			
			MovedMovingM();
			
			break;
		
		case MoveStaters.AutoCentering:
			
			AutoCenteringM();
			
			break;
		}
		
		// A journal always reports zero horizontal offset; only a map pans sideways.
		switch (MainCamer.orthographic)
		{
		case true:
			Managert.CameraOffset = new Vector3(ObjtType == ObjectTypes.Journal? 0 : OffsetX, OffsetY, Managert.CameraOffset.z);
			break;
		case false:
			Managert.CameraOffset3D = new Vector3(ObjtType == ObjectTypes.Journal? 0 : OffsetX, OffsetY, Managert.CameraOffset3D.z);
			break;
		}
		
		
	}

	/// <summary>
	/// Offsets shrink linearly from the snapshot to zero as CurrSizer falls from TempZoom to
	/// BaseSceneSizer; TempZoom 2, base 1 and CurrSizer 1.5 leave half of TempHeigh.
	/// </summary>
	void AutoCenteringM()
	{
		OffsetY = Mathf.Lerp(TempHeigh, 0, Mathf.InverseLerp(TempZoom, BaseSceneSizer, CurrSizer));

		if (ObjtType == ObjectTypes.Map)
		{
			OffsetX = Mathf.Lerp(TempSide, 0, Mathf.InverseLerp(TempZoom, BaseSceneSizer, CurrSizer));
		}
	}

	void MovedMovingM()
	{
		MoveDetectM();
	}

	void MoveDetectM()
	{
		XInputter = 0;
		YInputter = 0;
		
		// On a controller the secondary stick's Y drives zoom, so the primary stick's Y pans only
		// while that axis is idle.
		switch (TrackingFunctions.CheckIfControllerConnectedM())
		{
		case Explore_Movement.InputType.MouseAndKey:
			XInputter = NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x;
			YInputter = NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y;
			break;
		
		case Explore_Movement.InputType.PcController:
			XInputter = NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x;
			
			if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y == 0)
			{
				YInputter = NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y;
			}
			break;
		}

		switch (ObjtType)
		{
			case ObjectTypes.Journal:
		
				// Input moves the offset only while it lies inside the allowed band, and the clamp
				// keeps it there; positive input lowers the offset.
				if ((OffsetY <= AllowedOffsetY && OffsetY >= -AllowedOffsetY))
				{
					OffsetY -= YInputter * OffsetModdingSpeed * Time.deltaTime;
		
					OffsetY = Mathf.Clamp(OffsetY, -AllowedOffsetY, AllowedOffsetY);
				}
			break;

			case ObjectTypes.Map:
		
				if ((OffsetY <= AllowedOffsetY && OffsetY >= -AllowedOffsetY))
				{
					OffsetY -= YInputter * OffsetModdingSpeed * Time.deltaTime;
		
					OffsetY = Mathf.Clamp(OffsetY, -AllowedOffsetY, AllowedOffsetY);
				}
				if ((OffsetX <= AllowedOffsetX && OffsetX >= -AllowedOffsetX))
				{
					OffsetX -= XInputter * OffsetModdingSpeed * Time.deltaTime;
					
					OffsetX = Mathf.Clamp(OffsetX, -AllowedOffsetX, AllowedOffsetX);
				}
			break;
		}
	}

	void MoveCenteredM()
	{
		MoveDetectM();
		
		switch (ObjtType)
		{
			case ObjectTypes.Journal:
				// Passing the detection threshold switches to Moved, which keeps reading input;
				// only the auto zoom-out sets Centered again.
				if (OffsetY > OffsetDetectY || OffsetY < -OffsetDetectY)
				{
					MoveState = MoveStaters.Moved;
				}
			break;
			
			case ObjectTypes.Map:
				if (OffsetY > OffsetDetectY || OffsetY < -OffsetDetectY || OffsetX > OffsetDetectX || OffsetX < -OffsetDetectX)
				{
					MoveState = MoveStaters.Moved;
				}
			break;
		}
	}

	void AllowedOffsetActM()
	{
		if (MoveState != MoveStaters.Awaiting)
		{
			// Outside Awaiting the pan limit rises linearly from zero at BaseSceneSizer to
			// MaxOffset at MaxSceneSizer; base 1, max 2, CurrSizer 1.5 and MaxOffsetY 4 give 2.
			AllowedOffsetY = Mathf.Lerp(0, MaxOffsetY, Mathf.InverseLerp(BaseSceneSizer, MaxSceneSizer, CurrSizer));
			
			AllowedOffsetX = Mathf.Lerp(0, MaxOffsetX, Mathf.InverseLerp(BaseSceneSizer, MaxSceneSizer, CurrSizer));
		}
	}

	void MoveAwaitingM()
	{
		// Panning starts only once the manager reports Holding.
		if (Managert.CurrState == PlayerJournalManagerScr.Staters.Holding)
		{
			BaseY = transform.position.y;
			
			BaseX = transform.position.x;
			
			MoveState = MoveStaters.Centered;
		}
	}

	void ZoomingM()
	{
		switch (ZoomState)
		{
		case ZoomStaters.Normal:
			
			NormalStateM();
			
			break;
		
		case ZoomStaters.Zoomed:
			
			ZoomedStateM();
			
			break;
		
		case ZoomStaters.AutoZoomOut:
			
			AutoZoomOutM();
			
			break;
		}
		
		transform.localScale = new Vector3(CurrSizer, CurrSizer, CurrSizer);
	}

	void AutoZoomOutM()
	{
		// SmoothStep with t 0.15 covers 3t² − 2t³ = 0.06075 of the step, so AutoZoomOutSpeed 2
		// over a 0.02 s frame lowers the size by about 0.0024, not 0.04.
		CurrSizer = Mathf.SmoothStep(CurrSizer, CurrSizer + (-1 * AutoZoomOutSpeed * Time.deltaTime), StepSpeed);
		
		if (CurrSizer <= BaseSceneSizer)
		{
			CurrSizer = BaseSceneSizer;
			
			// At base, AutoCenteringM's interpolation is at its end and sets the offsets to zero.
			AutoCenteringM();
			
			MoveState = MoveStaters.Centered;
			
			ZoomState = ZoomStaters.Normal;
		}
	}

	public void MakeAutoZoomOutM()
	{
		// Only a zoomed object can auto zoom out; the current size and offsets become the start
		// that AutoCenteringM interpolates from.
		if (ZoomState == ZoomStaters.Zoomed)
		{
			TempZoom = CurrSizer;
			TempHeigh = OffsetY;
			TempSide = OffsetX;

			MoveState = MoveStaters.AutoCentering;
			
			ZoomState = ZoomStaters.AutoZoomOut;
		}
	}

	void ZoomedStateM()
	{
		// Above MaxSceneSizer the size is pulled back without reading input; falling to base
		// returns to Normal.
		if (CurrSizer <= MaxSceneSizer)
		{
			ZoomingMethod();
		}
		else 
		{
			CurrSizer = MaxSceneSizer;
		}

		if (CurrSizer <= BaseSceneSizer)
		{
			CurrSizer = BaseSceneSizer;
			
			ZoomState = ZoomStaters.Normal;
		}
	}

	void NormalStateM()
	{
		ZoomingMethod();

		if (CurrSizer > BaseSceneSizer)
		{
			ZoomState = ZoomStaters.Zoomed;
		}
		else 
		{
			CurrSizer = BaseSceneSizer;
		}
	}

	void ZoomingMethod()
	{
		YInputter2 = 0;

		switch (TrackingFunctions.CheckIfControllerConnectedM())
		{
		// The two named buttons give +1 and −1 and cancel to 0 when both are held.
		case Explore_Movement.InputType.MouseAndKey:
			YInputter2 = 0;

			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 3"))
			{
				YInputter2 += 1;
			}
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0"))
			{
				YInputter2 -= 1;
			}

			break;
		
		case Explore_Movement.InputType.PcController:
			XInputter = NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x;
			YInputter2 = NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y;
			break;
		}

		CurrSizer = Mathf.SmoothStep(CurrSizer, CurrSizer + (YInputter2 * ZoomInSpeed * Time.deltaTime), StepSpeed);

		CurrSizer = Mathf.Clamp(CurrSizer, BaseSceneSizer, MaxSceneSizer);

		// The snapshot is taken on the first frame of each zoom gesture, after that frame's step,
		// and retaken only after input returns to zero.
		if (YInputter2 == 0)
		{
			StartedZoomOut = false;
		}
		else 
		{
			if (!StartedZoomOut)
			{
				TempHeigh = OffsetY;

				TempSide = OffsetX;
			
				TempZoom = CurrSizer;
				
				StartedZoomOut = true;
			}
		}

		if (YInputter2 != 0)
		{
			if (YInputter2 > 0)
			{
				TrackingFunctions.PlayLoopedInSecondary(Managert.Sounds[3].Clip);
			}
			else 
			{
				// Zooming out pulls offsets toward zero with the size: TempZoom 2, base 1,
				// CurrSizer 1.5 and TempHeigh 3 give OffsetY 1.5. Managert.Sounds needs at least
				// five entries.
				OffsetY = Mathf.Lerp(0, TempHeigh, Mathf.InverseLerp(BaseSceneSizer, TempZoom, CurrSizer));
				
				if (ObjtType == ObjectTypes.Map)
				{
					OffsetX = Mathf.Lerp(0, TempSide, Mathf.InverseLerp(BaseSceneSizer, TempZoom, CurrSizer));
				}

				TrackingFunctions.PlayLoopedInSecondary(Managert.Sounds[4].Clip);
			}
		}
		else 
		{
			TrackingFunctions.StopLoopedInSecondary();
		}
	}

	private Camera MainCamer; 
	/// <summary>
	/// Camera orthographic size at which the scale is 1.
	/// </summary>
	public float BaseCamerSizer; 
	public float MaxSizer;

	public float MinSizer;

	public float BaseSceneSizer; 
	private float SceneSizeHolder;
	public float MaxSceneSizer;

	public float MinSceneSizer;

	/// <summary>
	/// Multiplies BaseSceneSizer to give MaxSceneSizer, the zoom ceiling.
	/// </summary>
	public float ZoomInSizerMult;
	public float ZoomInSizerMult3D;
	
	private float CurrSizer;

	public float ZoomInSpeed;
	
	public float AutoZoomOutSpeed;

	public float BaseY;
	public float OffsetY;
	public float MaxOffsetY;
	public float OffsetDetectY;
	public float OffsetModdingSpeed;
	public float AllowedOffsetY;
	

	public float BaseX;
	public float OffsetX;
	public float MaxOffsetX;
	public float OffsetDetectX;
	public float AllowedOffsetX;


	public float TempZoom;
	public float TempHeigh;
	public float TempSide;

	private float XInputter;
	private float YInputter;
	private float YInputter2;

	private bool StartedZoomOut;
	
	public enum MoveStaters
	{
		Awaiting,
		Centered,
		Moved,
		AutoCentering,
	}

	public enum ZoomStaters
	{
		Normal,
		Zoomed,
		AutoZoomOut,
	}

	public ZoomStaters ZoomState;
	public MoveStaters MoveState;


	public enum ObjectTypes
	{
		Journal,
		Map
	}

	public ObjectTypes ObjtType;

	private PlayerTrackingFunctions TrackingFunctions = new PlayerTrackingFunctions();

	private PlayerJournalManagerScr Managert;

	/// <summary>
	/// Interpolation factor for every SmoothStep call.
	/// </summary>
	private float StepSpeed = 0.15f;
	private float StepSpeed2 = 0.2f;

}
