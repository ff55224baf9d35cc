/*
 * Blits a background texture into the active render target before each camera render, whenever a
 * texture is set and isOn is true; ExecuteInEditMode makes it run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Static Background")]
public class StaticBackground : MonoBehaviour
{
	public Texture2D background;
	public bool isOn;
	
    void OnPreRender ()
    {
		if (background != null && isOn)
		{
        	Graphics.Blit (background, RenderTexture.active);
		}
    }
	
	void Update ()
    {

    }
}
