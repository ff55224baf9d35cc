// Replacement for the studio framework DeepThought: a screen group that draws its style and holds child groups, buttons and animations.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DeepThought {
    public class ComponentGroup : DisplayObject {
        public delegate void ButtonReturnFunction(ButtonSuperclass btnPressed);

        public string text = string.Empty;
        public string skinPath;
        public string guiStyleName;

        protected List<DisplayObject> children = new List<DisplayObject>();
        private int nextDisplayIndex;
        // Alpha of the group being drawn; a child's alpha is multiplied by it.
        private static float drawAlpha = 1f;

        public ComponentGroup() {
        }

        public void init(string name, Rect box, string text, string skinPath, string guiStyleName) {
            this.name = name;
            containingBox = box;
            this.text = text;
            this.skinPath = skinPath;
            this.guiStyleName = guiStyleName;
        }

        public ComponentGroup createGroup(string name, Rect box, string guiStyleName) {
            ComponentGroup group = new ComponentGroup();
            group.init(name, box, string.Empty, skinPath, guiStyleName);
            addComponentGroup(group);
            return group;
        }

        public ButtonSuperclass createButton(string name, Rect box, string guiStyleName, string pText, ButtonReturnFunction returnFunction) {
            ButtonSuperclass button = new ButtonSuperclass();
            button.name = name;
            button.containingBox = box;
            button.guiStyleName = guiStyleName;
            button.labelText = pText;
            button.returnFunction = returnFunction;
            add(button);
            return button;
        }

        // The animation's frames are added with addAnimation; fps 0 holds it.
        public AnimatedComponentGroup createAnimation(string name, Rect box, string guiStyleName, int fps) {
            AnimatedComponentGroup animation = new AnimatedComponentGroup();
            animation.init(name, box, string.Empty, skinPath, guiStyleName);
            animation.changeFPS(fps);
            addComponentGroup(animation);
            return animation;
        }

        public void addComponentGroup(ComponentGroup group) {
            add(group);
        }

        private void add(DisplayObject child) {
            child.displayIndex = nextDisplayIndex++;
            children.Add(child);
        }

        // Advances the moves of this group and of everything in it.
        public virtual void update() {
            updateMove();
            foreach (DisplayObject child in children.ToArray()) {
                if (child is ComponentGroup) {
                    ((ComponentGroup)child).update();
                } else {
                    child.updateMove();
                }
            }
        }

        // Draws the style as a label (when it has one) with the group's alpha, then the children
        // in displayIndex order. containingBox is in the parent's space: while a child group draws,
        // its box is set to screen space (as the engine's GUI groups do), so a subclass's own GUI
        // calls at containingBox land in the right place.
        public virtual void onGUI() {
            if (!isVisible) {
                return;
            }
            float parentAlpha = drawAlpha;
            float alpha = parentAlpha * currentAlpha;
            setGUIAlpha(alpha);
            if (!string.IsNullOrEmpty(guiStyleName)) {
                GUI.Label(containingBox, text, guiStyleName);
            }
            drawAlpha = alpha;
            foreach (DisplayObject child in children.OrderBy(c => c.displayIndex).ToArray()) {
                if (child is ComponentGroup) {
                    Rect box = child.containingBox;
                    child.containingBox = new Rect(containingBox.x + box.x, containingBox.y + box.y, box.width, box.height);
                    ((ComponentGroup)child).onGUI();
                    child.containingBox = box;
                } else {
                    ((ButtonSuperclass)child).draw(containingBox, alpha);
                }
            }
            drawAlpha = parentAlpha;
            setGUIAlpha(alpha);
        }

        private static void setGUIAlpha(float alpha) {
            Color colour = Color.white;
            colour.a = alpha;
            GUI.color = colour;
        }
    }
}
