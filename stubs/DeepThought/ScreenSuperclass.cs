// Replacement for the studio framework DeepThought: a screen of the screen facade, holding its top-level groups.
using System;
using UnityEngine;

namespace DeepThought {
    public class ScreenSuperclass : TreeItem {
        public bool isVisible;

        // The full-screen group at 0,0 that holds the screen's top-level groups and buttons, so
        // their boxes are screen boxes.
        protected ComponentGroup screenGroup = new ComponentGroup();

        public ScreenSuperclass() {
            screenGroup.init("screenGroup", new Rect(0, 0, Screen.width, Screen.height), string.Empty, null, null);
        }

        public virtual void showScreen() {
            isVisible = true;
        }

        public virtual void hideScreen() {
            isVisible = false;
        }

        // Called by the screen facade every frame while the screen is visible.
        public virtual void update(int elapsedTime) {
            screenGroup.update();
        }

        public virtual void onGUI() {
            screenGroup.onGUI();
        }
    }
}
