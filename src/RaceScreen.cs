/*
 * In-race HUD that shows jumps done out of total jumps beneath the score group and an animated
 * mouse hint. Each frame, update repositions the counter and refreshes its numbers from the game
 * controller. It also switches the hint's image while the player is in a jump zone and help is
 * still needed. Submit dispatches the race event when hiding begins, and base.hideScreen waits for
 * the HUD to finish hiding.
 */
using UnityEngine;
using DeepThought;

public class RaceScreen : FriendsScreen 
{
	ButtonSuperclass btnCollected;
	XofYComponent progressGrp;
	ComponentGroup mouseHelp;
	private string MOUSE_HELP_NAME = "CAF_helpMouse";
	private string MOUSE_HELP_DOWN_NAME = "CAF_helpMouseDown";

	private string finalEvent = string.Empty;
	public RaceScreen():base()
	{
	
	}

	public override void init()
	{
		screenName = "RaceScreen";
		base.init();
		// The collected-fences button is created hidden; progressGrp shows the count instead.
		btnCollected = scoreGrp.createButton("btnCollected", new Rect(10,10,127,133), "STB_fenceCount" , string.Empty, null);
		btnCollected.setVisiblity(false);
		progressGrp = new XofYComponent();
		addComponentGroup( progressGrp );
		// Starts at the off-screen score rectangle. update then keeps it tracking the score group.
		progressGrp.init("progressGrp", this, score_OFFSCREEN , SKIN_PATH, "DUG_empty");
		progressGrp.area = new Rect(10,10, 127,133);
		// Placed 100 px right of screen centre, invisible until showScreen brings it in.
		mouseHelp = createGroup( "mouseHelp" , new Rect(Screen.width / 2 + 100, Screen.height / 2, 66, 86), MOUSE_HELP_NAME);
		mouseHelp.currentAlpha = 0f;
	}
		   
	public override void update( int elapsedTime )
	{
		base.update( elapsedTime );
		Rect r = scoreGrp.containingBox;
		// Sits 30 px below the score group's current box, so it follows the score group's tween.
		r.y += 30f;
		progressGrp.containingBox = r;
		progressGrp.NumberX = gameControllerFacade.jumps;
		progressGrp.NumberY = gameControllerFacade.TOTAL_JUMPS;

		if(!helpFacade.needsHelp( HelpFacade.RACE_MOUSE ))
		{
			// Runs every frame once help is no longer needed, tweening the hint away.
			mouseHelp.move(0, tweenSpeed);
		} else {
			if(gameControllerFacade.isInJumpZone)
			{
				// Alternates images on a 0.127 s cycle, showing the up image for the first 0.063
				// s. For example, at t = 1.0 s the remainder is 0.111, so the down image shows.
				mouseHelp.guiStyleName = (Time.realtimeSinceStartup % 0.127f) < 0.063f ? MOUSE_HELP_NAME : MOUSE_HELP_DOWN_NAME;
			} else if(mouseHelp.guiStyleName != MOUSE_HELP_NAME)
			{
				mouseHelp.guiStyleName = MOUSE_HELP_NAME;
			}	
		}
	}
	
	public override void onButtonPress( ButtonSuperclass btnPressed )
	{
		switch( btnPressed.name )
		{
		case "btnSubmit":
			Debug.Log("RaceTrack.raceHorseRace");
			finalEvent = "RaceTrack.raceHorseRace";
			hideScreen();
			break;
		}
	}
	
	public override void showScreen()
	{
		base.showScreen();
		reset();
		
		doDisplayHint = false;
		doDisplayScore = false;
		doDisplayTimer = false;
		doDisplaySubmit = false;

		showHud();
		// The hint is tweened in only while the race-mouse help is still needed.
		if(helpFacade.needsHelp( HelpFacade.RACE_MOUSE ))
			mouseHelp.move(1, tweenSpeed);
		finalEvent = string.Empty;
		hideSwoosh();
		showScore();
	}

	public override void hideScreen()
	{
		if(finalEvent.Length > 0)
			dispatchEvent( finalEvent );
		finalEvent = string.Empty;
		hideHud( new DisplayObject.ReturnFunction(hideComplete) );
	}
	
	private void hideComplete()
	{
		base.hideScreen();
	}	
}
