/*
 * Shows two speech bubbles and two icons that appear when the screen is shown and are sent back
 * when it is hidden, with their positions chosen by the game stage. A "setTimer" event can start a
 * countdown that update runs down, dispatching "Salon.hintEnd" once it drops below zero. A
 * negative lifeTime means no countdown is running. hideScreen sets lifeTime back to -1, so a
 * countdown never carries over to the next showing.
 */
using System;
using UnityEngine;
using DeepThought;

public class HintScreen : FriendsScreen
{
    /// <summary>
    /// Static so that the instance field initialisers below can already use these sizes when they
    /// build their rects.
    /// </summary>
    private static Vector2 btnSize = new Vector2 (82, 82);
    private static Vector2 bubbleSize = new Vector2(140,117);
    
    private DeepThought.ComponentGroup btnGroup;
    private ButtonSuperclass iconLeft, iconRight;
    private ButtonSuperclass bubbleLeft, bubbleRight;

    private float fadeTime = 0.2f;
    /// <summary>
    /// Negative means no countdown; update returns early while it stays below zero.
    /// </summary>
    private float lifeTime = -1;

    /// <summary>
    /// Computed from Screen.width and Screen.height once, when the instance is constructed. With an
    /// 800x600 screen, bubbleLeftRect starts at x=150, y=270, and rightIconRect at x=554, y=288.
    /// </summary>
    Rect bubbleLeftRect = new Rect(Screen.width / 2 - 250, Screen.height / 2 - 30, bubbleSize.x, bubbleSize.y);
    Rect bubbleRightRect = new Rect(Screen.width / 2 + 116, Screen.height / 2 - 30, bubbleSize.x, bubbleSize.y);
    Rect leftIconRect = new Rect(Screen.width / 2 - 233, Screen.height / 2 - 12, btnSize.x, btnSize.y);
    Rect rightIconRect = new Rect(Screen.width / 2 + 154, Screen.height / 2 - 12, btnSize.x, btnSize.y);

    /// <summary>
    /// Fixed pixel positions that do not depend on screen size; showScreen uses them when gameStage
    /// is not 1 and clicks are allowed.
    /// </summary>
    Rect bubbleLeftInGameRect = new Rect(480, 140, bubbleSize.x, bubbleSize.y);
    Rect bubbleRightInGameRect = new Rect(180, 140, bubbleSize.x, bubbleSize.y);
    Rect leftInGameIconRect = new Rect(217, 160, btnSize.x, btnSize.y);
    Rect rightInGameIconRect = new Rect(496, 160, btnSize.x, btnSize.y);

    public override void init()
    {
        screenName = "HintScreen";
		base.init();

        btnGroup = createGroup("btnGroup", action_ONSCREEN, "DUG_empty");
        
        // Every element starts locked and at alpha 0, with no press callback, so nothing shows or
        // reacts until showScreen calls move(1, fadeTime).
        bubbleLeft = btnGroup.createButton("bubbleLeft", bubbleLeftRect, "SLN_bubbleLeft", string.Empty, null);
        bubbleLeft.isLocked = true;
        bubbleLeft.currentAlpha = 0;
        bubbleRight = btnGroup.createButton("bubbleRight", bubbleRightRect, "SLN_bubbleRight", string.Empty, null);
        bubbleRight.isLocked = true;
        bubbleRight.currentAlpha = 0;

        iconLeft = btnGroup.createButton("iconLeft", leftIconRect, "SLN_StyleHightlight", string.Empty, null);
        iconLeft.isLocked = true;
        iconLeft.currentAlpha = 0;
        iconRight = btnGroup.createButton("iconRight", rightIconRect, "SLN_StyleHightlight", string.Empty, null);
        iconRight.isLocked = true;
        iconRight.currentAlpha = 0;        
    }

    public override void receiveEvent(TreeItem eventTreeItem)
    {
        base.receiveEvent(eventTreeItem);
        string eventName = eventTreeItem.getItem("event").Value.String;
        switch (eventName)
        {
            case "setTimer":
                // Counted in seconds, because update subtracts Time.deltaTime from it.
                lifeTime = eventTreeItem.getItem("time").Value.Float;
                break;
        }
    }
    
    public override void showScreen()
    {
		base.showScreen();
        reset();
        doDisplaySubmit = false;
        doDisplayScore = false;
        
        showHud();

        // Stage 1 uses the screen-centred layout and the wash icon skin. When clicks are allowed,
        // the fixed in-game layout is used. Otherwise only the bubbles are placed, and the icons
        // keep whatever boxes they had before.
        if(gameControllerFacade.gameStage == 1)
        {
            iconLeft.setButtonSkin("SLN_icon_wash");
            iconLeft.containingBox = leftIconRect;
            iconRight.containingBox = rightIconRect;
            bubbleLeft.containingBox = bubbleLeftRect;
            bubbleRight.containingBox = bubbleRightRect;            
        }
        else if(gameControllerFacade.isSafeToClick)
        {
            bubbleLeft.containingBox = bubbleLeftInGameRect;
            bubbleRight.containingBox = bubbleRightInGameRect;
            iconLeft.containingBox = leftInGameIconRect;
            iconRight.containingBox = rightInGameIconRect;
            
        }
        else
        {
            bubbleLeft.containingBox = bubbleLeftRect;
            bubbleRight.containingBox = bubbleRightRect;            
        }        

        //Tween and move
        iconLeft.move(1, fadeTime);
        // Paired with move(0, fadeTime) in hideScreen, so all four elements go through the same
        // transition in both directions.
        iconRight.move(1, fadeTime);
        bubbleLeft.move(1, fadeTime);
        bubbleRight.move(1, fadeTime);

        hideSwoosh();
    }

    public override void update(int elapsedTime)
    {
		base.update(elapsedTime);
        // No countdown is armed, so there is nothing to do.
        if (lifeTime < 0)
        {
            return;
        }

        // After a "setTimer" of 3 at 60 fps, this takes about 180 frames. Once the value goes
        // negative, the check above returns early on later frames, so hintEnd is dispatched only
        // once.
        lifeTime -= Time.deltaTime;
        if (lifeTime < 0)
        {
            dispatchEvent("Salon.hintEnd");
        }
    }

    public override void hideScreen ()
    {
        hideScoreEffect();

        // Disarms the timer so a pending countdown cannot fire after the screen is hidden.
        lifeTime = -1;
        bubbleLeft.move(0, fadeTime);
        bubbleRight.move(0, fadeTime);
        iconLeft.move(0, fadeTime);
        iconRight.move(0, fadeTime);

        hideHud();
    }
}
