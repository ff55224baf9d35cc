/*
 * Shows a full-screen map with play buttons over three location pictures, each opening a web link
 * read from config, plus a fourth picture without a button. Pressing back hides the HUD and, once
 * that finishes, hideComplete returns either to the main menu or to the in-game scene, depending
 * on the last "isMainMenu" event received. update plays a rollover sound whenever the pointer
 * moves onto a different play button.
 */
using UnityEngine;
using System.Collections.Generic;
using DeepThought;

public class MapScreen : FriendsScreen {
	DeepThought.ComponentGroup screenBG;
	DeepThought.ComponentGroup mapBG;
	DeepThought.ComponentGroup dressUpBG, cafeBG, salonBG, stableBG;
	Rect 		backgroundRect = new Rect(0,0, Screen.width, Screen.height);
	Rect 		mapRect;
	
	DeepThought.ButtonSuperclass btnPlayCafe, btnPlayDressUp, btnPlaySalon, btnPlayStable;
    List<DeepThought.ButtonSuperclass> playButtons;

	Dictionary<string, string> links;

	bool useEmbededLogin;
	bool lastFrameOverScreenHud;

    /// <summary>
    /// Stays true until an "isMainMenu" event sets it; chooses which events hideComplete sends.
    /// </summary>
    bool isMainMenu = true;
	
	public override void init() {
		FriendsScreen.SCREEN_NAME = "mapScreen";
		base.init();
		
		screenBG = createGroup("mainPanel", backgroundRect, "DUG_popUpBG");
		// Swaps the display indices of the action group and the new background group, exchanging
		// their drawing order.
		int tempIndex = actionGrp.displayIndex;
		actionGrp.displayIndex = screenBG.displayIndex;
		screenBG.displayIndex = tempIndex;
		
		mapRect = backgroundRect;
		
		mapBG = screenBG.createGroup("mapBG", mapRect, "GEN_mapBG");

		links = new Dictionary<string, string>();

		TreeItem linksTree = FacadeManager.Instance.getItem("config.mapLinks");
		// With no map links in config the dictionary stays empty and the play buttons open
		// nothing; a single missing entry is stored as an empty string.
		if (linksTree != null)
		{
			links.Add ("DressUp", linksTree.getItem("DressUp") == null ? string.Empty : linksTree.getItem ("DressUp").Value.String);
			links.Add ("Cafe",    linksTree.getItem("Cafe")    == null ? string.Empty : linksTree.getItem ("Cafe").Value.String);
			links.Add ("Salon",   linksTree.getItem("Salon")   == null ? string.Empty : linksTree.getItem ("Salon").Value.String);
			links.Add ("Stable",  linksTree.getItem("Stable")  == null ? string.Empty : linksTree.getItem ("Stable").Value.String);
		}

        playButtons = new List<ButtonSuperclass>();
        
		dressUpBG = mapBG.createGroup("dressUpBG", new Rect(495, 107, 135, 156), "GEN_dressUpBG");
		// The button name is also the key into links, which is how onButtonPress finds its URL.
		btnPlayDressUp = mapBG.createButton("DressUp", new Rect(535, 201, 58, 60), "GEN_btnMapPlay", string.Empty, onButtonPress);
		horizontalGroup.Add("DressUp");
        playButtons.Add(btnPlayDressUp);
		
		
		cafeBG = mapBG.createGroup("cafeBG", new Rect(363, 287, 122, 119), "GEN_cafeBG");
		btnPlayCafe = mapBG.createButton("Cafe", new Rect(393, 365, 58, 60), "GEN_btnMapPlay", string.Empty, onButtonPress);
		horizontalGroup.Add("Cafe");
        playButtons.Add(btnPlayCafe);
		
		
		salonBG = mapBG.createGroup("salonBG", new Rect(175, 82, 114, 105), "GEN_salonBG");
		btnPlaySalon = mapBG.createButton("Salon", new Rect(215, 161, 58, 60), "GEN_btnMapPlay", string.Empty, onButtonPress);
		horizontalGroup.Add("Salon");
        playButtons.Add(btnPlaySalon);
		
		
			stableBG = mapBG.createGroup("stableBG", new Rect(128, 253, 140, 124), "GEN_stableBG");
	}
	
	public override void receiveEvent(DeepThought.TreeItem eventTreeItem)
	{
		string eventName = eventTreeItem.getItem("event").Value.String;
		switch(eventName) {
            case "isMainMenu" :
                isMainMenu = eventTreeItem.getItem("val").Value.Bool;
                break;
        }
		base.receiveEvent (eventTreeItem);
	}
	
	public override void showScreen()
	{
		base.showScreen();

		// Clicks are marked unsafe for the game while the map is open.
		gameControllerFacade.isSafeToClick = false;
		
		doDisplayBack = true;
        	setBackButon();

		showAction();
	}
	
    string lastButtonName = string.Empty;
    public override void update( int elapsedTime )
	{
		base.update(elapsedTime);
		if(!isVisible)  return;
		
		// Y is flipped because the pointer origin is bottom-left and the button boxes are
		// top-left.
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		// Stays empty when the pointer is over no play button; if boxes overlap, the last one in
		// the list wins.
		string newButtonName = string.Empty;
        foreach (DeepThought.ButtonSuperclass playButton in playButtons) {
            if (playButton.containingBox.Contains(mousePos)) {
                newButtonName = playButton.name;
            }
        }
        // The sound plays only on entering a different button, not every frame and not on leaving:
        // moving from Cafe straight to Salon plays it again, moving from Cafe to empty space does
        // not.
        if (newButtonName != lastButtonName && newButtonName.Length > 0)
        {
            playRolloverSound();
        }
        lastButtonName = newButtonName;
	}
	
	public override void onButtonPress(DeepThought.ButtonSuperclass btnPressed) 
	{
		switch (btnPressed.name) 
		{
		case "btnBack":
			hideHud(hideComplete);
			break;
		}
		
		// Checked for every button, including back; links only has the location names as keys, so
		// back opens no URL.
		if (links.ContainsKey(btnPressed.name))
		{
			Debug.LogWarning(links[btnPressed.name]);
			Application.OpenURL (links[btnPressed.name]);
		}
	}
	
	/// <summary>
	/// Runs after the HUD has hidden; two events are sent when returning to the main menu, one when
	/// returning in-game.
	/// </summary>
	private void hideComplete() {
		hideScreen();
        if (isMainMenu) {
            dispatchEvent("Stable.showMainMenu");
            dispatchEvent("Stable.startGameMenu");
        } else {
            dispatchEvent("Stable.scene_loadedInGame");
        }
	}
}
