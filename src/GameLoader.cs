/*
 * Draws a 497 by 158 logo label centred on screen with the assigned skin.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour {
	public GUISkin mySkin;

	public void OnGUI() {		
		Vector2 bgSize = new Vector2(497f, 158f);

		Rect bg = new Rect(Screen.width / 2 - (bgSize.x/2), Screen.height / 2 - (bgSize.y/2), bgSize.x, bgSize.y);

		GUI.skin = mySkin;
		GUI.Label(bg, string.Empty, "DUG_logo");
	}
}
