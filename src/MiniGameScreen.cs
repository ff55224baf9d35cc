/*
 * Runs a rubbing mini game: the player moves the mouse along the axes the current mode counts, and
 * the distance travelled fills a progress bar until it reaches mouseMovementRequired from
 * GameControllerFacade. showScreen picks the mode and slides the progress bar and tool holders in,
 * and only the bar's tween callback, onShowScreenComplete, starts play. Each update turns mouse
 * movement into progress, idle decay, bar width, animation speed and effect placement. On
 * completion, or any hideScreen after play has started, the HUD hides and onHideComplete clears
 * state and reports the finish to the controller. The particle and raycast effects are supplied by
 * events.
 */
using UnityEngine;
using System.Collections.Generic;
using DeepThought;

public class MiniGameScreen : FriendsScreen {
	private const string PROGRESS_BAR_BG_STYLE_NAME = "CAF_ProgressBG";
	private const string PROGRESS_BAR_STYLE_NAME = "CAF_Progress";
	private const string CAKE_BOWL_STYLE = "CAF_CakeBowl";
	private const string CAKE_SPOON_STYLE = "CAF_Spoon";
	private const string ICE_CREAM_MACHINE_STYLE = "CAF_IceCreamMachine";
	private const string ICE_CREAM_HANDLE = "CAF_IceCreamHandle";
	private const string ICE_CREAM = "CAF_IceCream";
	private const string BLENDER_STYLE = "CAF_Blender";
	private const string MIXER_STYLE_NAME = "Mixer";
	private const string BLANK_STYLE_NAME = "DUG_empty";
    private const string SWOOSH_STYLE_NAME = "DUG_swoosh";
    
    private static Vector2 mixerSize = new Vector2(129, 111);

    private static Vector2 progressBarSize =   new Vector2(588, 30);
    private static Vector2 progressBarBGSize = new Vector2(610, 50);

	/// <summary>
	/// Centres the mask inside the bar background, 2 pixels above centre: x = 610/2 - 588/2 = 11, y
	/// = 50/2 - 30/2 - 2 = 8. Width starts at 0 and is widened as progress grows.
	/// </summary>
	private Rect progressBarRect = new Rect((progressBarBGSize.x/2)-(progressBarSize.x/2), (progressBarBGSize.y/2)-(progressBarSize.y/2)-2, 0, progressBarSize.y);

	private Rect upDownRect    = new Rect(80, (Screen.height/2)-200, 94, 351);
	private Rect leftRightRect = new Rect((Screen.width/2) - 165, 30, 331, 97);
	private Rect rotateRect    = new Rect(50, (Screen.height/2)-80, 185, 160);
	private Rect mouseRect     = new Rect(0, 0, 66, 86);

	private static Rect animHolderOnScreen  = new Rect(0, 0, Screen.width, Screen.height);
	/// <summary>
	/// One screen height lower, so moving here slides the holders below the bottom edge.
	/// </summary>
	private static Rect animHolderOffScreen = new Rect(0, Screen.height, Screen.width, Screen.height);
	private static Rect forkRect  = new Rect((Screen.width/2) - 130,   (Screen.height/2) - 230, 260, 406);
	private static Rect sprayRect = new Rect((Screen.width/2) - 140,   (Screen.height/2) - 160, 280, 315);
	private static Rect brushRect = new Rect((Screen.width/2) - 132.5f, (Screen.height/2) - 160, 265, 326);

	/// <summary>
	/// Horizontally centred with its middle at 95% of the screen height; the off-screen rect only
	/// moves its top to the bottom edge.
	/// </summary>
	private static Rect progressBGOnScreen  = new Rect(Screen.width/2 - progressBarBGSize.x/2, Screen.height*0.95f-progressBarBGSize.y/2, progressBarBGSize.x, progressBarBGSize.y);
	private static Rect progressBGOffScreen = new Rect(Screen.width/2 - progressBarBGSize.x/2, Screen.height, 										progressBarBGSize.x, progressBarBGSize.y);

	private DeepThought.ComponentGroup forkHolder;
	private DeepThought.ComponentGroup sprayHolder;
	private DeepThought.ComponentGroup brushHolder;

	private DeepThought.ComponentGroup progressBar, progressBarMask, progressBarBG;
	private DeepThought.ComponentGroup helpArrowRotate;
	
	DeepThought.AnimatedComponentGroup forkAnimGroup;
	DeepThought.AnimatedComponentGroup sprayAnimGroup;
	DeepThought.AnimatedComponentGroup brushAnimGroup;
	
	
	private bool isPlaying;

	/// <summary>
	/// Seconds without counted mouse movement before progress starts to decay in update.
	/// </summary>
	const float actionIdleTime = 2;

	bool doUseVertical   = false;
	bool doUseHorizontal = false;
	bool hasStartedGame  = false;

	
	/// <summary>
	/// Accumulated mouse distance in pixels, doubled; compared against mouseMovementRequired.
	/// </summary>
	private float progress;
	private float timeSinceAction;

	private Vector2 oldMousePos;
	private Vector2 textureOffeset;

	/// <summary>
	/// Rolling window of the most recent per-frame speed values, at most 10, used to smooth the
	/// animation speed.
	/// </summary>
	private List<float>					frameMovements;
	HelpArrowComponent                 	helpArrowLeftRight, helpArrowUpDown;
	MotionComponent                     helpArrowRotateMouse;

	MotionComponent gameIconWash, gameIconCut, gameIconBrush, gameIconBlowdry;
	List<MotionComponent> gameIcons;

	string gameMode = string.Empty;

    private GameItem_Effect particleEffect;
    private GameItem_Effect gameEffect;
    
    
	public override void init() 
	{
		frameMovements = new List<float>();

		screenName = "MiniGameScreen";

		base.init();

		// The fork holder starts off-screen while the spray and brush holders start on-screen;
		// showScreen moves all three on-screen.
		forkHolder = createGroup("forkHolder", animHolderOffScreen, BLANK_STYLE_NAME);
		forkAnimGroup = forkHolder.createAnimation("forkAnimGroup", forkRect, BLANK_STYLE_NAME, 22);
		forkAnimGroup.addAnimation(EAnimationState.animate, new Rect(0, 0, 1560, 1624), "STB_Fork", 22);

		sprayHolder = createGroup("sprayHolder", animHolderOnScreen, BLANK_STYLE_NAME);
		sprayAnimGroup = sprayHolder.createAnimation("sprayAnimGroup", sprayRect, BLANK_STYLE_NAME, 15);
		sprayAnimGroup.addAnimation(EAnimationState.animate, new Rect(0, 0, 1400, 945), "STB_Spray", 15);

		brushHolder = createGroup("brushHolder", animHolderOnScreen, BLANK_STYLE_NAME);
		brushAnimGroup = sprayHolder.createAnimation("brushAnimGroup", brushRect, BLANK_STYLE_NAME, 15);
		brushAnimGroup.addAnimation(EAnimationState.animate, new Rect(0, 0, 1325, 978), "STB_Brush", 15);

		
		Vector2 arrowOnscreen = new Vector2(centreX + (rotateRect.width/2), centerY);
		Vector2 arrowOffscreen = new Vector2(centreX + 80, centerY + 120);
		Rect arrowRect = new Rect(0, 0, 315, 315);

		
		progressBarBG 	= createGroup("progressBarBG", progressBGOffScreen,   PROGRESS_BAR_BG_STYLE_NAME);
		progressBarMask = progressBarBG.createGroup("progressBarMask", progressBarRect, BLANK_STYLE_NAME);
		// Only the mask's width changes later, so this bar keeps its full 588-pixel width.
		progressBar 	= progressBarMask.createGroup("progressBar", new Rect(0, 0, progressBarSize.x, progressBarSize.y), PROGRESS_BAR_STYLE_NAME);
		
		
		helpArrowUpDown = HelpArrowComponent.create();
		addComponentGroup(helpArrowUpDown);
		helpArrowUpDown.init("helpArrowUpDown", this, upDownRect, string.Empty, skinPath, "CAF_helpUpDown");
		
		
		helpArrowLeftRight = HelpArrowComponent.create();
		addComponentGroup(helpArrowLeftRight);
		helpArrowLeftRight.init("helpArrowLeftRight", this, leftRightRect, string.Empty, skinPath, "CAF_helpLeftRight");
		helpArrowLeftRight.isUpDown = false;
		helpArrowLeftRight.isLeftRight = true;
		
		helpArrowRotate = createGroup("helpArrowRotate", rotateRect, "CAF_helpRotate");
		// Starts invisible; onShowScreenComplete brings it in only when the spray hint is needed.
		helpArrowRotate.currentAlpha = 0;
		
		helpArrowRotateMouse = MotionComponent.create();
		addComponentGroup(helpArrowRotateMouse);
		// Placed at the centre of rotateRect: x = 50 + 185/2 = 142.5, y = Screen.height/2 - 80 +
		// 160/2 = Screen.height/2.
		helpArrowRotateMouse.init("helpArrowRotateMouse", this, new Vector2(rotateRect.x + (rotateRect.width/2), rotateRect.y + (rotateRect.height/2)), mouseRect, string.Empty, skinPath, "CAF_helpMouse");
		
		hasStartedGame = false;
	}

	public override void receiveEvent(DeepThought.TreeItem eventTreeItem)
	{
		string eventName = eventTreeItem.getItem("event").Value.String;
		switch(eventName) {
			case "setParticleEffect" :
				// Looks up the named game item and casts it; the reference is kept until
				// onHideComplete clears it.
				particleEffect = (GameItem_Effect)gameSceneFacade.getGameItemReference(eventTreeItem.getItem("effect").Value.String).Value.GameItem;
				break;
			case "setGameEffect" :
				gameEffect = (GameItem_Effect)gameSceneFacade.getGameItemReference(eventTreeItem.getItem("effect").Value.String).Value.GameItem;
				break;
		}
		
		base.receiveEvent (eventTreeItem);
	}
	public override void showScreen()
	{
		// Clears the speed history so movement from a previous round does not set the new
		// animation speed.
		frameMovements.Clear ();

		base.showScreen();
		hasStartedGame = false;

		progressBarBG.move(progressBGOnScreen, tweenSpeed, onShowScreenComplete);
		forkHolder.move(animHolderOnScreen, tweenSpeed);
		sprayHolder.move(animHolderOnScreen, tweenSpeed);
		brushHolder.move(animHolderOnScreen, tweenSpeed);

		progress = 0;
		timeSinceAction = 0.0f;

		// Play stays off until the progress bar tween finishes and onShowScreenComplete runs.
		isPlaying = false;
		// The mask width is reset to zero so the bar starts empty.
		Rect maskRect = progressBarMask.containingBox;
		maskRect.width = 0;
		progressBarMask.containingBox = maskRect;
		
		showSwoosh();

		doDisplayTimer = false;

		doUseVertical        = false;
		doUseHorizontal      = false;
		forkAnimGroup.setVisiblity(false);
		brushAnimGroup.setVisiblity(false);
		sprayAnimGroup.setVisiblity(false);
		
		
		gameControllerFacade.isSafeToClick = false;
		

		gameMode = gameControllerFacade.miniGameMode;

        AnalyticsWrapper.Custom("Game Screen", "Mini Game " + gameMode + " plays");

		// spray counts both axes, brush only vertical movement and fork only horizontal; any other
		// mode counts no axis, so progress cannot rise. Each visible animation starts at 0 FPS and
		// speeds up with movement.
		switch (gameMode) {
			case "spray":
				doUseVertical        = true;
				doUseHorizontal      = true;                       
				sprayAnimGroup.setVisiblity(true);
				sprayAnimGroup.changeFPS(0);
				break;
			case "brush":
				doUseVertical        = true;                       
				brushAnimGroup.setVisiblity(true);
				brushAnimGroup.changeFPS(0);
				break;
			case "fork":
				doUseHorizontal      = true;							
				forkAnimGroup.setVisiblity(true);
				forkAnimGroup.changeFPS(0);
				break;
		}
	}

	public void onShowScreenComplete() {
		if(gameMode == "spray" && helpFacade.needsHelp(HelpFacade.MINIGAME_SPRAY)) {
			helpArrowRotate.move(rotateRect, tweenSpeed, 1);
			helpArrowRotateMouse.show();
		}

		if(gameMode == "brush" && helpFacade.needsHelp(HelpFacade.MINIGAME_BRUSH)) {
			helpArrowUpDown.show();
		}

		if(gameMode == "fork" && helpFacade.needsHelp(HelpFacade.MINIGAME_FORK)) {
			helpArrowLeftRight.show();
		}

        
        // Sampling the pointer here keeps movement made during the slide-in tween out of the first
        // frame's delta.
        oldMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        isPlaying = true;
        // hideScreen ignores calls until this is set.
        hasStartedGame = true;
		

	}
	
	public override void update(int elapsedTime) 
	{
		base.update(elapsedTime);
		
		if(!isVisible || !isPlaying) return;
		
		if(helpArrowRotateMouse != null) helpArrowRotateMouse.time += Time.deltaTime;
		
		float progressThisFrame = 0.0f;
		// Unlike the other screens, Y is not flipped here; only the size of the movement matters.
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 mouseMovement = mousePos - oldMousePos;
		oldMousePos = mousePos;
		
		if(doUseVertical) {
			// Absolute values make back-and-forth rubbing add up instead of cancelling. For spray,
			// a move of (3, -4) gives 3 + 4 = 7, doubled below to 14.
			progressThisFrame += Mathf.Abs(mouseMovement.y);
		}
		
		if(doUseHorizontal) {
			progressThisFrame += Mathf.Abs(mouseMovement.x);
		}

		progressThisFrame *= 2;
		
		progress += progressThisFrame;
		
		// Any counted movement resets the idle timer.
		if(progressThisFrame != 0.0f) {
			timeSinceAction = 0.0f;
		} else {
			timeSinceAction += Time.deltaTime;
		}
		
		// After more than 2 idle seconds progress falls by 500 per second, then is clamped at
		// zero.
		if(timeSinceAction > actionIdleTime) {
			progress -= Time.deltaTime * 500;
		}
		
		if(progress < 0.0f) {
			progress  = 0.0f;
		}
		
		// Fraction of the required movement; the mask width is 588 times this, so progress 1500 of
		// 3000 gives 294 pixels.
		float progressPercent = (float)progress / (float)(Facades<GameControllerFacade>.Instance.mouseMovementRequired);
		
		Rect curRect = progressBarMask.containingBox;
		curRect.width = progressBarSize.x * progressPercent;
		progressBarMask.containingBox = curRect;


		// Works out to half the frame's progress; 14 gives 7.
		float fpsModifier = 50.0f * (progressThisFrame / 100.0f);
		
		
		frameMovements.Add(fpsModifier);
		// When an 11th value arrives the oldest is dropped, keeping the last 10.
		if(frameMovements.Count == 11) {
			frameMovements.RemoveAt(0);
		}
		fpsModifier = 0.0f;
		for(int n = 0 ; n < 10 ; ++n) {
			if(n < frameMovements.Count) {
				fpsModifier += frameMovements[n];
			}
			
		}
		// The sum of up to 10 values is divided by 20, which is half the average of a full window.
		// Ten frames of 7 give 70 / 20 = 3.5, which the int cast below turns into 3 FPS.
		fpsModifier /= 20;
		
		
		// Emission rate
		float particleEmissionRate = Mathf.Min((fpsModifier/500), 0.01f);
		
		Vector2 mouseScreenPos = mousePos;
		
		// Change Speed of mini game
		if(gameMode == "fork") {
			// Animation speed is capped at 22 FPS.
			forkAnimGroup.changeFPS((int)Mathf.Min(fpsModifier, 22));
		}else if(gameMode == "spray") {
			sprayAnimGroup.changeFPS((int)Mathf.Min(fpsModifier, 22));
		}else if(gameMode == "brush") {
			brushAnimGroup.changeFPS((int)Mathf.Min(fpsModifier, 22));
		}
		
		
		// Particles If
		if(particleEffect != null) {
			// Emission rate is half the smoothed speed.
			particleEffect.setEmitionRate(fpsModifier/2);
		}
		
		// Ray particlesw
		if(gameEffect != null) {
						
			// Input.mousePosition and ScreenPointToRay both use bottom-left screen coordinates, so
			// the unflipped position is passed as is. The effect is moved to the first collider
			// hit; with no hit it stays where it was.
			Ray ray = GameItem_CameraManager.GetSelectedCamera().ScreenPointToRay(mouseScreenPos);
			RaycastHit hit = new RaycastHit();
			if( Physics.Raycast(ray, out hit) ) {
				gameEffect.show();
				gameEffect.transform.position = hit.point;
			}			
		}

        // Player Has Won
        if (progress >= Facades<GameControllerFacade>.Instance.mouseMovementRequired)
        {
            // Checked every frame while playing; miniGameCompeted sets isPlaying false, and update
            // returns early from then on, so this fires once per round.
            miniGameCompeted();
        }
	}

	private void updateCutAnimPosition(MotionComponent motionComponent) {
		Rect bound = sprayAnimGroup.containingBox;
		bound.x = motionComponent.containingBox.x;
		bound.y = motionComponent.containingBox.y;
		sprayAnimGroup.containingBox = bound;
	}
	/// <summary>
	/// Marks the current mode's hint as used, then stops play and hides.
	/// </summary>
	private void miniGameCompeted() {
		playSuccessSound();

		if(gameMode == "fork") {
			helpFacade.usedHelp(HelpFacade.MINIGAME_FORK);
		}else if(gameMode == "brush") {
			helpFacade.usedHelp(HelpFacade.MINIGAME_BRUSH);
		}else if(gameMode == "spray") {
			helpFacade.usedHelp(HelpFacade.MINIGAME_SPRAY);
		}

		isPlaying = false;
			
		hideScreen();
	}
	
	public override void hideScreen() {
        // Ignored when hidden or before play has begun, so a hide request during the slide-in has
        // no effect.
        if (!isVisible|| !hasStartedGame)  return;

        if (particleEffect != null)
        {
            particleEffect.hide();
        }
        if (gameEffect != null)
        {
            gameEffect.hide();
        }

		helpArrowUpDown.hide();
		helpArrowLeftRight.hide();
		// Moved to the same rect with 0 as the third argument, the counterpart of the 1 used in
		// onShowScreenComplete.
		helpArrowRotate.move(rotateRect, tweenSpeed, 0);
		helpArrowRotateMouse.hide();
		
		isPlaying = false;
		
		// base.hideScreen waits for onHideComplete, run when the HUD hide ends.
		hideHud(onHideComplete);
		
		progressBarBG.move(progressBGOffScreen, tweenSpeed);
		forkHolder.move(animHolderOffScreen, tweenSpeed);
		brushHolder.move(animHolderOffScreen, tweenSpeed);
		sprayHolder.move(animHolderOffScreen, tweenSpeed);
	}
	
	private void onHideComplete() {
		particleEffect = null;
		gameEffect = null;
		progress = 0;
		// Effects and progress are cleared before the controller is told the mini game ended;
		// hasStartedGame is reset so a further hideScreen returns early.
		gameControllerFacade.miniGameFinished();
		hasStartedGame = false;
		base.hideScreen();
	}
}
