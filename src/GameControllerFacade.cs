/*
 * Runs the stable game: it holds the game state flags, timers and three status bars, turns named
 * tree events into state changes and further events, and raycasts from the mouse to dispatch
 * highlight, leave and click events for tagged scene objects. init must run first, since it reads
 * the timing values, builds the carousel item lists and initialises the colour palettes. The
 * kickstart calls update every frame, which either runs the menu raycast or advances the food
 * timer, the raycast and the end-of-game countdown. Carousel unlock state is saved to and loaded
 * from a small XML fragment.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using DeepThought;

public class GameControllerFacade : TreeItem {
    public string playerName = "Nina";
    public int playerCurrencyEarned = 0;
    public int numberOfMiniGamesPlayed = 0;
    public HorseData HorseData = new HorseData();

    public int CurrentFriendID = 0;
    public int foodCollected = 0;
    public int foodRound = 0;
    public int FOOD_TOTAL = 15;
    /// <summary>
    /// Drops this many foods per round, each on a distinct path node numbered 1 to 8, so it must
    /// stay at 8 or below for createFood to finish.
    /// </summary>
    public int FOOD_ROUND_TOTAL = 6;
    public int STATUS_FOOD = 1;
    /// <summary>
    /// STATUS_CLEAN has no initialiser and so is 0; the three status ids index gotchiStatus, which
    /// has exactly three slots.
    /// </summary>
    public int STATUS_CLEAN;
    public int STATUS_RACE = 2;
    public int jumps = 0;
    public int TOTAL_JUMPS = 16;
    /// <summary>
    /// Each slot is a bar from 0 to 5, raised by addGotchiStatus and cleared by resetGotchStatus.
    /// </summary>
    public int[] gotchiStatus = new int[3];
    public int lastBarUpdatedID = 0;
    private int crySoundID = 1;
    private int happySoundID = 1;

    private GameItem_Avatar playerAvatar;
    private GameItem_Horse horse1, horse2;

    public float gameTime = 15f;
    public float selectionTime = 2f;
    public float hintTime = 2f;
    private float currentGameTime = 0f;
    /// <summary>
    /// Seconds left before endUpdate requests the summary screen after endGame.
    /// </summary>
    private float gameEndWaitTime = 0f;
    private float currentHintTime = 0f;
    private bool isPlayingTickTock;

    public bool isTimeRunning;
    public bool isGameRunning;
    public bool isGameEnding;
    public bool isMenuRunning;
    public bool hasPlayedGame;
    public bool isSafeToClick;
    public bool isFreeStyleSafeToClick;
    public bool isFreeStyle;
    public bool hasShownIntro;
    public bool hasUserSelectedHorse;
    public bool isShowingHint;
    public bool isMenuSafe;
    public bool isInJumpZone;
    public bool isHudReady;
    public bool isStarted;
    public bool didJustFinishRace;

    /// <summary>
    /// Name of the object under the mouse on the previous raycast, used to send a leave event when
    /// the hovered object changes.
    /// </summary>
    private string lastItemName = string.Empty;
    public bool isDisplayingGameHUD = true;
    public string carouselMode = string.Empty;
    public string miniGameMode = string.Empty;
    public string defaultAccessory = string.Empty;
    public string cleaningGame = string.Empty;
    public int gameStage = 1;
    public List<GameItem> foods;       

    public float mouseMovementRequired = 20000.0f;

    public Dictionary<string, ApparelItem> gameHairItems;
    /// <summary>
    /// Keyed by carousel type id; each value lists that type's items in tree order.
    /// </summary>
    public Dictionary<string, CarouselItem[]> carouselItems;

    public ApparelItem defaultHair;
    public Color defaultLipColour;
    public ColorPaletteFacade lipPalette;
    public ColorPaletteFacade hairPalette;
	
	public ColorPaletteFacade horseHairPalette;
	public ColorPaletteFacade horseBodyPalette;
	public ColorPaletteFacade horseBlanketPalette;
	

    /// <summary>
    /// With gameTime 60 and 30 seconds elapsed this is 0.5; float division means a gameTime of 0
    /// yields infinity or NaN rather than an exception.
    /// </summary>
    public float gameTimeProgressAsDecimal {
        get {
            return currentGameTime / gameTime;
        }
    }

    public override void init() {
        gameTime = getItem("gameTime").Value.Float;
        selectionTime = getItem("selectionTime").Value.Float;
        mouseMovementRequired = getItem("mouseMovementRequired").Value.Float;

        gameHairItems = new Dictionary<string, ApparelItem>();
        carouselItems = new Dictionary<string, CarouselItem[]>();

        //carousels
        TreeItem carousel = FacadeManager.Instance.getItem("prototypes.Carousel");
        // Each child of prototypes.Carousel is a type and its children are recipes; a repeated
        // type id makes Dictionary.Add throw.
        foreach (TreeItem type in carousel.items) {
            // This local list shadows the field of the same name, which is reached through this.
            List<CarouselItem> carouselItems = new List<CarouselItem>();
            foreach (TreeItem recipe in type.items) {
                carouselItems.Add(new CarouselItem(recipe));
            }
            this.carouselItems.Add(type.getId(), carouselItems.ToArray());
        }

        //hair        
        defaultHair = new ApparelItem(FacadeManager.Instance.getItem("facades.gameData.avatarDataFacade.Nina.hair"));
        defaultLipColour = ColorPaletteFacade.parseColor(FacadeManager.Instance.getItem("facades.gameData.avatarDataFacade.Nina.lips").Value.String);
        // Each palette child must be a ColorPaletteFacade and is initialised here before use.
        hairPalette = (ColorPaletteFacade)getItem("hairPalette");
        hairPalette.init();

		horseHairPalette = (ColorPaletteFacade)getItem("horseHairPalette");
        horseHairPalette.init();
		
		horseBodyPalette = (ColorPaletteFacade)getItem("horseBodyPalette");
        horseBodyPalette.init();
		
		horseBlanketPalette = (ColorPaletteFacade)getItem("horseBlanketPalette");
        horseBlanketPalette.init();
	}

    /// <summary>
    /// Stores the name first so the parameterless overload builds the avatar from it.
    /// </summary>
    public void setPlayerAvatar(string _avatarName) {
        Debug.Log("Setting Worker: " + _avatarName);
        playerName = _avatarName;
        setPlayerAvatar();
    }

    public void setPlayerAvatar() {                
        PlayerAvatar.makeGirlFromAvatar(playerName);
        PlayerAvatar.setRidingHat();
    }


    /// <summary>
    /// Resets the session flags and currency, then picks the first-time intro while no horse has
    /// been selected.
    /// </summary>
    public void startNewGame() {
        Debug.Log("STARTING NEW GAME!");
        isDisplayingGameHUD = true;
        currentGameTime = 0;
        numberOfMiniGamesPlayed = 0;
        isTimeRunning = false;
        isSafeToClick = false;
        isGameRunning = true;
        isMenuRunning = false;
        hasPlayedGame = true;
        isFreeStyle = false;
        hasShownIntro = false;
        isShowingHint = false;
        isPlayingTickTock = false;
        if (hasUserSelectedHorse) {
            dispatchEvent("Stable.gameStartIntro");
        } else {
            dispatchEvent("Stable.gameStartIntroFirstTime");
        }
        playerCurrencyEarned = 0;
    }

    /// <summary>
    /// Unlike startNewGame this leaves isTimeRunning, the currency and the intro flags as they are.
    /// </summary>
    public void startFreeStyle() {
        Debug.Log("STARTING FREESTYLE!");
        currentGameTime = 0;
        isSafeToClick = false;
        isGameRunning = true;
        isMenuRunning = false;
        isFreeStyle = true;
        isShowingHint = false;
        dispatchEvent("Stable.freeStyle");
    }

    /// <summary>
    /// Clears the round counters and timer, so the food timer in gameUpdate starts from zero.
    /// </summary>
    public void startFoodGame() {
        foodCollected = 0;
        foodRound = 0;
        currentGameTime = 0;
        isGameRunning = true;
        isTimeRunning = true;
        isSafeToClick = true;
    }

    /// <summary>
    /// Picks FOOD_ROUND_TOTAL distinct path ids from 1 to 8, since the integer upper bound of
    /// Random.Range is exclusive, then drops food1 onward onto the matching FoodNode locators,
    /// passing each a random float from 0 to 0.5.
    /// </summary>
    public void createFood() {
        GameSceneFacade gameSceneFacade = Facades<GameSceneFacade>.Instance;

        List<int> foodPaths = new List<int>(); //ranomise paths

        for (int i = 0; i < FOOD_ROUND_TOTAL; i++) {
            int nPathId;
            // Redraws until the id is unused; with 8 possible ids and 6 needed this ends, but a
            // total above 8 would loop forever.
            do {
                nPathId = Random.Range(1, 9);
            } while (foodPaths.Contains(nPathId));
            foodPaths.Add(nPathId);
        }

        // Runs from 1 so the names match food1 onward, while foodPaths is read with i - 1.
        for (int i = 1; i < FOOD_ROUND_TOTAL + 1; i++) {
            GameItem_Food food = (GameItem_Food)gameSceneFacade.getGameItemReference("food" + i).Value.GameItem;
            GameItem_PathLocator locator = (GameItem_PathLocator)gameSceneFacade.getGameItemReference("FoodNode" + foodPaths[i - 1]).Value.GameItem;
            food.startDrop(Random.Range(0f, 0.5f), locator.transform.position);
        }
    }

    public void startRaceSetup() {
        jumps = 0;
        playerCurrencyEarned = 0;
        isInJumpZone = false;
    }

    /// <summary>
    /// Jumps are capped at TOTAL_JUMPS, so a full run of 16 earns 3 and anything fewer earns 1;
    /// didJustFinishRace is consumed later by checkAfterRace.
    /// </summary>
    public void raceFinished() {
        Facades<HelpFacade>.Instance.usedHelp(HelpFacade.RACE_MOUSE);
        if (jumps == TOTAL_JUMPS) {
            playerCurrencyEarned = 3;
            dispatchEvent("RaceTrack.successSound");
        } else {
            playerCurrencyEarned = 1;
        }
        Debug.LogWarning("RACE FINISHED!!");
        dispatchEvent("RaceTrack.finished");
        didJustFinishRace = true;
    }

    /// <summary>
    /// Ignored once the game has stopped; otherwise raises the cleaning bar, slot 0.
    /// </summary>
    public void miniGameFinished() {
        if (!isGameRunning) { return; }
        dispatchEvent("Stable.cleanGameComplete");
        addGotchiStatus(STATUS_CLEAN);
        dispatchEvent("Stable.click_Stable");
    }

    /// <summary>
    /// Guarantees at least 1 currency and starts a two-second wait, after which endUpdate requests
    /// the summary screen.
    /// </summary>
    public void endGame() {
        if (!isGameRunning) { return; }        
        Facades<ScreenFacade>.Instance.hideAll();
        gameEndWaitTime = 2f;
        if (playerCurrencyEarned == 0) {
            playerCurrencyEarned = 1;
        }
        isTimeRunning = false;
        isGameRunning = false;
        isGameEnding = true;
        dispatchEvent("Stable.foodTimeUpSound");
        dispatchEvent("Stable.foodTimeUp");
    }

    /// <summary>
    /// Does not set isGameEnding, so no summary screen follows; the day-end event is sent instead.
    /// </summary>
    public void endGameEarly() {
        if (!isGameRunning) { return; }
        Facades<ScreenFacade>.Instance.hideAll();
        isTimeRunning = false;
        isGameRunning = false;
        isShowingHint = false;
        dispatchEvent("Salon.dayEnd");
    }

    public void summaryScreenFinished() {
        dispatchEvent("RaceTrack.resultsFinished");
    }

    /// <summary>
    /// Every event item must carry an event child, and cases that read isOn, mode, stage, food or
    /// SFXName expect that child too; only avatar is optional.
    /// </summary>
    public override void receiveEvent(TreeItem eventTreeItem) {
        base.receiveEvent(eventTreeItem);
        string eventValue = eventTreeItem.getItem("event").Value.String;
        switch (eventValue) {
            case "checkSceneLoad":
                // An empty miniGameMode sends the first-time load event; otherwise the mode is
                // consumed and cleared, so the following load sends the first-time event again.
                if (miniGameMode.Length == 0) {
                    dispatchEvent("Stable.scene_loadedFirstTime");
                } else {
                    Debug.Log("miniGameMode: " + miniGameMode);
                    miniGameMode = string.Empty;
                    dispatchEvent("Stable.scene_loadedInGame");
                }
                break;
            
            // Raises the race bar only once per finished race, because the flag is cleared
            // whatever its value.
            case "checkAfterRace":
                if (didJustFinishRace) {
                    addGotchiStatus(STATUS_RACE);
                }
                didJustFinishRace = false;
                break;

            case "setupPlayer":
                TreeItem wardrobeItem = eventTreeItem.getItem("avatar");
                if (wardrobeItem == null) {
                    setPlayerAvatar();
                } else {
                    GameItem_Avatar avatar = (GameItem_Avatar)wardrobeItem.Value.GameItem;
                    avatar.makeGirlFromAvatar(playerName);
                    avatar.setRidingHat();
                }
                break;

            case "isMenuRunning":
                isMenuRunning = eventTreeItem.getItem("isOn").Value.Bool;
                break;
            case "isShowingHint":
                isShowingHint = eventTreeItem.getItem("isOn").Value.Bool;
                break;
            case "isMenuSafe":
                isMenuSafe = eventTreeItem.getItem("isOn").Value.Bool;
                break;
            case "hideGameHUD":
                isDisplayingGameHUD = false;
                break;

            case "showGameHUD":
                isDisplayingGameHUD = true;
                break;

            case "generalItemClicked":
                // The range is 0 to 19, so the bonus fires on about 1 click in 20.
                int nBricks = Random.Range(0, 20);
                if (nBricks == 7) {
                    AnalyticsWrapper.Custom("Home Screen", "Spot animation bonus brick won");
                    AnalyticsWrapper.ForceSend();
                    dispatchEvent("Salon.secretBonus");
                }
                break;

            case "foodClicked":
                foodCollected++;
                // The food child names a scene reference whose game item is the food object to
                // hide.
                GameItem_Food gameItemFood = (GameItem_Food)((TreeItem)Facades<GameSceneFacade>.Instance.getGameItemReference(eventTreeItem.getItem("food").Value.String)).Value.GameItem;
                gameItemFood.hide();
                dispatchEvent("Stable.foodClicked");
                // Picks one of three click sounds, 1 to 3.
                int rand = Random.Range(1, 4);
                dispatchEvent("Stable.foodClickedSound" + rand);
                // With FOOD_ROUND_TOTAL 6 this divides by 5, so rounds complete at 5, 10 and 15
                // collected; the third ends the food game and raises the food bar, and earlier
                // ones drop a new batch.
                if (foodCollected % (FOOD_ROUND_TOTAL - 1) == 0) {
                    foodRound++;
                    if (foodRound >= 3) {
                        miniGameMode = string.Empty;
                        dispatchEvent("Stable.foodFinished");
                        addGotchiStatus(STATUS_FOOD);
                    } else {
                        createFood();
                    }
                }
                break;

            case "foodFrogClicked":
                dispatchEvent("Stable.foodTimeUp");
                break;

            case "raceGoodJump":
                // Caps the count at TOTAL_JUMPS so the equality test in raceFinished can be met
                // but not passed.
                if (jumps < TOTAL_JUMPS) {
                    jumps++;
                }
                break;

            case "inGameModeStart":
                isSafeToClick = true;
                isFreeStyleSafeToClick = true;
                break;

            case "inGameModeEnd":
                isSafeToClick = false;
                isFreeStyleSafeToClick = false;
                break;

            case "setCarouselMode":
                carouselMode = eventTreeItem.getItem("mode").Value.String;
                break;

            case "setMiniGameMode":
                miniGameMode = eventTreeItem.getItem("mode").Value.String;
                break;

            case "startCleaningGame":
                isGameRunning = true;
                dispatchEvent("Stable.cleanGameStart");
                break;

            case "cleaningGame":                
                break;

            case "cleanGameClick":
                string mode = eventTreeItem.getItem("mode").Value.String;
                dispatchEvent("Stable.cleanOK");
                dispatchEvent("Stable.cleanOK_" + mode);
                break;

            case "pauseTimer":
                isTimeRunning = false;
                break;

            case "resumeTimer":
                isTimeRunning = true;
                break;

            case "girlIsHappy":
                girlIsHappy(true);
                break;

            case "girlIsSad":
                girlIsHappy(false);
                break;

            case "gameStage":
                gameStage = eventTreeItem.getItem("stage").Value.Int;
                break;

            case "stopSFX":
                string clipName = eventTreeItem.getItem("SFXName").Value.String;
                AudioClip clip = Facades<AudioFacade>.Instance.getClip(clipName);
                break;
        }
    }
    
    public void resetGotchStatus(int id) {
        gotchiStatus[id] = 0;
    }

    /// <summary>
    /// Records which bar changed, caps it at 5 and sends barComplete only on the step from 4 to 5;
    /// id must be 0, 1 or 2.
    /// </summary>
    public void addGotchiStatus(int id) {
        lastBarUpdatedID = id;
        int prevBar = gotchiStatus[id];
        if (gotchiStatus[id] < 5) {
            gotchiStatus[id]++;
        }
        if (prevBar == 4 && gotchiStatus[id] == 5) {
            dispatchEvent("Stable.barComplete");
        }
    }

    /// <summary>
    /// Sends the generic mood event and a numbered variant; happy sounds cycle 1, 2, 3 and sad ones
    /// 1 to 4, each counter wrapping back to 1.
    /// </summary>
    public void girlIsHappy(bool isHappy) {
        if (isHappy) {
            dispatchEvent("Salon.girlHappy");
            dispatchEvent("Salon.girlHappy" + happySoundID);
            happySoundID++;
            if (happySoundID > 3) {
                happySoundID = 1;
            }
        } else {
            dispatchEvent("Salon.girlSad");
            dispatchEvent("Salon.girlSad" + crySoundID);
            crySoundID++;
            if (crySoundID > 4) {
                crySoundID = 1;
            }
        }
    }
    /// <summary>
    /// Applies the one shared HorseData to both horses.
    /// </summary>
    public void refreshHorses() {
        Horse1.updateBody(this.HorseData);
        Horse2.updateBody(this.HorseData);
    }

    //region Loops
    public void update() {
        // While the menu runs, neither the game timer nor the end countdown advances.
        if (isMenuRunning) {
            menuUpdate();
        } else {
            gameUpdate();
            endUpdate();
        }
    }

    private void endUpdate() {
        if (isGameEnding) {            
            if (gameEndWaitTime <= 0f) {
                dispatchEvent("Salon.showRaceSummaryScreen");
                isGameEnding = false;
            } else {
                // Time under a hint counts double, so the two-second wait lasts about one second
                // while a hint is up.
                gameEndWaitTime -= Time.deltaTime;
                if (isShowingHint) {
                    gameEndWaitTime -= Time.deltaTime;
                }
            }
        }
    }
    
    private void menuUpdate() {
        if (isMenuSafe) {
            updateRay();
        }
    }

    private void gameUpdate() {
        if (!isGameRunning) { return; }
        // The timer only runs in food mode outside freestyle; once it reaches gameTime, endGame
        // clears isGameRunning and later frames return early.
        if (miniGameMode == "food" && currentGameTime >= gameTime) {
            endGame();
        } else {
            if (!isFreeStyle && miniGameMode == "food") {
                currentGameTime += Time.deltaTime;
                // The tick-tock cue plays once when 15 seconds remain: with gameTime 60 at 45
                // seconds, and with 15 or less on the first timed frame.
                if (!isPlayingTickTock && currentGameTime >= (gameTime - 15f)) {
                    isPlayingTickTock = true;
                    dispatchEvent("Stable.playTickTock");
                }
            }
        }
        updateRay();
    }

    private void updateRay() {        
        // Outside freestyle only isSafeToClick is needed; in freestyle isFreeStyleSafeToClick must
        // also be set.
        if (!isFreeStyle ? isSafeToClick : (isSafeToClick && isFreeStyleSafeToClick)) {
            bool hitSomething = false;
            string itemName = string.Empty;
            GameObject hitObj = null;
            string prefix = string.Empty;
            if (isFreeStyle) { prefix = "freeStyle_"; }            
            // The menu prefix overrides the freestyle one, so hovering an object named Brush in
            // the menu sends Stable.menu_highlight_Brush.
            if (isMenuRunning) { prefix = "menu_"; }
            Ray ray = GameItem_CameraManager.GetSelectedCamera().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            hitSomething = Physics.Raycast(ray, out hit);
            if (hitSomething) {
                hitObj = hit.collider.gameObject;
                itemName = hitObj.name;
                // Only objects tagged Parsable count; outside freestyle the chair girl, till and
                // worker avatar are also ignored, and an ignored hit is treated as hovering
                // nothing.
                if (hitObj.tag != "Parsable" || (!isFreeStyle && (itemName == "ChairGirl" || itemName == "Till" || itemName == "Avatar_Worker"))) {
                    hitObj = null;
                    itemName = string.Empty;
                } else {
                    if (miniGameMode == "clean") {
                        dispatchEvent("Stable.clean_highlight_" + itemName);
                    } else {
                        dispatchEvent("Stable." + prefix + "highlight_" + itemName);
                    }
                    
                    // GetMouseButton is true on every frame the button is held, so click events
                    // repeat while it stays down.
                    if (Input.GetMouseButton(0)) {
                        if (miniGameMode == "food") {
                            if (itemName.StartsWith("food")) { //food
                                dispatchEvent("Stable.click_" + itemName);
                            }
                        } else if (miniGameMode == "clean") {
                            if (itemName.StartsWith("clean")) {
                                dispatchEvent("Stable.click_option_clean");
                                dispatchEvent("Stable.click_option_" + itemName);
                            }
                        } else if (miniGameMode == "ingame") {
                            dispatchEvent("Stable.ingame_click_general");
                            dispatchEvent("Stable.ingame_click_" + itemName);
                            
                        } else {
                            dispatchEvent("Stable." + prefix + "click_general");
                            dispatchEvent("Stable." + prefix + "click_" + itemName);
                        }
                    }

                }
            }
            // A leave event goes out when the hovered name changes from a non-empty one, including
            // moving onto nothing.
            if (itemName != lastItemName && lastItemName.Length > 0) {
                if (miniGameMode == "clean") {
                    dispatchEvent("Stable.clean_leave_" + lastItemName);
                } else {
                    dispatchEvent("Stable." + prefix + "leave_" + lastItemName); 
                }
            }
            // Only updated while clicking is allowed, so a hover remembered from before can yield
            // a leave event when clicking resumes.
            lastItemName = itemName;
        }
    }
    //endregion

    #region xml
    public string saveXmlStringForStable() {
        // Builds <stable><type>asset1,asset2</type>...</stable>, listing the asset names of
        // unlocked items for each carousel type.
        string saveString = "<stable>";
        foreach (string key in carouselItems.Keys) {
            saveString += "<" + key + ">";
            foreach (CarouselItem item in carouselItems[key]) {
                if (!item.isLocked) {
                    saveString += item.assetName + ",";
                }                
            }
            // Trims the comma after the last asset; a type with no unlocked items ends in its
            // opening tag and is left as is.
            if (saveString.Substring(saveString.Length - 1) == ",") {
                saveString = saveString.Substring(0, saveString.Length - 1); 
            }
            saveString += "</" + key + ">";
        }
        saveString += "</stable>";
        return saveString;
    }

    /// <summary>
    /// Expects the stable fragment as the whole document, since FirstChild is taken as the stable
    /// element; each child name must be a carousel type id or the dictionary lookup throws.
    /// </summary>
    public void loadXmlStringForStable(string xmlString) {
        XmlDocument xmlDocument = new XmlDocument();
        // A null resolver keeps the parser from fetching external entities or DTDs.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(xmlString);
        XmlNode stable = xmlDocument.FirstChild;
        foreach (XmlNode child in stable.ChildNodes) {
            // Items whose assetName appears in the comma list are unlocked; loading never locks an
            // item.
            string[] lockList = child.InnerText.Split(new char[] { ',' });
            foreach (string id in lockList) {
                foreach (CarouselItem item in carouselItems[child.Name]) {
                    if (item.assetName == id) {
                        item.isLocked = false;
                    }
                }
            }            
        }
    }
    #endregion

    #region structure
    // Getter Setters
    public GameItem_Avatar PlayerAvatar { get {
        // Looked up once by scene reference name and then cached; Horse1 and Horse2 follow the
        // same pattern.
        if (playerAvatar == null) {
            playerAvatar = (GameItem_Avatar)(((TreeItem)Facades<FriendsGameSceneFacade>.Instance.getGameItemReference("Avatar_GirlOutside1")).Value.GameItem); 
        }
        return playerAvatar;
    }}

    public GameItem_Horse Horse1 {
        get {
            if (horse1 == null) horse1 = (GameItem_Horse)(((TreeItem)Facades<FriendsGameSceneFacade>.Instance.getGameItemReference("HorseRigged1")).Value.GameItem);
            return horse1;
        }
    }

    public GameItem_Horse Horse2 {
        get {
            if (horse2 == null) horse2 = (GameItem_Horse)(((TreeItem)Facades<FriendsGameSceneFacade>.Instance.getGameItemReference("HorseRigged2")).Value.GameItem);
            return horse2;
        }
    }

    #endregion
}
