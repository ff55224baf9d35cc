/*
 * Draws two integers as "X/Y" with one GUI style per digit plus a slash style, centred in area,
 * which is itself offset by containingBox. The full width is measured first, then the glyphs are
 * drawn left to right.
 */
using UnityEngine;
using DeepThought;

public class XofYComponent:ComponentGroup
{
    private float [] charWidths={28,18,27,28,28,28,28,28,28,28};
    public int NumberX;
    public int NumberY;
    public Rect area;
    private float charW=28;
    private float charH=35;
    private float charSpecialW=22;

	public XofYComponent():base(){ }
    private static string NUMBER_SKIN = "DUG_text";

    public void init(string name, ScreenSuperclass parentScreen, Rect box, string skinPath, string guiStyleName)
    {
        base.init(name,box,string.Empty,skinPath,guiStyleName);
    }

    public override void onGUI()
    {
        base.onGUI();
        if (!isVisible)
            return;
        string digitsX = NumberX.ToString();
        string digitsY = NumberY.ToString();

        // Every digit adds its charWidths entry plus a space of -6, so glyphs overlap slightly.
        // The slash adds only its own width, so 3 of 18 measures 28+18+28-18+22, which is 78.
        float totalW=0;
        float space=-6;//this gives us the spacing we need
        for ( int i = 0; i < (digitsX+digitsY).ToCharArray().Length; i++)
        {
            totalW+=charWidths[int.Parse(( digitsX+digitsY).ToCharArray()[i].ToString())]+space;
        }
        totalW+=charSpecialW;
        // In a 127 wide area, that 78 wide example starts 24.5 in. The 35 high glyphs sit 2 pixels
        // below the vertical centre.
        float screenX = area.x + ( area.width/2f -( totalW/2f));//this is where we need to start from
        float screenY = area.y + (area.height/2f-charH/2f)+2;
        for ( int i = 0; i < digitsX.ToCharArray().Length; i++)
        {
            float w=charWidths[int.Parse((digitsX).ToCharArray()[i].ToString())];
            GUI.Label(new Rect(containingBox.x  + screenX, containingBox.y  + screenY, w, charH), 
                string.Empty, NUMBER_SKIN + digitsX.ToCharArray()[i]);
            screenX+=w+space;
        }
        GUI.Label(new Rect(containingBox.x  + screenX, containingBox.y  + screenY, charSpecialW, charH), 
                string.Empty, NUMBER_SKIN +"Slash" );
        screenX+=charSpecialW+space;

        for ( int i = 0; i < digitsY.ToCharArray().Length; i++)
        {
            float w=charWidths[int.Parse((digitsY).ToCharArray()[i].ToString())];
            GUI.Label(new Rect(containingBox.x  + screenX, containingBox.y  + screenY, w, charH), 
                string.Empty, NUMBER_SKIN + digitsY.ToCharArray()[i]);
            screenX+=w+space;
        }
    }

}
