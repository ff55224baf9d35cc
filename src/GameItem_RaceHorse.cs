using UnityEngine;

using DeepThought;

public class GameItem_RaceHorse : GameItem_Horse 
{
	/// <summary>
	/// Caps forward speed at 0.55 units per frame. Acceleration is 0.5 per second, so top speed
	/// comes after about 1.1 seconds.
	/// </summary>
	private float TERMINAL_VELOCITY = .55f;
	
	private Vector3 velocity;
	private float accel;
	private float horseRunningTime;
	
	private float gallopSoundLength = 5f;
	private float gallopSoundTime;
	private string gallopSound = string.Empty;
	
	public RaceHorseMode mode;
	
	/// <summary>
	/// Initalize the game item
	/// </summary>
	/// <param name="treeItemReference">Tree item reference to the game item</param>
	public override void init( TreeItem treeItemReference )
	{
		base.init( treeItemReference );
		
		mode = RaceHorseMode.Start;
	}
	
	private void Start() 
	{
		animationName = ANIM_ACTIVE;
		
		Facades<GameControllerFacade>.Instance.startRaceSetup();
		
		Facades<FriendsGameSceneFacade>.Instance.CameraManager.Select("RacingCam");
		
		updateBody(gameControllerFacade.HorseData);
	}
	
	private bool mouseDownLastFrame;
	private bool isPlayingGallop;
	private bool hasPassedLastJump;
	
	
	private void Update() 
	{
		updateAnimation();
		
		
		if (isPlayingGallop)
		{
			gallopSoundTime+=Time.deltaTime;
			if (gallopSoundTime>=gallopSoundLength)
			{
				audioFacade.PlaySFX(gallopSound);
				gallopSoundTime = 0;
			}
		}
		
		bool mouseDown = Input.GetMouseButtonDown(0);
		// Input is edge-triggered and ignored mid-jump and after the last fence.
		if (!hasPassedLastJump && mode == RaceHorseMode.Racing && !mouseDownLastFrame && mouseDown)
		{
			jump();
		}
		
		
		Vector3 lp = transform.position;
		Vector3 hr = Horse.transform.eulerAngles;
		Vector3 hp = Horse.transform.position;
		
		
		// handle x movement
		if (mode == RaceHorseMode.Racing || mode == RaceHorseMode.Jumping)
		{
			velocity.x+=Time.deltaTime*.5f;
			if (velocity.x > TERMINAL_VELOCITY) velocity.x = TERMINAL_VELOCITY;
			// The race runs toward negative x.
			lp.x-=velocity.x;
		}
		else if (mode == RaceHorseMode.Finished)
		{
			velocity.x-=Time.deltaTime*.4f;
			if (velocity.x<0) velocity.x = 0;
			lp.x-=velocity.x;
		}
		
		hp.x = 0;
		
		
		if (mode == RaceHorseMode.Racing || mode == RaceHorseMode.Finished)
		{
			// if we're racing or finished make sure the vertical positions 
			// of the horse and the character are set to 0
			hp.y = 0;
			
			horseRunningTime+=Time.deltaTime;
			
			// rock the horse with a sine of the running time, scaled by its speed
			hr.x = Mathf.LerpAngle(hr.x, Mathf.Sin(horseRunningTime*10f)*(5.45f*velocity.x), Time.deltaTime*10);
		}
		else if (mode == RaceHorseMode.Jumping)
		{
			hp.y = .5f;
			
			// tilt the mage rotation towards -7 degrees (going down)
			hr.x = Mathf.LerpAngle(hr.x, -7f, Time.deltaTime*10);
			
			// decrease the acceleration of the jump
			accel-=Time.deltaTime*.3f;
			if (accel < -.055f) accel = -.055f;
			
			velocity.y += accel;
			lp.y+=velocity.y;
			
			// we've landed!
			if (lp.y <=0)
			{
				// turn off jumping mode and back into racing mode
				mode = RaceHorseMode.Racing;
				
				// reset all the vertical variables to 0
				accel = 0;
				lp.y = 0;
				velocity.y = 0;
				horseRunningTime = 0;
			}
		}
		
		transform.position = lp;
		Horse.transform.eulerAngles = hr;
		
		// After x = -675 no jumps are allowed and the gallop loop stops.
		if (!hasPassedLastJump && lp.x <-675)
		{
			hasPassedLastJump = true;
			isPlayingGallop = false;
		}
		
		// The finish is only checked while Racing, so a jump across -750 finishes on landing.
		if (mode == RaceHorseMode.Racing && lp.x<-750)
		{
			mode = RaceHorseMode.Finished;
			
			Facades<GameControllerFacade>.Instance.raceFinished();
		}
		mouseDownLastFrame = mouseDown;
	}
	
	
	/// <summary>
	/// Receives events from the event dispatcher
	/// </summary>
	/// <param name="eventTreeItem">TreeItem containing relevent information about the event</param>
	public override void receiveEvent( TreeItem eventTreeItem )
	{
		string eventName = eventTreeItem.getItem("event").Value.String;
		switch( eventName )
		{
			case "race":
				race();
				break;
		
			case "show":
				break;
				
			case "setGallopSound":
				gallopSound = eventTreeItem.getItem("sfx").Value.String;
				break;
		}
		
		// pass on the event to my components
		base.receiveEvent( eventTreeItem );
	}
	
	public void jump()
	{
		accel = .06f;
		mode = RaceHorseMode.Jumping;
	}
	
	public void race()
	{
		
		Debug.Log ("RACE!!");
		
		velocity = new Vector3(0f, 0f, 0f);
		mode = RaceHorseMode.Racing;
		horseRunningTime = 0;
		animationName = ANIM_IDLE;
		isPlayingGallop = true;
		// Setting the timer to the loop length plays the gallop sound on the first frame.
		gallopSoundTime = gallopSoundLength;
		hasPassedLastJump = false;
	}
	
	public void failJump()
	{
		// After a failed jump the horse stops and speeds up again from zero.
		velocity = new Vector3(0f, 0f, 0f);
	}
}
