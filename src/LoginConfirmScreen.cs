/*
 * Popup that asks the player whether to sign in before playing. Yes locks both buttons and either
 * dispatches an embedded sign-in event or calls the page's "loginPage" function. A later
 * "signInSuccess" loads the saved game and then starts, while "signInFail" just starts. No
 * dispatches "LoginConfirmScreen.back" and starts a new game at once. onLoginUrlSuccess opens the
 * login URL, or falls back to the configured logo URL when that is empty.
 */
using System;
using UnityEngine;
using DeepThought;

public class LoginConfirmScreen : FriendsScreen
{
    private Rect backgroundRect = new Rect(0, 0, Screen.width, Screen.height);
    private ComponentGroup mainPanel;
	
	private ButtonSuperclass btnFrame;
	private ButtonSuperclass btnYes;
	private ButtonSuperclass btnNo;
    private ButtonSuperclass btnText;
	
    bool useEmbededLogin;
    bool lastFrameOverScreenHud;

    public override void init()
    {
        SCREEN_NAME = "loginConfirmScreen";
		base.init();
        
        mainPanel = createGroup("mainPanel", backgroundRect, "DUG_popUpBG");
        
        btnFrame = mainPanel.createButton("btnFrame", new Rect(98, 71, 496, 341),    "DUG_LoginPanel", string.Empty, null);
        // Locked and given no callback, so the frame only serves as decoration; btnText also has
        // no callback.
        btnFrame.isLocked = true;
		
        btnYes = mainPanel.createButton("btnYes", new Rect(386, 271, 143, 119), "DUG_btnConfirm", string.Empty, onButtonPress);
        btnNo = mainPanel.createButton("btnNo", new Rect(172, 271, 143, 119), "DUG_btnExit", string.Empty, onButtonPress);
        btnText = mainPanel.createButton("btnText", new Rect(132, 125, 430, 130), "DUG_popUpText", string.Empty, null);

        TreeItem localisation = FacadeManager.Instance.getItem("localisation.signIn.notSignedIn");
        // If the localisation item is missing, built-in English text is used instead.
        btnText.labelText = localisation == null ? "Please log in to save\nyour game progress" : localisation.Value.String;        
        
        TreeItem config = FacadeManager.Instance.getItem("config.useEmbeddedLogin");
        // A missing config entry counts as false, which selects the external login page.
        useEmbededLogin = config == null ? false : config.Value.Bool;
    }
    
    public override void update(int elapsedTime)
    {
        base.update(elapsedTime);
        
        if(!isVisible)
        {
            return;
        }
        
		//U do bloody update on Screens, if you wish to check for a rollover
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        // The flag makes the sound play once when the pointer enters either button. It only clears
        // after leaving both, so moving straight from Yes to No plays nothing.
        bool overButton = btnYes.containingBox.Contains(mousePos) || btnNo.containingBox.Contains(mousePos);
        if(!lastFrameOverScreenHud && overButton)
        {
            lastFrameOverScreenHud = true;
            playRolloverSound();
        }
        else if(lastFrameOverScreenHud && !overButton)
        {
            lastFrameOverScreenHud = false;
        }
    }
    
    public override void receiveEvent(TreeItem eventTreeItem)
    {
        base.receiveEvent(eventTreeItem);
        string eventName = eventTreeItem.getItem("event").Value.String;
        switch (eventName)
        {            
            case "signInSuccess":
                LoginSuccess();
				break;
            case "signInFail":
                ContinueGame();
                break;
        }
    }

    public override void onButtonPress(ButtonSuperclass btnPressed)
    {
        // Set before the switch, so any press, even an unrecognised name, counts as having asked.
        gameSceneFacade.hasAskedToSignIn = true;
        string btnName = btnPressed.name;
        switch (btnName)
        {
            case "btnYes":
                Debug.Log ("Yes I want to log in");
                Debug.Log("Analytics - LoggedIn/Yes");
                AnalyticsWrapper.Custom("LoggedIn", "Yes");
                // Both buttons lock as soon as either is pressed, and nothing in this class
                // unlocks them.
                btnYes.isLocked = true;
                btnNo.isLocked = true;
                if (useEmbededLogin)
                {
                    dispatchEvent("LoginConfirmScreen.signIn");
                }
                else
                {
                    // Calls a JavaScript function on the hosting web page.
                    Application.ExternalCall("loginPage"); 
                }
				break;
			case "btnNo":
                Debug.Log ("No I dont want to log in");
                Debug.Log("Analytics - LoggedIn/No");
                AnalyticsWrapper.Custom("LoggedIn", "No");
				btnYes.isLocked = true;
				btnNo.isLocked = true;
                dispatchEvent("LoginConfirmScreen.back");
                ContinueGame();
				break;
        }
    }

    private void LoginSuccess()
    {
        // The saved game is loaded before startNewGame runs.
        gameSceneFacade.loadGame();
        ContinueGame();
    }
    
    private void ContinueGame()
    {
        // Every path out of the popup (success, failure or No) ends here.
        gameControllerFacade.startNewGame();
        playGameStartSound();
    }

    private void onLoginUrlSuccess()
    {       
        // An empty login URL falls back to the configured logo URL.
        if (LegoAPI.Instance.loginURL.Length > 0)
        {
            Application.OpenURL(LegoAPI.Instance.loginURL);
        }
        else
        {
            onLoginUrlFail();
        }
    }
    
    private void onLoginUrlFail()
    {
        string logoUrl = FacadeManager.Instance.getItem("config.logoUrl").Value.String;
        Debug.Log(logoUrl);
        Application.OpenURL(logoUrl);
    }    
}
