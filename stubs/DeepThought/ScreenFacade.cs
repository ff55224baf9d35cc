// Replacement for the studio framework DeepThought: the screen facade, which holds the screens named in the config and shows, hides, updates and draws them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeepThought {
    public class ScreenFacade : TreeItem {
        // The screens are the child nodes that are screens, in config order.
        private List<ScreenSuperclass> screens = new List<ScreenSuperclass>();

        public string defaultSkinPath {
            get {
                TreeItem item = getItem("defaultSkinPath");
                return item == null ? null : item.Value.String;
            }
        }

        public override void init() {
            base.init();
            foreach (TreeItem item in items) {
                if (item is ScreenSuperclass) {
                    screens.Add((ScreenSuperclass)item);
                }
            }
            foreach (ScreenSuperclass screen in screens) {
                screen.init();
            }
        }

        // showScreen / hideScreen with attribute screen (the screen's id).
        public override void receiveEvent(TreeItem eventTreeItem) {
            base.receiveEvent(eventTreeItem);
            string eventName = eventTreeItem.getItem("event").Value.String;
            if (eventName != "showScreen" && eventName != "hideScreen") {
                return;
            }
            string screenId = eventTreeItem.getItem("screen").Value.String;
            ScreenSuperclass screen = getItem(screenId) as ScreenSuperclass;
            if (screen == null) {
                Debug.LogWarning("No screen " + screenId);
            } else if (eventName == "showScreen") {
                screen.showScreen();
            } else if (screen.isVisible) {
                screen.hideScreen();
            }
        }

        public void hideAll() {
            foreach (ScreenSuperclass screen in screens) {
                if (screen.isVisible) {
                    screen.hideScreen();
                }
            }
        }

        public void update(int elapsedTime) {
            foreach (ScreenSuperclass screen in screens) {
                if (screen.isVisible) {
                    screen.update(elapsedTime);
                }
            }
        }

        // Draws the visible screens, then answers the button pressed in this frame.
        public void onGUI() {
            foreach (ScreenSuperclass screen in screens) {
                if (screen.isVisible) {
                    screen.onGUI();
                }
            }
            ButtonSuperclass.answerPress();
        }
    }
}
