using System;
using System.Collections.Generic;
using UnityEngine;
using DeepThought;

/// <summary>
/// The HUD every screen of the game shares: the score (top right of the top strip), the food timer
/// and its icon (top centre), the back and map buttons (bottom left), the submit button (bottom
/// right), a swoosh band along the bottom and a score effect. Each part slides between its on- and
/// off-screen rect; showHud brings on the parts whose doDisplay flag is set.
/// </summary>
public class FriendsScreen : ScreenSuperclass {
    public static string SKIN_PATH = "Skins/StableSkin";
    public static string SCREEN_NAME = string.Empty;

    protected string screenName = string.Empty;
    protected string skinPath;

    protected GameControllerFacade gameControllerFacade;
    protected FriendsGameSceneFacade gameSceneFacade;
    protected HelpFacade helpFacade;
    protected SalonControllerFacade salonControllerFacade;
    protected PlayerDataFacade playerDataFacade;

    protected float centreX;
    protected float centerY;
    protected float tweenSpeed = 0.5f;

    // The score, action and timer-icon groups span the screen's width (action the whole screen),
    // so what screens put in them is placed in screen points; the off-screen rects lie wholly
    // outside the 800x600 screen.
    protected Rect score_ONSCREEN = new Rect(0, 0, Screen.width, 160);
    protected Rect score_OFFSCREEN = new Rect(0, -160, Screen.width, 160);
    protected Rect action_ONSCREEN = new Rect(0, 0, Screen.width, Screen.height);
    protected Rect action_OFFSCREEN = new Rect(0, Screen.height, Screen.width, Screen.height);
    protected Rect timer_ONSCREEN = new Rect(Screen.width / 2 - 100, 10, 200, 50);
    protected Rect timer_OFFSCREEN = new Rect(Screen.width / 2 - 100, -60, 200, 50);
    private Rect swoosh_ONSCREEN = new Rect(0, Screen.height - 150, Screen.width, 150);
    private Rect swoosh_OFFSCREEN = new Rect(0, Screen.height, Screen.width, 150);

    protected ComponentGroup scoreGrp;
    protected ComponentGroup actionGrp;
    protected ComponentGroup timerGrp;
    protected ComponentGroup timerIconGrp;
    protected ButtonSuperclass btnBack;
    protected ButtonSuperclass btnSubmit;
    private ButtonSuperclass btnHint;
    // btnSubmit has its own group: hideAction() takes back and map away and leaves submit
    // (RaceSummaryScreen shows the HUD, hides the action and still needs its submit).
    private ComponentGroup submitGrp;
    private ComponentGroup scoreText;
    private ComponentGroup timerBar;
    private ComponentGroup swooshGrp;
    private ComponentGroup scoreEffectGrp;
    // Not drawn: its alpha move times showHud/hideHud and calls their callback.
    private ComponentGroup hudTimer;

    // Names of buttons that the screens list as one row.
    protected List<string> horizontalGroup = new List<string>();

    protected bool doDisplaySubmit;
    protected bool doDisplayScore;
    protected bool doDisplayBack;
    protected bool doDisplayHint;
    protected bool doDisplayTimer;
    // The score effect shows with the score; screens turn it off before leaving by submit.
    protected bool doShowScoreEffect = true;

    public override void init() {
        base.init();
        gameControllerFacade = Facades<GameControllerFacade>.Instance;
        gameSceneFacade = Facades<FriendsGameSceneFacade>.Instance;
        helpFacade = Facades<HelpFacade>.Instance;
        salonControllerFacade = Facades<SalonControllerFacade>.Instance;
        playerDataFacade = Facades<PlayerDataFacade>.Instance;
        skinPath = SKIN_PATH;
        centreX = Screen.width / 2f;
        centerY = Screen.height / 2f;

        swooshGrp = createGroup("swooshGrp", swoosh_OFFSCREEN, "DUG_swoosh");

        scoreGrp = createGroup("scoreGrp", score_OFFSCREEN, "DUG_empty");
        scoreText = scoreGrp.createGroup("scoreText", new Rect(Screen.width - 160, 10, 150, 50), "DUG_score");

        timerIconGrp = createGroup("timerIconGrp", score_OFFSCREEN, "DUG_empty");
        timerIconGrp.createGroup("timerIcon", new Rect(timer_ONSCREEN.x - 65, 5, 60, 60), "DUG_timerIcon");
        timerGrp = createGroup("timerGrp", timer_OFFSCREEN, "DUG_timerBG");
        timerBar = timerGrp.createGroup("timerBar", new Rect(10, 15, 180, 20), "DUG_timerBar");

        scoreEffectGrp = createGroup("scoreEffectGrp", new Rect(Screen.width - 160, 10, 150, 50), "DUG_scoreEffect");
        scoreEffectGrp.currentAlpha = 0;

        actionGrp = createGroup("actionGrp", action_OFFSCREEN, "DUG_empty");
        btnBack = actionGrp.createButton("btnBack", new Rect(10, Screen.height - 230, 143, 119), "DUG_btnBack", string.Empty, onButtonPress);
        btnHint = actionGrp.createButton("btnHint", new Rect(10, Screen.height - 100, 90, 90), "DUG_btnMap", string.Empty, onButtonPress);
        submitGrp = createGroup("submitGrp", action_OFFSCREEN, "DUG_empty");
        btnSubmit = submitGrp.createButton("btnSubmit", new Rect(Screen.width - 250, Screen.height - 230, 143, 119), "DUG_btnSubmit", string.Empty, onButtonPress);

        hudTimer = createGroup("hudTimer", new Rect(0, 0, 0, 0));
    }

    public override void update(int elapsedTime) {
        base.update(elapsedTime);
        scoreText.text = playerDataFacade.Score.ToString();
        // The bar shrinks as the food time runs out.
        Rect bar = timerBar.containingBox;
        bar.width = 180 * Mathf.Clamp01(1f - gameControllerFacade.gameTimeProgressAsDecimal);
        timerBar.containingBox = bar;
    }

    // The HUD's buttons (btnBack, btnSubmit, btnHint) call this; screens override it.
    public virtual void onButtonPress(ButtonSuperclass btnPressed) {
    }

    // skinPath: the style the group draws (callers pass style names such as "DUG_empty").
    protected ComponentGroup createGroup(string name, Rect box, string skinPath = null) {
        return screenGroup.createGroup(name, box, skinPath);
    }

    protected ButtonSuperclass createButton(string name, Rect box, string guiStyleName, string pText, ComponentGroup.ButtonReturnFunction returnFunction) {
        return screenGroup.createButton(name, box, guiStyleName, pText, returnFunction);
    }

    protected void addComponentGroup(ComponentGroup group) {
        screenGroup.addComponentGroup(group);
    }

    // Clears the display flags (the score effect goes back on) and unlocks the HUD's buttons.
    protected void reset() {
        doDisplaySubmit = false;
        doDisplayScore = false;
        doDisplayBack = false;
        doDisplayHint = false;
        doDisplayTimer = false;
        doShowScoreEffect = true;
        btnBack.isLocked = false;
        btnSubmit.isLocked = false;
        btnHint.isLocked = false;
    }

    // Slides on the parts whose flag is set and the others off, then calls onComplete once.
    // The score group also carries the screens' headers and counters, so it comes on with the
    // HUD; doDisplayScore shows the score in it.
    protected void showHud(DisplayObject.ReturnFunction onComplete = null) {
        showScore();
        scoreText.setVisiblity(doDisplayScore);
        if (doDisplayTimer) {
            showTimer();
        } else {
            hideTimer();
        }
        if (doDisplayBack || doDisplayHint) {
            showAction();
        } else {
            hideAction();
        }
        submitGrp.move(doDisplaySubmit ? action_ONSCREEN : action_OFFSCREEN, tweenSpeed);
        scoreEffectGrp.move(doDisplayScore && doShowScoreEffect ? 1f : 0f, tweenSpeed);
        hudTimer.move(1f, tweenSpeed, onComplete);
    }

    // Slides every part off, then calls onComplete once.
    protected void hideHud(DisplayObject.ReturnFunction onComplete = null) {
        hideScore();
        hideTimer();
        hideAction();
        hideSwoosh();
        hideScoreEffect();
        submitGrp.move(action_OFFSCREEN, tweenSpeed);
        hudTimer.move(0f, tweenSpeed, onComplete);
    }

    protected void showScore() {
        scoreText.setVisiblity(true);
        scoreGrp.move(score_ONSCREEN, tweenSpeed);
    }

    protected void hideScore() {
        scoreGrp.move(score_OFFSCREEN, tweenSpeed);
    }

    // The back and map buttons, each shown as its flag says.
    protected void showAction() {
        btnBack.setVisiblity(doDisplayBack);
        btnHint.setVisiblity(doDisplayHint);
        actionGrp.move(action_ONSCREEN, tweenSpeed);
    }

    protected void hideAction() {
        actionGrp.move(action_OFFSCREEN, tweenSpeed);
    }

    protected void showTimer() {
        timerGrp.move(timer_ONSCREEN, tweenSpeed);
        timerIconGrp.move(score_ONSCREEN, tweenSpeed);
    }

    protected void hideTimer() {
        timerGrp.move(timer_OFFSCREEN, tweenSpeed);
        timerIconGrp.move(score_OFFSCREEN, tweenSpeed);
    }

    protected void showSwoosh() {
        swooshGrp.move(swoosh_ONSCREEN, tweenSpeed);
    }

    protected void hideSwoosh() {
        swooshGrp.move(swoosh_OFFSCREEN, tweenSpeed);
    }

    protected void hideScoreEffect() {
        scoreEffectGrp.move(0f, tweenSpeed);
    }

    protected void setBackButon() {
        btnBack.setButtonSkin("DUG_btnBack");
        btnBack.isLocked = false;
    }

    protected void setExitButon() {
        btnBack.setButtonSkin("DUG_btnExit");
        btnBack.isLocked = false;
    }

    protected void setFreestyleButton() {
        btnBack.setButtonSkin("DUG_btnFreestyle");
        btnBack.isLocked = false;
    }

    protected void setSubmitButon() {
        btnSubmit.setButtonSkin("DUG_btnSubmit");
        btnSubmit.isLocked = false;
    }

    protected void setPlayButton() {
        btnSubmit.setButtonSkin("DUG_btnPlay");
        btnSubmit.isLocked = false;
    }

    protected void setPurchase() {
        btnSubmit.setButtonSkin("DUG_btnPurchase");
        btnSubmit.isLocked = false;
    }

    // The item costs more than the score: the purchase button shows it and takes no press.
    protected void setPurchaseLocked() {
        btnSubmit.setButtonSkin("DUG_btnPurchaseLocked");
        btnSubmit.isLocked = true;
    }

    protected void setMapButton() {
        btnHint.setButtonSkin("DUG_btnMap");
        btnHint.isLocked = false;
    }

    protected void playRolloverSound() {
        Facades<AudioFacade>.Instance.PlaySFX("rollover");
    }

    protected void playSuccessSound() {
        Facades<AudioFacade>.Instance.PlaySFX("success");
    }

    protected void playSwooshSound() {
        Facades<AudioFacade>.Instance.PlaySFX("swoosh");
    }

    protected void playGameStartSound() {
        Facades<AudioFacade>.Instance.PlaySFX("gameStart");
    }
}
