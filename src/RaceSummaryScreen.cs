/*
 * Post-race summary showing a localised header and a rosette with the money earned. The rosette
 * group slides between two full-screen rectangles, and the number component copies its box every
 * frame. Showing the screen sends analytics for mini-games completed and money won. Submit hides
 * the HUD, and after it finishes the game controller is told the summary is done.
 */
using UnityEngine;
using System;
using DeepThought;

public class RaceSummaryScreen : FriendsScreen 
{
	ButtonSuperclass btnHeader;
	ButtonSuperclass btnStar;
	ComponentGroup starGrp;
	protected NumberComponent moneyGrp;
	Rect star_ONSCREEN = new Rect( 0 , 0 , Screen.width , Screen.height );
	/// <summary>
	/// The same rectangle shifted 600 px down, used as the hidden position for the rosette and
	/// money groups.
	/// </summary>
	Rect star_OFFSCREEN = new Rect( 0 , 600 , Screen.width , Screen.height );
	
	static float BUTTON_PADDING = 5f;

	public RaceSummaryScreen():base()
	{
		
	}
	
	public override void init()
	{
		screenName = "RaceSummaryScreen";
		base.init();
		skinPath = Facades<ScreenFacade>.Instance.defaultSkinPath;
		
		float btnHeaderWidth = 373;
		float btnHeaderHeight = 48;
		float moneyRosetteWidth = 150;
		float moneyRosetteHeight = 199;
		
		TreeItem item = FacadeManager.Instance.getItem ("localisation.dressUp.success");
		
		// Falls back to a fixed English string when the localisation key is missing.
		string winText = item == null ? "Well Done!" : item.Value.String;
		btnHeader = scoreGrp.createButton("btnHeader", new Rect( centreX - ( btnHeaderWidth / 2),10,btnHeaderWidth,btnHeaderHeight), "DUG_headerBar" , winText , null );
		
		starGrp = createGroup( "starGrp" , star_OFFSCREEN , "DUG_empty" );
		btnStar = starGrp.createButton("btnStar", new Rect( centreX - ( moneyRosetteWidth / 2), centerY - ( moneyRosetteHeight /2 ), moneyRosetteWidth,moneyRosetteHeight), "STB_moneyRosette" , string.Empty , null );
	
		moneyGrp = new NumberComponent();
		addComponentGroup( moneyGrp );
		moneyGrp.init("moneyGrp", this, star_OFFSCREEN , SKIN_PATH, "DUG_empty");
		// Offset 32 px above the rosette's box, so the number sits high on the rosette.
		moneyGrp.area = new Rect(centreX - ( moneyRosetteWidth / 2), centerY - ( moneyRosetteHeight /2 )- 32, moneyRosetteWidth,moneyRosetteHeight);
	
	}
		   
	public override void update( int elapsedTime )
	{
		base.update( elapsedTime );
		// Copied every frame so the money number moves with the rosette's tween.
		moneyGrp.containingBox = starGrp.containingBox;
	}
	
	public override void onButtonPress( ButtonSuperclass btnPressed )
	{
		switch( btnPressed.name )
		{
			case "btnSubmit":
					doShowScoreEffect = false;
					hideScreen();
				break;
		}
	}
	
	public override void showScreen()
	{
		base.showScreen();
		reset();
		moneyGrp.NumberValue = gameControllerFacade.playerCurrencyEarned;
		Debug.LogWarning("Mini Games Completed " + gameControllerFacade.numberOfMiniGamesPlayed);
		AnalyticsWrapper.Custom("Game Screen", "Mini Games Completed " + gameControllerFacade.numberOfMiniGamesPlayed);
		AnalyticsWrapper.Custom("Result Screen","Money Won "+moneyGrp.NumberValue);
		// Sends the two custom events at once rather than waiting for batching.
		AnalyticsWrapper.ForceSend();
		starGrp.move(star_ONSCREEN,tweenSpeed,null);
		doDisplaySubmit = true;
		doDisplayScore = true;

		showHud();
		hideAction();
	}
	
	public override void hideScreen()
	{		
		hideHud( new DisplayObject.ReturnFunction(hideComplete) );
		hideTimer();
		starGrp.move(star_OFFSCREEN,tweenSpeed,null);
	}
	
	private void hideComplete()
	{
		base.hideScreen();
		// Notifies the controller only after the base hide, so the screen is already down when the
		// next flow starts.
		gameControllerFacade.summaryScreenFinished();
	}	
}
