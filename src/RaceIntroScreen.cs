/*
 * Pre-race screen where Submit starts the horse race and Back ends the race track flow. The chosen
 * event is dispatched as soon as hiding begins, before the HUD animates out. base.hideScreen runs
 * only once the HUD hide has finished.
 */
using UnityEngine;
using DeepThought;

public class RaceIntroScreen : FriendsScreen 
{
	private string finalEvent = string.Empty;
	public RaceIntroScreen():base()
	{
		
	}
	public override void init()
	{
		screenName = "RaceScreen";
		base.init();
	}
		   
	public override void update( int elapsedTime )
	{
		base.update( elapsedTime );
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
			case "btnBack":
				finalEvent = "RaceTrack.resultsFinished";
				hideScreen();
				break;
		}
	}
	
	public override void showScreen()
	{
		base.showScreen();
		reset();
		
		// Shows both Submit and Back with no score.
		doDisplaySubmit = true;
		doDisplayScore = false;
		doDisplayBack = true;

		setExitButon();

		showHud( new DisplayObject.ReturnFunction(showComplete) );
		gameControllerFacade.didJustFinishRace = false;
		// Cleared on show, so a hide triggered by anything but a button dispatches no event.
		finalEvent = string.Empty;
	}

	private void showComplete()
	{
		dispatchEvent( "RaceTrack.sceneSounds" );
	}
	
	public override void hideScreen()
	{
		// Dispatched before the HUD tween, so listeners react while the screen is still animating
		// out.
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
