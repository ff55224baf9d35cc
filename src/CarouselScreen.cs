/*
 * Runs a full-screen picker in which the player spins a 3D carousel of the items for
 * gameControllerFacade.carouselMode and chooses or buys one. init builds the 2D controls.
 * showScreen instantiates the carousel prefab, fills one slot per item, and sets up the HUD for
 * free-style or game play. Arrow presses change currentIndex, and updateCarousel turns that index
 * into a ring rotation plus a lock and price display. Choosing an item sets navigation and calls
 * hideScreen. hideComplete then destroys the prefab, restores the camera, and applies the choice
 * according to navigation.
 */
using System;
using System.Collections.Generic;
using DeepThought;
using UnityEngine;

public class CarouselScreen:FriendsScreen
{
    const string BACKGROUND_STYLE = "DUG_compareBG";
    const string LEFT_BUTTON_STYLE = "DUG_btnMoveLeft";
    const string RIGHT_BUTTON_STYLE = "DUG_btnMoveRight";
    const string BLANK_STYLE_NAME = "DUG_empty";
    const float BUTTON_GAP = 20f;

    const int colBarWidth = 378;
    const int colBarHeight = 110;

    private Rect lockButtonRect_ONSCREEN;
    private Rect lockButtonRect_OFFSCREEN;

    private bool doDisplayPurchaseNumber;

    /// <summary>
    /// Both arrows are carouselButtonSize squares, centred vertically, one flush with each side of
    /// the screen.
    /// </summary>
    private Rect leftButtonRect = new Rect(0, Screen.height/2f - carouselButtonSize.y/2f, carouselButtonSize.x, carouselButtonSize.y);
    private Rect rightButtonRect = new Rect(Screen.width - carouselButtonSize.x, Screen.height/2f - carouselButtonSize.y/2f, carouselButtonSize.x, carouselButtonSize.y);
    private Rect screenSize = new Rect(0, 0, Screen.width, Screen.height);
    private Rect middleSelectButtonRect = new Rect(Screen.width/2-100, Screen.height/2-100, 200, 200);
    /// <summary>
    /// Records which exit the user took. hideComplete reads it to decide what to commit and which
    /// event to send.
    /// </summary>
    private string navigation="";
    private bool hasUserPurchasedItems;
    private int numberOfItems = 18;

    /// <summary>
    /// Remembers whether the pointer was over an arrow last frame, so the rollover sound plays only
    /// once on entry.
    /// </summary>
    private bool lastFrameOverScreenHud=false;

    private static Vector2 carouselButtonSize = new Vector2(140, 140);
    private static Vector2 menuButtonSize = new Vector2(143, 119);

    public override void init()
    {
        screenName = "CarouselScreen";
        base.init();

        carouselItems = new List<CarouselItem>();

        #region background GUI
        foreground = createGroup(
            name: "foregroundGroup",
            box: screenSize,
            skinPath: BLANK_STYLE_NAME);
        #endregion
        
        #region Foreground GUI

        btnLeftArrow = foreground.createButton(
            name: LEFT_BUTTON_STYLE,
            box: leftButtonRect,
            guiStyleName: LEFT_BUTTON_STYLE,
            pText: "",
            returnFunction: onButtonPress);
        
        btnRightArrow = foreground.createButton(
            name: RIGHT_BUTTON_STYLE,
            box: rightButtonRect,
            guiStyleName: RIGHT_BUTTON_STYLE,
            pText: "",
            returnFunction: onButtonPress);
        
        foreground.setVisiblity(true);
        #endregion

        #region Colour bar GUI
        // The colour bar starts below the screen at bar_OFFSCREEN. It only slides up, through
        // showBar, for the Hair, Body and Saddle modes.
        barGrp = new ColorPaletteComponent();
        addComponentGroup(barGrp);
        barGrp.parentScreen = this;
        barGrp.init("colourGrp",bar_OFFSCREEN,"",SKIN_PATH, "DUG_colourBarBG");

        #endregion

        #region ScoreGrp
        btnCollected=scoreGrp.createButton(name:"btnCollected",box:new Rect(10,10,
                                                                            127,133),
                                           guiStyleName:"DUG_itemCount",pText:"",returnFunction:null);
        #endregion

        
        #region PurchaseGrp
        purchaseGrp=new NumberComponent();
        addComponentGroup(purchaseGrp);
        purchaseGrp.init("purchaseGrp",this,action_OFFSCREEN,SKIN_PATH,BLANK_STYLE_NAME);
        // Anchored to the bottom-right corner with a 10 pixel margin.
        purchaseGrp.area=new Rect(Screen.width-133-10,Screen.height-111-10,133,111);
        doDisplayPurchaseNumber=false;
        
        #endregion
        #region progressGrp
        progressGrp=new XofYComponent();
        addComponentGroup(progressGrp);
        progressGrp.init("progressGrp",this,score_OFFSCREEN,SKIN_PATH,BLANK_STYLE_NAME);
        progressGrp.area=new Rect(10, 10, 127, 133);
        #endregion
        #region btnLock
        // The shown lock is a 128 pixel square on the screen centre. The hidden rect is twice that
        // size on the same centre, so hiding the lock also enlarges it.
        lockButtonRect_ONSCREEN = new Rect(centreX-64, centerY-64, 128, 128);
        lockButtonRect_OFFSCREEN = new Rect(centreX-128, centerY-128, 256, 256);

        btnLock = createButton(
            name: "btnLock",
            box: lockButtonRect_ONSCREEN,
            guiStyleName: "CAF_lock",
            pText: "",
            returnFunction: null);
        // Starts fully transparent, so nothing shows until showLock runs.
        btnLock.currentAlpha = 0;
        btnLock.isLocked=true;
        #endregion

        #region btnMiddleSelect
        // An invisible 200 pixel square over the screen centre, so tapping the front item chooses
        // it just as the submit button does.
        btnMiddleSelect = createButton(
            name: "btnMiddleSelect",
            box: middleSelectButtonRect,
            guiStyleName: BLANK_STYLE_NAME,
            pText: "",
            returnFunction: onButtonPress);
        #endregion
        
        reset();
    }

    private ComponentGroup foreground;

    private ButtonSuperclass btnCollected;
    private ButtonSuperclass btnLock;
    private ButtonSuperclass btnMiddleSelect;
    private ButtonSuperclass btnLeftArrow;
    private ButtonSuperclass btnRightArrow;

    private NumberComponent purchaseGrp;
    private ColorPaletteComponent barGrp;
    private XofYComponent progressGrp;
    
    public override void showScreen()
    {
        base.showScreen();

        foreground.currentAlpha = 0;
        foreground.move(screenSize, tweenSpeed, receiveAlpha:1);
        
        carouselPrefab = (GameObject)Resources.Load("CarouselPrefab");
        carouselPrefabInstance = ((GameObject)UnityEngine.Object.Instantiate(carouselPrefab));
        // The instance is raised 1000 units. Its Carousel, CarouselCamera and Plane children are
        // then found by exact name among the direct children only.
        carouselPrefabInstance.transform.position = new Vector3(0f, 1000f, 0f);
        
        for (int childIndex = 0; childIndex < carouselPrefabInstance.transform.childCount; childIndex++) {
            GameObject child = carouselPrefabInstance.transform.GetChild(childIndex).gameObject;
            switch (child.name) {
                case "Carousel":
                    carousel = child;
                    break;
                case "CarouselCamera":
                    carouselCameraObject = child;
                    break;
                case "Plane":
                    carouselPlane = child;
                    break;
            }
        }
        carouselScript = carousel.GetComponent<Carousel>();
        
        gameSceneFacade.CameraManager.RefreshCameraList();
        gameSceneFacade.CameraManager.Select( "CarouselCamera");
        Debug.Log(gameControllerFacade.carouselMode);
        CarouselItem[] carouselItems = gameControllerFacade.carouselItems[gameControllerFacade.carouselMode];
        
        numberOfItems = carouselItems.Length;
        // Starts on the middle item, so 18 items open at index 9.
        currentIndex = numberOfItems/2;
    
        barGrp.containingBox=bar_OFFSCREEN;

        // The hair palette is only a starting value; the Hair, Body and Saddle cases below replace
        // it with their own mode's palette.
        barGrp.updatePalette(gameControllerFacade.hairPalette); //this should be overwritten according to the horse
        if ( (gameControllerFacade.carouselMode == "Hair" )||(gameControllerFacade.carouselMode == "Body")||(gameControllerFacade.carouselMode == "Saddle"))
            showBar();
        dispatchEvent("Stable.CarouselStart"+gameControllerFacade.carouselMode);

        carouselPlane.active = true;
        
        // Slots are rebuilt to the item count before any item is placed, so slot i exists for item
        // i.
        carouselScript.changeNumberOfSlots(numberOfItems);
        
        this.carouselItems.Clear();
        int i = 0;
        foreach (CarouselItem carouselItem in carouselItems)
        {
            this.carouselItems.Add(carouselItem);

            GameObject gameObject = carouselItem.createGameObject();
            // With 18 items each step is 20 degrees.
            gameObject.transform.eulerAngles = new Vector3(0, i*(360f/numberOfItems),0);

            carouselScript.placeObjectAt(gameObject, i);

            // Accessory items get no horse setup and keep only their rotation and slot.
            if (gameControllerFacade.carouselMode == "Accessories")
            {
                i++;
                continue;
            }

            // Colour IDs cycle through the mode's palette with i modulo its size, so with a
            // 10-colour palette, item 12 shows colour 2. In Hair mode the item's assetName, parsed
            // as an integer, picks the hair model.
            GameItem_Horse gameItem_Horse = gameObject.GetComponent<GameItem_Horse>();
            gameItem_Horse.init(null);

            switch ( (string)gameControllerFacade.carouselMode)
            {
                case "Horses":
                    gameItem_Horse.hideSaddleAndAccessories();
                    gameItem_Horse.BodyColourID = ((i)%gameControllerFacade.horseBodyPalette.numItems);
                    break;
                case "Hair":
                    gameItem_Horse.updateBody(gameControllerFacade.HorseData);
                    barGrp.updatePalette(gameControllerFacade.horseHairPalette);
                    gameItem_Horse.HairID = int.Parse(carouselItem.assetName);
                    gameItem_Horse.HairColourID = (i)%gameControllerFacade.horseHairPalette.numItems;
                    break;
                case "Body":
                    gameItem_Horse.updateBody(gameControllerFacade.HorseData);
                    barGrp.updatePalette(gameControllerFacade.horseBodyPalette);
                    gameItem_Horse.BodyID = i;
                    gameItem_Horse.BodyColourID = gameControllerFacade.HorseData.bodyColourID;
                    break;
                case "Saddle":
                    gameItem_Horse.updateBody(gameControllerFacade.HorseData);
                    barGrp.updatePalette(gameControllerFacade.horseBlanketPalette);
                    gameItem_Horse.BlanketID = i;
                    gameItem_Horse.BlanketColourID = (i)%gameControllerFacade.horseBlanketPalette.numItems;
                    break;
                case "Accessories":
                    gameItem_Horse.updateBody(gameControllerFacade.HorseData);
                    gameItem_Horse.AccessoryName = carouselItem.assetName;
                    break;
            }
            
            i++;
        }
        
        setLocksbasedOnItem(CurrentItem);
        updateNumberOfItems();       
        
        setBackButon();
        hasUserPurchasedItems = false;
        // Free-style shows the score and hides the timer; game play does the reverse, moving the
        // timer boxes on or off screen.
        if (gameControllerFacade.isFreeStyle) {
            doDisplayScore=true;
            doDisplayBack=true;
            doDisplayTimer=false;
            timerGrp.containingBox=timer_OFFSCREEN;
            timerIconGrp.containingBox=score_OFFSCREEN;
        } else {
            doDisplayScore=false;
            doDisplayBack=true;
            doDisplayTimer=true;
            timerGrp.containingBox=timer_ONSCREEN;
            timerIconGrp.containingBox=score_ONSCREEN;
        }
        this.btnCollected.setVisiblity(gameControllerFacade.isFreeStyle);
        doDisplaySubmit = true;

        showHud();
        // The opening turn uses a moveTime of 3, three times as long as an arrow step.
        updateCarousel(3f);
        playSwooshSound();
    }

    public override void onButtonPress(ButtonSuperclass btnPressed)
    {
        // Colour palette buttons report through this handler. The chosen index is written straight
        // to the front horse for the matching mode.
        if (btnPressed.name.StartsWith("colourChange"))
        {
            if (gameControllerFacade.carouselMode == "Hair")
                CurrentHorse.HairColourID = barGrp.currentButtonIndex;
            else if (gameControllerFacade.carouselMode == "Body")
                CurrentHorse.BodyColourID = barGrp.currentButtonIndex;
            else if (gameControllerFacade.carouselMode == "Saddle")
                CurrentHorse.BlanketColourID = barGrp.currentButtonIndex;
        }

        switch (btnPressed.name)
        {
            case "btnBack":
                if (gameControllerFacade.isFreeStyle) {
                    AnalyticsWrapper.Custom("FreeStyle Screen", "Cross Button");
                    AnalyticsWrapper.ForceSend();
                    navigation="Back";
                } else {
                    navigation="GameBack";
                }
                hideScreen();
                break;
            // The left arrow moves to the next index and the right arrow to the previous one, both
            // wrapping at the ends. The lock is hidden first, and updateCarousel shows it again if
            // the new item is locked.
            case LEFT_BUTTON_STYLE:
                hideLock();

                if (currentIndex == numberOfItems-1)
                    currentIndex = 0;
                else currentIndex++;

                updateCarousel();
                playSwooshSound();
                break;
            case RIGHT_BUTTON_STYLE:
                hideLock();

                if (currentIndex == 0)
                    currentIndex = numberOfItems-1;
                else currentIndex--;
                
                updateCarousel();
                playSwooshSound();
                break;
            case "btnMiddleSelect":
                selectCurrentItem();


                break;
            case "btnSubmit":
                selectCurrentItem();
                break;
        }
    }
    private void selectCurrentItem(){
        
        if (gameControllerFacade.isFreeStyle) {
            // In free-style, pressing a locked item buys it rather than choosing it. The purchase
            // is refused when Score is below its money; otherwise the item is unlocked, paid for
            // and saved, and the screen stays open.
            if (CurrentItem.isLocked) {
                if (playerDataFacade.Score < CurrentItem.money) {
                    dispatchEvent("Stable.carouselCantPurchase");
                    return;
                }
                
                Debug.Log(CurrentItem.name + " Purchased");
                AnalyticsWrapper.Custom("FreeStyle Screen", CurrentItem.name + " Purchased");
                hasUserPurchasedItems = true;
                CurrentItem.isLocked = false;

                playerDataFacade.subtractFromScore(CurrentItem.money);

                setLocksbasedOnItem(CurrentItem);
                updateNumberOfItems();

                gameSceneFacade.saveStableGame();

                dispatchEvent("Stable.carouselPurchase");      
            } else {
                AnalyticsWrapper.Custom("FreeStyle Screen", "Tick Button");
                AnalyticsWrapper.ForceSend();
                gameSceneFacade.saveStableGame();
                navigation="Select";
                hideScreen();
            }
        } else {
            // Outside free-style, only the body colour of the front horse is copied to HorseData
            // before leaving.
            gameControllerFacade.HorseData.bodyColourID = CurrentHorse.HorseData.bodyColourID;
            Debug.Log("Body ID: "+gameControllerFacade.HorseData.bodyColourID);
            navigation="GameSelect";
            hideScreen();
        }
    }

    private void showLock()
    {
        // Both lock tweens take half the usual tween time.
        btnLock.move(lockButtonRect_ONSCREEN, tweenSpeed/2f, 0.5f);
    }
    private void hideLock()
    {
        btnLock.move(lockButtonRect_OFFSCREEN, tweenSpeed/2f, 0f);
    }

    private void showBar()
    {
        barGrp.move(bar_ONSCREEN, tweenSpeed, null);
    }
    private void hideBar()
    {
        barGrp.move(bar_OFFSCREEN, tweenSpeed, null);
    }

    private void updateCarousel()
    {
        updateCarousel(1f);
    }
    private void updateCarousel(float moveTime)
    {
        // Carousel indices run opposite to item indices. With 18 items, currentIndex 1 maps to
        // slot 17, a 340 degree heading. currentIndex 0 maps to 18, which turns to 360, the same
        // heading as 0.
        int idx = numberOfItems-currentIndex;

        carouselScript.moveToIdx(idx, moveTime);
        
        setLocksbasedOnItem(CurrentItem);
        updateNumberOfItems();

        // Also set every frame in update; it tells the carousel which slot to spin in place.
        carouselScript.currentIdx = currentIndex;
    }

    private int currentIndex;
    private GameObject carouselPrefab;
    private GameObject carouselPrefabInstance;
    private GameObject carousel;
    private GameObject carouselCameraObject;
    private GameObject carouselPlane;
    private Carousel carouselScript;
    private Camera carouselCamera;
    private Texture2D backgroundTexture;
    private RenderTexture carouselRenderTexture;

    /// <summary>
    /// Reads carouselItems, the list filled in showScreen, so it has items only after showScreen
    /// has run.
    /// </summary>
    CarouselItem CurrentItem { get { return carouselItems[currentIndex];
        } }
    GameItem_Horse CurrentHorse {get {
            return CurrentItem.gameObject.GetComponent<GameItem_Horse>();
        }
    }
    
    private List<CarouselItem> carouselItems;

    /// <summary>
    /// The bar is 378 by 110 and centred. The hidden rect sits 195 pixels lower, past the bottom
    /// edge.
    /// </summary>
    private Rect bar_ONSCREEN = new Rect(Screen.width/2-189, Screen.height - 110-10, 378, 110);
    private Rect bar_OFFSCREEN = new Rect(Screen.width/2-189, Screen.height - 110-10-5+200, 378, 110);

    private void setLocksbasedOnItem(CarouselItem carouselItem)
    {
        // The price shows only in free-style for a locked item, and the purchase button is locked
        // as well when Score is below that price. Any other item hides the lock and gets the
        // submit button.
        doDisplayPurchaseNumber = false;
        if (gameControllerFacade.isFreeStyle && carouselItem.isLocked)
        {
            showLock();
            setPurchase();
            doDisplayPurchaseNumber = true;
            purchaseGrp.NumberValue=carouselItem.money;
            if (playerDataFacade.Score < carouselItem.money)
            {
                setPurchaseLocked();
            }
        } else {
            hideLock();
            setSubmitButon();
        }
        this.purchaseGrp.setVisiblity(doDisplayPurchaseNumber);
    }

    private void updateNumberOfItems() {
        

        // Progress reads as unlocked out of total, for example 5 of 18.
        int total=0;
        foreach (CarouselItem item in carouselItems) {
            if (item.isLocked == false) total++;
        }
        this.progressGrp.NumberX=total;
        this.progressGrp.NumberY=carouselItems.Count;

    }

    public override void update(int elapsedTime)
    {
        base.update(elapsedTime);
        if (!isVisible)
            return;

        // In free-style, the progress and price groups copy the score and action group boxes, so
        // they slide along with the HUD.
        carouselScript.currentIdx = currentIndex;
        foreground.update();
        if (gameControllerFacade.isFreeStyle) {
            progressGrp.containingBox=scoreGrp.containingBox;
            purchaseGrp.containingBox=actionGrp.containingBox;
        }
        // Input.mousePosition counts y from the bottom while GUI rects count from the top, so y is
        // flipped before the hit test.
        Vector2 mousePos=new Vector2(UnityEngine.Input.mousePosition.x,Screen.height-UnityEngine.Input.mousePosition.y);
        bool isOverScreenHud=(btnLeftArrow.containingBox.Contains(mousePos)||btnRightArrow.containingBox.Contains(mousePos));
        // The sound plays only on the frame the pointer enters an arrow; the flag clears once the
        // pointer leaves both arrows.
        if (lastFrameOverScreenHud==false&&isOverScreenHud==true) {
            lastFrameOverScreenHud=true;
            playRolloverSound();
        } else if (lastFrameOverScreenHud==true&&isOverScreenHud==false) {
            lastFrameOverScreenHud=false;
        }

    }
    
    
    public override void onGUI()
    {
        if (!isVisible)
            return;
        
        base.onGUI();

        foreground.onGUI();
    }

    public override void hideScreen()
    {
        hideLock();
        hideBar();
        foreground.move(screenSize, tweenSpeed, receiveAlpha: 0);
        // hideComplete is passed to hideHud as its return function, which is where the teardown
        // and navigation happen.
        hideHud(new DisplayObject.ReturnFunction(this.hideComplete));
    }

    
    void hideComplete()
    {
        base.hideScreen();

        //kill off our prefab and go to sleep
        GameObject.Destroy(carouselPrefabInstance);

        gameSceneFacade.CameraManager.RefreshCameraList();
        Facades<FriendsGameSceneFacade>.Instance.CameraManager.Select( "MoveCam");
        switch (navigation) {
            case "Back":
                dispatchEvent("Stable.freestyleReturn");
                break;
            case "GameBack":
                break;
            case "Select":
                // Copies the front item's settings into HorseData for the current mode, then
                // refreshes the horses, saves and plays the success sound.
                switch ((string)gameControllerFacade.carouselMode)
                {
                    case "Hair":
                        gameControllerFacade.HorseData.hairID = CurrentHorse.HairID;
                        gameControllerFacade.HorseData.hairColourID = CurrentHorse.HairColourID;
                        break;
                    case "Body":
                        gameControllerFacade.HorseData.bodyID = CurrentHorse.BodyID;
                        gameControllerFacade.HorseData.bodyColourID = CurrentHorse.BodyColourID;
                        break;
                    case "Saddle":
                        gameControllerFacade.HorseData.blanketID = CurrentHorse.BlanketID;
                        gameControllerFacade.HorseData.blanketColourID = CurrentHorse.BlanketColourID;
                        break;
                    case "Accessories":
                        gameControllerFacade.HorseData.accessoryName = CurrentItem.name;
                        break;
                }
                gameControllerFacade.refreshHorses();
                gameSceneFacade.saveStableGame();
                playSuccessSound();
                dispatchEvent("Stable.afterCarousel_"+gameControllerFacade.carouselMode);
                break;
            case "GameSelect":
                // In game play, only Horses mode marks a horse as chosen; GameBack sends no event.
                if (gameControllerFacade.carouselMode=="Horses") {
                    gameControllerFacade.hasUserSelectedHorse=true;
                    dispatchEvent("Stable.horseSelected");
                }
                break;
        }
    }
}
