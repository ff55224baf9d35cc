using System;
using System.Collections.Generic;
using UnityEngine;
using DeepThought;

/// <summary>
/// A bar of colour buttons, "colourChange0" … one a colour of the palette given to updatePalette.
/// A press sets currentButtonIndex and passes the button to the parent screen's onButtonPress.
/// </summary>
public class ColorPaletteComponent : ComponentGroup {
    private const float BUTTON_SIZE = 40;
    private const float MARGIN = 10;

    public FriendsScreen parentScreen;
    public int currentButtonIndex;

    private List<ButtonSuperclass> colourButtons = new List<ButtonSuperclass>();

    public ColorPaletteComponent() : base() {
    }

    // Replaces the buttons with one a colour, spread along the bar.
    public void updatePalette(ColorPaletteFacade palette) {
        foreach (ButtonSuperclass button in colourButtons) {
            children.Remove(button);
        }
        colourButtons.Clear();
        float step = (containingBox.width - 2 * MARGIN) / Mathf.Max(1, palette.numItems);
        for (int i = 0; i < palette.numItems; i++) {
            Rect box = new Rect(MARGIN + i * step + (step - BUTTON_SIZE) / 2f, (containingBox.height - BUTTON_SIZE) / 2f, BUTTON_SIZE, BUTTON_SIZE);
            colourButtons.Add(createButton("colourChange" + i, box, "DUG_colourButton", string.Empty, onColourPress));
        }
    }

    private void onColourPress(ButtonSuperclass btnPressed) {
        currentButtonIndex = colourButtons.IndexOf(btnPressed);
        parentScreen.onButtonPress(btnPressed);
    }
}
