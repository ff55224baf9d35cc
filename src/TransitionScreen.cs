/*
 * Full-screen fade overlay driven by events. fadeAlpha 1 means clear and 0 means fully covered,
 * since the drawn colour's alpha is 1 − fadeAlpha. Showing targets 0 and hiding targets 1. update
 * steps fadeAlpha toward the target each frame, and on arrival dispatches a midway event when
 * covered or a complete event when clear, except during an early fade.
 */
using UnityEngine;
using DeepThought;

public class TransitionScreen : ScreenSuperclass
{
	Texture2D fadeTexture;
	
	float fadeTime = 2.0f;
	float fadeAlpha = 1.0f;
	/// <summary>
	/// Only ever 0 or 1, which is why update's bounds check against 0 and 1 catches the overshoot.
	/// </summary>
	float targetAlpha = 1.0f;
	bool isEarlyFade = false;
	string myText = "asdasdasd";
	
	Color fadeColour = new Color(0f, 0f, 0f);

	public override void init ()
	{
		base.init ();
		fadeTexture = new Texture2D(1, 1);
		fadeTexture.SetPixel(1, 1, Color.black);
		fadeTexture.Apply();
	}
	
	public override void showScreen()
	{
		base.showScreen();
		targetAlpha = 0f;
		isEarlyFade = false;
	}
	
	public override void hideScreen() 
	{
		base.hideScreen();
		targetAlpha = 1f;
		isEarlyFade = false;
	}
	
	public override void receiveEvent( TreeItem eventTreeItem )
	{
		switch (eventTreeItem.getItem( "event" ).Value.String)
		{		
		   case "earlyFade":
			// showScreen clears isEarlyFade, so the flag is set after it.
			showScreen();
			isEarlyFade = true;
			break;
		   case "setToBlack":
			// Covers the screen at once with no tween, and keeps it covered.
			fadeAlpha = targetAlpha = 0f;
			fadeColour = new Color(0f, 0f, 0f);
			break;
		    case "fadeToBlack":
			fadeColour = new Color(0f, 0f, 0f);
			showScreen();
			break;
		    case "fadeToWhite":
			fadeColour = new Color(1f, 1f, 1f);
			showScreen();
			break;
		   case "fadeIn":
		   	// Uncovers the screen without calling hideScreen.
		   	targetAlpha = 1f;
			break;
		}
		base.receiveEvent( eventTreeItem );
	}
	
	public override void update ( int elapsedTime )
	{
		base.update( elapsedTime );
		if(fadeAlpha == targetAlpha)
		{
			return;
		}
		float dir = fadeAlpha > targetAlpha ? -1 : 1;
		// Uses Time.deltaTime rather than elapsedTime. With fadeTime 2 and a 0.02 s frame,
		// fadeAlpha moves 0.01, so a full fade takes about two seconds.
		fadeAlpha += dir * Time.deltaTime / fadeTime;
		// Fires only after passing the bound; targetAlphaReached then snaps to the exact target so
		// the equality check above stops further steps.
		if(fadeAlpha < 0f && dir == -1 || fadeAlpha > 1f && dir == 1)
		{
			targetAlphaReached();
		}
		fadeColour.a = (1f-fadeAlpha);
		fadeTexture.SetPixel(1, 1, fadeColour);
		fadeTexture.Apply();
	}
	
	private void targetAlphaReached()
	{
		fadeAlpha = targetAlpha;
		if(isEarlyFade)
		{
			return;
		}
		if(fadeAlpha == 0f)
		{
			dispatchEvent("Global.sceneTransitionMidway");
		} else {
			dispatchEvent("Global.sceneTransitionComplete");
		}
	}
	
	public override void onGUI()
	{
		base.onGUI ();
		
		GUIStyle myStyle = new GUIStyle();
	 	myStyle.alignment = TextAnchor.UpperLeft;
		myStyle.wordWrap = true;
		
		if(fadeAlpha < 1f)
		{
			// Expanded by a pixel on each side so no edge gap shows; skipped when fully clear.
			GUI.DrawTexture(new Rect(-1, -1, Screen.width+2, Screen.height+2), fadeTexture, ScaleMode.StretchToFill, true);
		}
	}
}
