/*
 * Runs the in-game hub: a row of up to four mini-game buttons, a logo, three bars of five hearts,
 * and a food counter with a timer. showScreen unlocks buttons step by step as help steps are
 * completed, centres the visible ones, and places a help arrow over the next unfinished step. Most
 * buttons and events store finalEvent (and sometimes navigation) and call hideScreen. Those events
 * go out from hideComplete only after the HUD has finished hiding. The food button keeps the
 * screen up instead, swapping the button row for the food counter and timer. Each frame, update
 * handles rollover sounds, heart visibility and bar flashing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DeepThought;

public class InGameScreen : FriendsScreen
{
    /// <summary>
    /// Both the button width and the step between neighbouring buttons. BUTTON_GAP only shifts the
    /// row and insets the food counter.
    /// </summary>
    static private Vector2 btnSize = new Vector2(106, 106);
    private const float BUTTON_GAP = 10f;
    static private Vector2 helpSize= new Vector2(52, 46);
    
    //Object Dimensions
    private Rect screenSize = new Rect(0, 0, Screen.width, Screen.height);
    /// <summary>
    /// The logo group slides between y=-200 (hidden) and y=0.
    /// </summary>
    private Rect logo_ONSCREEN = new Rect(0, 0, Screen.width, Screen.height);
    private Rect logo_OFFSCREEN = new Rect(0, -200, Screen.width, Screen.height);
    
    //Object Groups
    private ComponentGroup btnGroup;
    private ComponentGroup barGroup;
    private ComponentGroup foodGroup;
    private ComponentGroup logoGrp;
    
    //List of ComponentGroups
    private List<ComponentGroup> barGroups;
    /// <summary>
    /// One array of five heart groups per bar. heartsBG holds the backgrounds; hearts holds the
    /// filled hearts that update shows or hides.
    /// </summary>
    private List<ComponentGroup[]> heartsBG;
    private List<ComponentGroup[]> hearts;
    
    //Buttons
    private ButtonSuperclass[] menuButtons;
    private ButtonSuperclass btnLogo;
    private ButtonSuperclass btnRace;
    private ButtonSuperclass btnFood;
    private ButtonSuperclass btnClean;
    private ButtonSuperclass btnCustomise;
    private ButtonSuperclass btnCollected;
    /// <summary>
    /// A value of "map" makes hideComplete send "Stable.mapViewInGame" after finalEvent.
    /// </summary>
    string navigation = string.Empty;
    /// <summary>
    /// Name of the button the pointer was over on the last frame, used to play the rollover sound
    /// only when this changes.
    /// </summary>
    string lastButtonName = string.Empty;    
    string finalEvent = string.Empty;

    //Components
    private HelpArrowComponent helpArrowFirst;
    private XofYComponent progressGrp;           
    
    private bool doDisplayHelpArrow;
    private bool doFlashBar;
    /// <summary>
    /// The row origin set in init. showScreen reuses its y for the buttons and as the help arrow's
    /// starting y.
    /// </summary>
    private Rect buttonRect;
    
    public override void init()
    {
        screenName = "InGameScreen";
		base.init();
        
        //logo
        logoGrp = createGroup("logoGrp", logo_OFFSCREEN, "DUG_empty");
        btnLogo = logoGrp.createButton("btnLogo", new Rect(5, 7, 124, 44), "DUG_FriendsLogo", string.Empty, onButtonPress);
        
        //Action Init
        btnGroup = createGroup("btnGroup", action_OFFSCREEN, "DUG_empty");
        
        // groupWidth comes to 4 * 106 = 424. On an 800-wide screen, groupStart = 10 + 400 - 212 =
        // 198.
        int max = 4;
        float firstX = 10;
        
        float groupWidth = ((max - 1) * btnSize.x) + btnSize.x;
        float groupStart = (firstX) + (Screen.width / 2) - (groupWidth / 2);
        
        // Places the row flush with the bottom edge of the screen.
        buttonRect = new Rect(groupStart, Screen.height - btnSize.y, btnSize.x, btnSize.y);

        Rect r = buttonRect;
        btnClean = btnGroup.createButton("btnClean", r, "STB_btnClean", string.Empty, onButtonPress);
        r.x += btnSize.x;
        btnFood = btnGroup.createButton("btnFood", r, "STB_btnFood", string.Empty, onButtonPress);
        r.x += btnSize.x;
        btnRace = btnGroup.createButton("btnRace", r, "STB_btnRace", string.Empty, onButtonPress);
        r.x += btnSize.x;
        btnCustomise = btnGroup.createButton("btnCustomise", r, "STB_btnCustomise", string.Empty, onButtonPress);
        
        // Only update reads this array, to detect rollovers.
        menuButtons = new ButtonSuperclass[]{btnClean, btnFood, btnRace, btnCustomise};
        
        //Help
        helpArrowFirst = HelpArrowComponent.create();
        addComponentGroup(helpArrowFirst);
        // The rect here is only a size; showScreen sets the real position.
        helpArrowFirst.init("helpArrowFirst", this, new Rect(0, 0, helpSize.x, helpSize.y), string.Empty, skinPath, "CAF_helpArrow");        
        
        //Score Init
        doDisplayHint = false;
        doDisplayScore = false;
        doDisplayTimer = false;
        
        foodGroup = createGroup("btnGroup", score_OFFSCREEN, "DUG_empty");
        btnCollected = foodGroup.createButton("btnCollected", new Rect(BUTTON_GAP, BUTTON_GAP, 127, 133), "STB_foodCount", string.Empty, null);
        btnCollected.setVisiblity(false);

        //Init Collected Food Bar
        progressGrp = (XofYComponent)Activator.CreateInstance(typeof(XofYComponent));
        foodGroup.addComponentGroup(progressGrp);
        // The rect passed to init is replaced on the next line by an area that matches
        // btnCollected.
        progressGrp.init("progressGrp", this, score_ONSCREEN, FriendsScreen.SKIN_PATH, "DUG_empty");
        progressGrp.area = new Rect(BUTTON_GAP, BUTTON_GAP, 127, 133);
        
        //Bar Init
        barGroup = createGroup("barGroup", score_OFFSCREEN, "DUG_empty");
        heartsBG = new List<ComponentGroup[]>();
        hearts = new List<ComponentGroup[]>();
        barGroups = new List<ComponentGroup>();
        // Rows are 143 wide and start every 142 pixels; hearts begin 18 pixels into each row and
        // step by 22. Row 0 (x=142) puts its hearts at 160, 182, 204, 226 and 248; row 1 starts at
        // 284.
        Rect barArea = new Rect(142, BUTTON_GAP, 143, 44);
        Rect barHeartSize = new Rect(260, 18, 20, 22);
        
        for (int i = 0; i < 3; i++)
        {
            barHeartSize.x = barArea.x + 18;
            List<ComponentGroup> heartBG = new List<ComponentGroup>();
            List<ComponentGroup> heart = new List<ComponentGroup>();

            barGroups.Add(barGroup.createGroup("icon" + i, barArea, "STB_barRowBG"));
            for (int j = 0; j < 5; j++)
            {
                // The skin name carries the bar index, so each bar uses its own heart skins.
                heartBG.Add(barGroup.createGroup("bg" + i + "_" + j, barHeartSize, "STB_barHeartBG" + i));
                heart.Add(barGroup.createGroup("hs" + i + "_" + j, barHeartSize, "STB_barHeart" + i));                
                barHeartSize.x += 22;
            }
            // Stored as a 3x5 structure that update indexes with the same bounds.
            heartsBG.Add(heartBG.ToArray());
            hearts.Add(heart.ToArray());          
            barArea.x += 142;
        }
    }
    
    public override void showScreen()
    {
		base.showScreen();
        reset();
        helpArrowFirst.currentAlpha = 0;

        // Clicks stay blocked until hudShown runs after the HUD has finished showing.
        gameControllerFacade.isSafeToClick = false;
        Vector2 arrowPos = new Vector2(buttonRect.x, buttonRect.y);

        //Position the buttons on screen
        //We only show the buttons once the previous button has been clicked
        //And the display is equally spaced out, so be i in charge of the positioning
        float displayButtons = 1;
        btnFood.setVisiblity(false);
        btnRace.setVisiblity(false);
        btnCustomise.setVisiblity(false);

        if (!helpFacade.needsHelp(HelpFacade.INGAME_CLEAN))
        {
            ++displayButtons;
            btnFood.setVisiblity(true);
        }
        if (!helpFacade.needsHelp(HelpFacade.INGAME_FOOD))
        {
            ++displayButtons;
            btnRace.setVisiblity(true);
        }
        if (!helpFacade.needsHelp(HelpFacade.INGAME_RACE))
        {
            ++displayButtons;
            btnCustomise.setVisiblity(true);
        }
        
        // With two buttons on an 800-wide screen: groupWidth = 212 and groupStart = 10 + 400 - 106
        // = 304.
        float groupWidth = ((displayButtons - 1) * btnSize.x) + btnSize.x;
        float groupStart = (BUTTON_GAP) + (Screen.width / 2) - (groupWidth / 2);
        

        // All four boxes are assigned in a fixed order, whether or not each button is visible.
        Rect r = new Rect(groupStart, buttonRect.y, btnSize.x, btnSize.y);        
        btnClean.containingBox = r;
        r.x += btnSize.x;
        btnFood.containingBox = r;
        r.x += btnSize.x;
        btnRace.containingBox = r;
        r.x += btnSize.x;            
        btnCustomise.containingBox = r;


        doDisplayHelpArrow = true;
        // The arrow goes to the first help step still needed, checked in the order clean, food,
        // race, customise. When none is needed, the arrow is not shown.
        if (helpFacade.needsHelp(HelpFacade.INGAME_CLEAN))
        {
            arrowPos.x = btnClean.containingBox.x;
        }
        else if (helpFacade.needsHelp(HelpFacade.INGAME_FOOD))
        {
            arrowPos.x = btnFood.containingBox.x;
        }
        else if (helpFacade.needsHelp(HelpFacade.INGAME_RACE))
        {
            arrowPos.x = btnRace.containingBox.x;
        }
        else if(helpFacade.needsHelp(HelpFacade.INGAME_CUSTOM))
        {
            arrowPos.x = btnCustomise.containingBox.x;
        }
        else
        {
            doDisplayHelpArrow = false;
        }

        // Centres the arrow over the button and raises it by half its own height. For a button at
        // x=304, the arrow sits at 304 + 53 - 26 = 331.
        arrowPos.x += (btnSize.x / 2) - (helpSize.x / 2);
        arrowPos.y -= (helpSize.y / 2);
        helpArrowFirst.position = arrowPos;
                
        logoGrp.move(logo_OFFSCREEN, tweenSpeed);
        btnLogo.setVisiblity(FriendsGameSceneFacade.IS_STANDALONE);

        logoGrp.move(logo_ONSCREEN, tweenSpeed);
        if (gameControllerFacade.miniGameMode != "food")
        {
            btnGroup.move(action_ONSCREEN, tweenSpeed);        
            btnLogo.setVisiblity(FriendsGameSceneFacade.IS_STANDALONE);
            logoGrp.move(logo_ONSCREEN, tweenSpeed);
        }
        barGroup.move(score_ONSCREEN, tweenSpeed);        

        // The hint/map button is offered only when the game is not running standalone.
        if (!FriendsGameSceneFacade.IS_STANDALONE)
        {
            doDisplayHint = true;
            setMapButton();
        }
        
        setFreestyleButton();
        
        doDisplayScore = true;
        doDisplayBack = false;
        doDisplayTimer = false;

        showHud(hudShown);
        
        finalEvent = string.Empty;
        navigation = string.Empty;
        // The food counter is pulled off on every show; only btnFood brings it back.
        foodGroup.move(score_OFFSCREEN, tweenSpeed);
        hideTimer();
        gameControllerFacade.miniGameMode = "ingame";
    }
    
    private void hudShown()
    {
        // From this point the hub accepts clicks.
        gameControllerFacade.isSafeToClick = true;
        if(doDisplayHelpArrow)
        {
            helpArrowFirst.show();
        }
    }
    
    public override void receiveEvent(TreeItem eventTreeItem)
    {
        base.receiveEvent(eventTreeItem);
        string eventName = eventTreeItem.getItem("event").Value.String;
        switch (eventName)
        {
            case "playClean":
                helpFacade.usedHelp(HelpFacade.INGAME_CLEAN);
                finalEvent = "Stable.playGame_clean";
                hideScreen();
                break;
            // Race and freestyle are ignored while the previous help step is still needed, which
            // matches when their buttons become visible in showScreen.
            case "playRace":
                if (helpFacade.needsHelp(HelpFacade.INGAME_FOOD))
                {
                    return;
                }
                helpFacade.usedHelp(HelpFacade.INGAME_RACE);
                finalEvent = "Stable.playGame_race";
                hideScreen();
                break;
            case "playFreestyle":
                if (helpFacade.needsHelp(HelpFacade.INGAME_RACE))
                {
                    return;
                }
                helpFacade.usedHelp(HelpFacade.INGAME_CUSTOM);
                gameControllerFacade.miniGameMode = string.Empty;
                gameControllerFacade.isFreeStyle = true;
                gameControllerFacade.isSafeToClick = false;
                finalEvent = "Stable.startFreestyle"; 
                hideScreen();
                break;
            case "flashBar":
                // The actual blinking happens in update while this flag is set.
                doFlashBar = true;
                break;
            
            case "flashBarEnd":                
                if (doFlashBar)
                {
                    doFlashBar = false;
                    // Resets the status and leaves the bar visible, because the blinking may have
                    // stopped on a hidden frame.
                    gameControllerFacade.resetGotchStatus(gameControllerFacade.lastBarUpdatedID);
                    barGroups[gameControllerFacade.lastBarUpdatedID].setVisiblity(true);
                }
                break;
        }
    }

    public override void onButtonPress(ButtonSuperclass btnPressed)
    {
		string btnName = btnPressed.name;
		switch(btnName)
		{
            case "btnLogo":
                AnalyticsWrapper.Custom("Home Screen", "LEGO Friends Logo link");
                AnalyticsWrapper.ForceSend();
                // Assumes the config item exists and opens its URL.
                string url = FacadeManager.Instance.getItem("config.logoUrl").Value.String;
                Debug.Log(url);
                Application.OpenURL(url);
                break;
            case "btnCustomise":
                helpFacade.usedHelp(HelpFacade.INGAME_CUSTOM);
                gameControllerFacade.miniGameMode = string.Empty;
                gameControllerFacade.isFreeStyle = true;
                gameControllerFacade.isSafeToClick = false;
                finalEvent = "Stable.startFreestyle";
                hideScreen();
                break;
            case "btnRace":
                helpFacade.usedHelp(HelpFacade.INGAME_RACE);
                finalEvent = "Stable.playGame_race";
                hideScreen();
                break;
            case "btnFood":
                helpFacade.usedHelp(HelpFacade.INGAME_FOOD);
                // The food game runs on top of this screen: there is no hideScreen and finalEvent
                // is cleared. Each group is slid off on its own, and the food counter and timer
                // are brought in.
                gameControllerFacade.isSafeToClick = true;
                gameControllerFacade.startFoodGame();
                //We need to create some
                gameControllerFacade.createFood();
                dispatchEvent("Stable.playGame_food");
                finalEvent = string.Empty;
                helpArrowFirst.hide();
                btnGroup.move(action_OFFSCREEN, tweenSpeed);
                barGroup.move(score_OFFSCREEN, tweenSpeed);
                logoGrp.move(logo_OFFSCREEN, tweenSpeed);
                
                hideScore();
                hideAction();
                foodGroup.move(score_ONSCREEN, tweenSpeed);
                doDisplayTimer = true;
                showTimer();                
                break;
            case "btnClean":
                helpFacade.usedHelp(HelpFacade.INGAME_CLEAN);
                finalEvent = "Stable.playGame_clean";
                hideScreen();
                break;
            case "btnHint":
                // Sets both values, so once the hide finishes, "Stable.mapView" is dispatched and
                // then "Stable.mapViewInGame".
                navigation = "map";                
                finalEvent = "Stable.mapView";
                hideScreen();
                break;
		}
    }
    
    public override void update(int elapsedTime)
    {
		base.update(elapsedTime);
        if(!isVisible)
        {
            return;
        }
        
        //Find Mouse Position
        Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);        
        
        string overButton = string.Empty;
                
        // Locked buttons are skipped. If boxes overlap, the later button in the array wins.
        foreach(ButtonSuperclass btn in menuButtons)
        {
            if(!btn.isLocked)
            {
                if(btn.containingBox.Contains(mousePos))
                {
                    overButton = btn.name;
                }
            }
        }
        
        // The sound plays when the pointer enters a button or moves straight from one to another,
        // but not when it leaves.
        if(overButton != lastButtonName && overButton.Length > 0)
        {
            playRolloverSound();
        }
        
        lastButtonName = overButton;      
        
        progressGrp.NumberX = gameControllerFacade.foodCollected;
        progressGrp.NumberY = gameControllerFacade.FOOD_TOTAL;
        
        for(int i = 0; i < 3; ++i)
        {
            for(int j = 0; j < 5; ++j)
            {
                // gotchiStatus[i] is the number of filled hearts. A status of 3 shows hearts 0 to
                // 2; values above 5 show all of them and values below 1 show none.
                hearts[i][j].setVisiblity(j + 1 <= gameControllerFacade.gotchiStatus[i]);
            }
        }

        if (doFlashBar)
        {
            // Visible for the first 0.125 s of every 0.25 s, giving four blinks per second.
            barGroups[gameControllerFacade.lastBarUpdatedID].setVisiblity(Time.realtimeSinceStartup % 0.25f < 0.125f);
        }
    }
    
    public override void hideScreen()
    {
        // hideComplete runs once the HUD is hidden, while the other groups tween out at the same
        // time.
        hideHud(hideComplete);      
        logoGrp.move(logo_OFFSCREEN, tweenSpeed);
        helpArrowFirst.hide();
        btnGroup.move(action_OFFSCREEN, tweenSpeed);
        barGroup.move(score_OFFSCREEN, tweenSpeed);
        foodGroup.move(score_OFFSCREEN, tweenSpeed);
        hideScore();      
    }
    
    private void hideComplete()
    {
        // The base hide and the queued events wait until the HUD tween has finished. Clearing
        // finalEvent afterwards means it is sent only once.
        base.hideScreen();
        if(finalEvent.Length > 0)
        {
            dispatchEvent(finalEvent);
        }        
        finalEvent = string.Empty;
        
        if(navigation == "map")
        {
            dispatchEvent("Stable.mapViewInGame");
        }
        navigation = string.Empty;
    }
}
