// Replacement for the studio framework DeepThought: a screen button drawn with GUI.Button that calls its return function when pressed.
using System;
using UnityEngine;

namespace DeepThought {
    public class ButtonSuperclass : DisplayObject {
        public bool isLocked;
        public string labelText = string.Empty;
        public string guiStyleName;
        public ComponentGroup.ButtonReturnFunction returnFunction;

        // The press of this frame: like the engine's GUI event, a mouse-down is used by the first
        // button drawn under it. It is answered after the screens are drawn (ScreenFacade.onGUI),
        // so a handler never runs in the middle of a draw.
        private static ButtonSuperclass pressed;

        public void setButtonSkin(string guiStyleName) {
            this.guiStyleName = guiStyleName;
        }

        internal void draw(Rect parentBox, float parentAlpha) {
            if (!isVisible) {
                return;
            }
            Color colour = Color.white;
            colour.a = parentAlpha * currentAlpha;
            GUI.color = colour;
            Rect box = new Rect(parentBox.x + containingBox.x, parentBox.y + containingBox.y, containingBox.width, containingBox.height);
            if (GUI.Button(box, labelText, guiStyleName) && !isLocked && returnFunction != null && pressed == null) {
                pressed = this;
            }
        }

        internal static void answerPress() {
            ButtonSuperclass button = pressed;
            pressed = null;
            if (button != null) {
                button.returnFunction(button);
            }
        }
    }
}
