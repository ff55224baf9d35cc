/*
 * Shows a row of four freestyle category buttons along the bottom of the screen. init lays them
 * out in btnGroup, and showScreen sets the HUD flags and slides the group on. update plays a
 * rollover sound when the pointer moves onto a different button. Each press stores a mode string
 * and hides the screen. When hideHud's callback hideComplete runs, that mode chooses the
 * dispatched event and is then cleared.
 */
using UnityEngine;

using System;
using DeepThought;

public class FreeStyleScreen : FriendsScreen
{
    // constants
    private static Vector2 btnSize = new Vector2(106, 106);
    private static Vector2 helpSize = new Vector2(52,46);
    private const float BUTTON_GAP = 10;

    // strings
    private string mode = string.Empty;
    
    // variables
    private Rect buttonRect;
	/// <summary>
	/// Three btnSize buttons in a row centred on the screen with 10 px gaps, 10 px above the bottom
	/// edge.
	/// </summary>
	private Rect cutRect = new Rect((Screen.width*0.5f) - ((btnSize.x*1.5f) + 10), Screen.height - (btnSize.y+10), btnSize.x, btnSize.y);
	private Rect brushRect = new Rect((Screen.width*0.5f) - (btnSize.x*0.5f), Screen.height - (btnSize.y+10), btnSize.x, btnSize.y);
	private Rect blowdryRect = new Rect((Screen.width*0.5f) + ((btnSize.x*0.5f) + 10), Screen.height - (btnSize.y+10), btnSize.x, btnSize.y);
	private Rect screenSize = new Rect(0,0,Screen.width, Screen.height);

    /// <summary>
    /// The button name under the pointer on the previous update, so the rollover sound plays only
    /// when that name changes.
    /// </summary>
    private string lastButtonName = string.Empty;
    
    private ComponentGroup btnGroup;
    /// <summary>
    /// The four buttons that update scans for rollover.
    /// </summary>
    private ButtonSuperclass[] hairButtons;
    private ButtonSuperclass btnBody;
    private ButtonSuperclass btnAccessories;
    private ButtonSuperclass btnSaddle;
    private ButtonSuperclass btnHair;

    public override void init() 
    {
        screenName = "FreeStyleScreen"; 
        base.init();

        btnGroup = createGroup("btnGroup",action_OFFSCREEN); 
        
        int buttonCount = 4;
        // Four 106 px buttons give 424 px. clusterX = 10 + width/2 - 212, so on a 1024-wide screen
        // the row starts at 310. Screen.width/2 is integer division.
        float clusterWidth = ((buttonCount-1)*btnSize.x)+btnSize.x;        
        float clusterX = 10 + (Screen.width/2) - (clusterWidth/2);       
        
        // The row sits BUTTON_GAP above the bottom: y = height - 116.
        buttonRect = new Rect(clusterX, Screen.height - (btnSize.y+BUTTON_GAP), btnSize.x, btnSize.y);
        
        Rect r = buttonRect;
        
        btnAccessories = btnGroup.createButton("btnAccessories", r, "STB_btnAccessory", string.Empty, onButtonPress);
		
        // The buttons touch, stepping x by exactly one button width.
        r.x += btnSize.x;

        btnBody = btnGroup.createButton("btnBody", r, "STB_btnBody", string.Empty, onButtonPress);

        r.x += btnSize.x;

        btnSaddle = btnGroup.createButton("btnSaddle", r, "STB_btnSaddle", string.Empty, onButtonPress);

        r.x += btnSize.x;

        btnHair = btnGroup.createButton("btnHair", r, "STB_btnHair", string.Empty, onButtonPress);
		
		hairButtons = new ButtonSuperclass[]{btnBody,btnAccessories,btnSaddle,btnHair};

    }	

    
   
    
    public override void showScreen()
    {
        base.showScreen();
        
        reset();
        
        setBackButon();
        
        
        doDisplayScore = true;
        doDisplayBack = true;
        // Submit starts hidden; a "showSubmit" event in receiveEvent turns it on later.
        doDisplaySubmit = false;
        doDisplayHint = false;
        doDisplayTimer = false;                
        showHud();

        btnGroup.move(action_ONSCREEN, tweenSpeed);
    }

    // methods
    // handlers
    public override void update(int elapsedTime)
    { 
        base.update(elapsedTime);
        
        if (!isVisible) return;
        
        // Input.mousePosition has its origin at the bottom-left, so y is flipped to the top-left
        // origin the button rects use.
        Vector2 mpos = new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y);
        string rollOverButton = string.Empty;
        
        foreach (ButtonSuperclass btn in hairButtons)
        {
            // If several rects contain the point, the last button in the array wins.
            if (btn.containingBox.Contains(mpos)) rollOverButton = btn.name;
        }
        // Moving onto empty space plays nothing but clears lastButtonName, so returning to the
        // same button plays the sound again.
        if (rollOverButton!=lastButtonName && rollOverButton.Length>0) playRolloverSound();
        lastButtonName = rollOverButton;
    }
    
    public override void receiveEvent(DeepThought.TreeItem eventTreeItem)
    { 
        base.receiveEvent(eventTreeItem);
        
        // handle any serverEvent passed direct to this screen
        string thisEvent = eventTreeItem.getItem("event").Value.String;

        

        
		
        switch (thisEvent)
        {    
        	case "showSubmit":
                doDisplaySubmit = true;
                break;	
		}
    }

    
    public override void onButtonPress(ButtonSuperclass btnPressed)
    {
        
        switch (btnPressed.name)
        {
            case "btnBack":
                mode = "back";
                // Leaving by back clears isFreeStyleSafeToClick before the hide starts.
                gameControllerFacade.isFreeStyleSafeToClick = false;
                hideScreen();
                break;
           case "btnSubmit":
                playSuccessSound();
                mode = "save";
                doShowScoreEffect = false;
                hideScreen();
                break;
            case "btnBody":
                mode = "Body";
                hideScreen();
                break;
            case "btnAccessories":
                mode = "Accessories";
                hideScreen();
                break;
            case "btnSaddle":
                mode = "Saddle";
                hideScreen();
                break;
            case "btnHair":
                mode = "Hair";
                hideScreen();
                break;
        }
    }
    
    
    
    public override void  hideScreen()
    {
        // hideComplete waits for the HUD to hide, while the button group tweens off at the same
        // time.
        hideHud(new DisplayObject.ReturnFunction(hideComplete));
        
        btnGroup.move(action_OFFSCREEN, tweenSpeed);
    }
    
    private void hideComplete()
    {
        base.hideScreen();
        if (mode == "back") {
          
            gameControllerFacade.isFreeStyle = false;
            Debug.Log("mode back");
            dispatchEvent("Stable.click_Stable");
        }
        else if (mode == "save")
        {
            gameControllerFacade.isFreeStyle = false;
            Debug.Log("mode save");
            dispatchEvent("Stable.click_Stable");
        }
        else dispatchEvent("Stable.startFreestyle" + mode);
        // Cleared so a later hide does not reuse this choice.
        mode = string.Empty;
    }   
}
