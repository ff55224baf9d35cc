/*
 * Salon screen with the friend's name as its header. Submit picks the next salon event from the
 * hint and intro state, and Back exits the game. Both hide the HUD and, after base.hideScreen,
 * dispatch the chosen event. In hint mode the timer is shown and Back is not; otherwise the timer
 * is moved off-screen and Back is shown.
 */
using UnityEngine;
using System;
using DeepThought;

public class StyleLikeScreen : FriendsScreen 
{
	ButtonSuperclass btnHeader;
	private string finalEvent = string.Empty;
	public StyleLikeScreen():base()
	{
		
	}
	
	public override void init()
	{
		screenName = "StyleLikeScreen";
		base.init();
		
		float btnHeaderWidth = 373;
		float btnHeaderHeight = 48;
		btnHeader = scoreGrp.createButton("btnHeader", new Rect( centreX - ( btnHeaderWidth / 2),10,btnHeaderWidth,btnHeaderHeight), "DUG_headerBar" , string.Empty , null );
	}
	
	public override void showScreen()
	{
		base.showScreen();
		reset();
		
		doDisplaySubmit = true;
		doDisplayScore = false;
		
		setFriendName();
		finalEvent = string.Empty;
		
		// While a hint is showing, the timer icon uses the score rectangles for its position.
		if(gameControllerFacade.isShowingHint)
		{
			doDisplayTimer = true;
			timerGrp.containingBox = timer_ONSCREEN;
			timerIconGrp.containingBox = score_ONSCREEN;		
		} else { 
			doDisplayBack = true;
			setBackButon();
			doDisplayTimer = false;
			timerGrp.containingBox = timer_OFFSCREEN;
			timerIconGrp.containingBox = score_OFFSCREEN;
		} 
		showHud();
	}
	   
	public override void receiveEvent( TreeItem eventTreeItem )
	{
		string eventType = eventTreeItem.getItem( "event" ).Value.String;
		switch (eventType)
		{
			case "highlight":
				break;
		}
	}
	
	public override void onButtonPress( ButtonSuperclass btnPressed )
	{
		switch( btnPressed.name )
		{
			case "btnBack":
				dispatchEvent( "Salon.hideHint" );
				finalEvent = "Salon.exitGame";
				hideScreen();
				break;
			case "btnSubmit":
				doShowScoreEffect = false;
				dispatchEvent( "Salon.hideHint" );
				// Hint mode ends the hint. Otherwise the first submit marks the intro as shown and
				// starts the game, and any later submit skips it.
				if(gameControllerFacade.isShowingHint)
				{
					finalEvent = "Salon.hintEnd";
				} 
				else if(!gameControllerFacade.hasShownIntro)
				{
					gameControllerFacade.hasShownIntro = true;
					finalEvent = "Salon.gameReady";
				} else {
					finalEvent = "Salon.skipGame";
				}
				hideScreen();
				break;
		}
	}

	public override void hideScreen()
	{
		hideHud( new DisplayObject.ReturnFunction(hideComplete) );
	}
	
	private void hideComplete()
	{
		base.hideScreen();
		// Dispatched after the base hide, unlike the race screens, which dispatch before their HUD
		// hide.
		if(finalEvent.Length > 0)
			dispatchEvent( finalEvent );
		finalEvent = string.Empty;
	}	

	private void setFriendName()
	{
		// Uses the raw friend name when no localisation entry exists for it.
		TreeItem item = FacadeManager.Instance.getItem ("localisation.friends." + salonControllerFacade.FriendName);
		btnHeader.labelText = item == null ? salonControllerFacade.FriendName : item.Value.String;
	}
}
