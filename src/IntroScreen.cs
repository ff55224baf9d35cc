/*
 * Intro screen: shows the HUD submit button with a help arrow next to it. Pressing submit
 * dispatches "Stable.click_Stable". The arrow appears only once the HUD has finished showing,
 * through the hudShown callback, and base.hideScreen is delayed until the HUD hide completes.
 */
using UnityEngine;
using DeepThought;

public class IntroScreen : FriendsScreen
{
    private HelpArrowComponent helpArrowPlay;

    public override void init()
    {
        screenName = "IntroScreen";
		base.init();
        
        helpArrowPlay = HelpArrowComponent.create();
        addComponentGroup(helpArrowPlay);
        // A fixed pixel rect that does not depend on screen size.
        helpArrowPlay.init("helpArrowPlay", this, new Rect(595, 320, 52, 46), string.Empty, skinPath, "CAF_helpArrow");
    }

    public override void onButtonPress(ButtonSuperclass btnPressed)
    {
		string btnName = btnPressed.name;
		switch(btnName)
		{
            case "btnSubmit":
                Debug.Log("INTRO CLICK");
                dispatchEvent("Stable.click_Stable");                
                break;
        }
    }

    public override void showScreen()
    {
		base.showScreen();
        reset();
        // Starts transparent so the show() call in hudShown is what makes it appear.
        helpArrowPlay.currentAlpha = 0;
        // Turns on the HUD submit button, whose press arrives here as "btnSubmit".
        doDisplaySubmit = true;
        doDisplayScore = false;
        
        showHud(hudShown);
    }

    private void hudShown()
    {
        helpArrowPlay.show();
    }

    public override void hideScreen()
    {
        helpArrowPlay.hide();
        hideHud(hideComplete);
    }

    private void hideComplete()
    {
        base.hideScreen();
    }
}
