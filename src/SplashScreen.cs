/*
 * Logo splash that stays up until a "hideLogo" event marks the HUD ready and the scene reports
 * loading finished. update checks both flags while visible and hides once. The first completed
 * hide marks the game as started and dispatches the main-menu event.
 */
using UnityEngine;
using System;
using DeepThought;

public class SplashScreen : FriendsScreen {

	Rect screenSize = new Rect (0, 0, Screen.width, Screen.height);
	
	Rect friendsLogoRect;
	private static Vector2 logoSize = new Vector2(497, 158);
	
	ComponentGroup splashGroup;
	
	public override void init()
	{
		base.init ();
		// Centres the 497×158 logo, for example x = centreX − 248.5.
		friendsLogoRect = new Rect( centreX - (logoSize.x / 2), centerY - (logoSize.y /2), logoSize.x, logoSize.y);
		screenName = "SplashScreen";
		
		splashGroup = createGroup("splashGroup", screenSize, "DUG_empty");
		splashGroup.createGroup("friendsLogo", friendsLogoRect, "DUG_logo");
	}
	
	public override void receiveEvent(TreeItem eventTreeItem)
	{
		switch(eventTreeItem.getItem( "event" ).Value.String)
		{
		case "hideLogo":
			gameControllerFacade.isHudReady = true;
			break;
		}
		
		base.receiveEvent (eventTreeItem);
	}
	
	public override void showScreen ()
	{
		base.showScreen ();
		// In mini-game mode the splash is made transparent at once, so only the wait logic
		// remains.
		if (gameControllerFacade.miniGameMode.Length > 0)
		{
			splashGroup.currentAlpha = 0f;
		}
	}
	
	public override void hideScreen ()
	{
		splashGroup.move(0, tweenSpeed, new DisplayObject.ReturnFunction(hideComplete));
	}
	
	private void hideComplete()
	{
		// The isStarted guard sends the main-menu event only on the first hide.
		if(!gameControllerFacade.isStarted)
		{
			gameControllerFacade.isStarted = true;
			dispatchEvent( "Stable.showMainMenu" );
		}
		base.hideScreen();
	}
	public override void update (int elapsedTime)
	{
		base.update (elapsedTime);
		
		if (!isVisible) return;
		
		if (gameControllerFacade.isHudReady && gameSceneFacade.isLoadFinished)
		{
			// Cleared first so the next frame does not call hideScreen again.
			gameControllerFacade.isHudReady = false;
			hideScreen();
		}
	}
}
