/*
 * Runs the main menu screen: init builds a logo group that starts 200 pixels above the screen and
 * two help arrows, and showScreen sets up the inherited HUD buttons and slides the logo in. Button
 * presses and the "startGame" event do not act at once; they record a destination in navigation
 * and call hideScreen, which slides the HUD and logo away. Only when the HUD hide finishes does
 * hideComplete run base.hideScreen and dispatch the event for navigation, so the next screen
 * appears after this one has left. update keeps the help arrows and the click-safety flag in step
 * with help state and pointer position.
 */
using UnityEngine;
using DeepThought;

public class MainMenu : FriendsScreen {
	DeepThought.ComponentGroup logoGrp; // normally it is the top header with a button, but in Friends we have this big as a logo thing instead
	DeepThought.ButtonSuperclass btnLogo;
	HelpArrowComponent helpArrowPlay, helpArrowCustom;
	private Rect logo_ONSCREEN = new Rect (0, 0, Screen.width, Screen.height); // X/Y are set to 0 since there is a button inside that already knows its own position
	/// <summary>
	/// Same size as the on-screen rect but shifted 200 pixels up, so moving between the two slides
	/// the logo vertically into and out of view.
	/// </summary>
	private Rect logo_OFFSCREEN = new Rect (0, -200, Screen.width, Screen.height);

	/// <summary>
	/// Destination chosen before hiding: "cust", "game", "cheat" or "map"; when empty, hideComplete
	/// dispatches nothing.
	/// </summary>
	string navigation = string.Empty;


	public override void init() {
		screenName = "MainMenu";
		base.init();

		// Created at the off-screen rect so that showScreen's move to logo_ONSCREEN animates it
		// in.
		logoGrp = createGroup("logoGrp", logo_OFFSCREEN, "DUG_empty");

		btnLogo = logoGrp.createButton("btnLogo", new Rect(5, 7, 124, 44), "DUG_FriendsLogo", string.Empty, onButtonPress);
		horizontalGroup.Add("btnLogo");


		helpArrowPlay = HelpArrowComponent.create();
		addComponentGroup(helpArrowPlay);
		helpArrowPlay.init("helpArrowPlay", this, new Rect(595, 320, 52, 46), string.Empty, skinPath, "CAF_helpArrow");
		
		helpArrowCustom = HelpArrowComponent.create();
		addComponentGroup(helpArrowCustom);
		helpArrowCustom.init("helpArrowCustom", this, new Rect(55, 320, 52, 46), string.Empty, skinPath, "CAF_helpArrow");
	}
	public override void showScreen() {
			base.showScreen();
			reset();
			// Cleared on every show so a destination left from an earlier hide is not replayed.
			navigation = string.Empty;

			doDisplayScore = true;
			doDisplayBack = gameControllerFacade.hasPlayedGame;
			doDisplaySubmit = true;

		doDisplayBack = false;

		if(!FriendsGameSceneFacade.IS_STANDALONE) {
			doDisplayHint = true;
			setMapButton();
		}

        setPlayButton();
        setFreestyleButton();

		// The logo link button is visible only in the standalone build; otherwise the hint button
		// is set up above instead.
		btnLogo.setVisiblity(FriendsGameSceneFacade.IS_STANDALONE);

			logoGrp.move(logo_ONSCREEN, tweenSpeed);
			
			// Arrows start fully transparent; hudShown decides whether to show them once the HUD
			// has finished appearing.
			helpArrowPlay.currentAlpha = 0;
			helpArrowCustom.currentAlpha = 0;
			showHud(hudShown);
	}
	private void hudShown() {
		if(helpFacade.needsHelp(HelpFacade.MAIN_MENU_PLAY))
			helpArrowPlay.show();
		if(doDisplayBack && helpFacade.needsHelp(HelpFacade.MAIN_MENU_CUSTOM))
			helpArrowCustom.show();
	}
	public override void receiveEvent(TreeItem eventTreeItem) {
		base.receiveEvent(eventTreeItem);

		string eventName = eventTreeItem.getItem("event").Value.String;
		switch(eventName) {
			// Hides with no destination, so hideComplete sends no follow-up event.
			case "hideMenu" :
				navigation = string.Empty;
				hideScreen();
				break;
			case "startGame" :
				startGame();
				break;
		}
	}

	
	public override void onButtonPress(ButtonSuperclass btnPressed) 
	{
		switch (btnPressed.name) 
		{
		case "btnLogo":
			AnalyticsWrapper.Custom("Home Screen", "LEGO Friends Logo link");
			AnalyticsWrapper.ForceSend();
			
			// The link target is read from the config tree.
			string url = FacadeManager.Instance.getItem("config.logoUrl").Value.String;
			Debug.Log(url);
			Application.OpenURL(url);
			break;
			
		case "btnSubmit":
			startGame();
			break;
			
		case "btnBack":
			Debug.Log("Analytics - Play");
			AnalyticsWrapper.Play();
			AnalyticsWrapper.Custom("Home Screen", "Freestyle Button");
			AnalyticsWrapper.ForceSend();
			
			navigation = "cust";
			hideScreen();

                        // Marks the freestyle hint as used; update hides each arrow whose hint no
                        // longer needs help.
                        helpFacade.usedHelp(HelpFacade.MAIN_MENU_CUSTOM);
			break;

		case "btnHint":
			navigation = "map";
			hideScreen();
			break;
		}
	}
	
	/// <summary>
	/// Shared by the submit button and the "startGame" event: sends play analytics, sets the "game"
	/// destination and hides; the game itself is started in hideComplete.
	/// </summary>
	private void startGame()
	{
		Debug.Log("Analytics - Play");
		AnalyticsWrapper.Play();
		AnalyticsWrapper.Custom("Home Screen", "Play Button");
		AnalyticsWrapper.ForceSend();
		navigation = "game";
		hideScreen();

                helpFacade.usedHelp(HelpFacade.MAIN_MENU_PLAY);

	}


	public override void update(int elapsedTime) {
		base.update(elapsedTime);

		if(!isVisible) return;

          	if(!helpFacade.needsHelp(HelpFacade.MAIN_MENU_PLAY)) helpArrowPlay.hide();
          	if(!helpFacade.needsHelp(HelpFacade.MAIN_MENU_CUSTOM)) helpArrowCustom.hide();

                // Input.mousePosition has its origin at the bottom-left while the button boxes use
                // a top-left origin, so Y is flipped before the hit tests. On a 600-pixel-high
                // screen a pointer at y=100 is tested at 500.
                Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
                bool isOverBack = doDisplayBack ? btnBack.containingBox.Contains(mousePos) : false;
                bool isOverSubmit = doDisplaySubmit ? btnSubmit.containingBox.Contains(mousePos) : false;
                // The flag is false while the pointer is over a displayed back or submit button;
                // buttons not displayed are not tested.
                gameControllerFacade.isSafeToClick = !isOverBack && !isOverSubmit;
	}
	
	public override void hideScreen() {
		
		// base.hideScreen is deferred to hideComplete, the callback run when the HUD hide ends.
		hideHud(hideComplete);
		logoGrp.move(logo_OFFSCREEN, tweenSpeed);
		helpArrowPlay.hide();
		helpArrowCustom.hide();
	}
	
	private void hideComplete() {
		base.hideScreen();


		switch(navigation) {
		
			case "cust" :
				
				dispatchEvent("Stable.raceGame");
				break;
			case "game" :
				// A new game starts directly in the standalone build, once sign-in has already
				// been asked, or when signed in; otherwise the login confirmation screen is shown
				// first.
				if(FriendsGameSceneFacade.IS_STANDALONE || gameSceneFacade.hasAskedToSignIn || LegoAPI.Instance.IsSignedIn)
					gameControllerFacade.startNewGame();
				else
					dispatchEvent("Stable.showLoginConfirmScreen");
				break;
			case "cheat" :
				dispatchEvent("Stable.cheatView");
				break;
			case "map":
				dispatchEvent("Stable.mapView");
                dispatchEvent("Stable.mapViewMainMenu");  // tack on an extra event so each view can deal with the last view correctly
				break;
		}
	}
}
