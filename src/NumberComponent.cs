using System;
using UnityEngine;
using DeepThought;

/// <summary>
/// Draws NumberValue as one image per digit from the skin, centred in area (which is offset by
/// containingBox), as XofYComponent does. Only 0 and above: a minus sign has no image.
/// </summary>
public class NumberComponent : ComponentGroup {
    private static string NUMBER_SKIN = "DUG_text";
    // Width per digit, indexed by the digit's value.
    private float[] charWidths = {28, 18, 27, 28, 28, 28, 28, 28, 28, 28};
    private float charH = 35;
    // Glyphs overlap by 6 pixels.
    private float space = -6;

    public Rect area;
    public int NumberValue;

    public NumberComponent() : base() {
    }

    public void init(string name, ScreenSuperclass parentScreen, Rect box, string skinPath, string guiStyleName) {
        base.init(name, box, string.Empty, skinPath, guiStyleName);
    }

    public override void onGUI() {
        base.onGUI();
        if (!isVisible) {
            return;
        }
        string digits = NumberValue.ToString();
        float totalW = 0;
        foreach (char digit in digits) {
            totalW += charWidths[digit - '0'] + space;
        }
        float screenX = area.x + (area.width / 2f - totalW / 2f);
        float screenY = area.y + (area.height / 2f - charH / 2f) + 2;
        foreach (char digit in digits) {
            float w = charWidths[digit - '0'];
            GUI.Label(new Rect(containingBox.x + screenX, containingBox.y + screenY, w, charH), string.Empty, NUMBER_SKIN + digit);
            screenX += w + space;
        }
    }
}
