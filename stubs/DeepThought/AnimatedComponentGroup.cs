// Replacement for the studio framework DeepThought: a group that plays a frame-strip animation at a frame rate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeepThought {
    public enum EAnimationState {
        animate
    }

    public class AnimatedComponentGroup : ComponentGroup {
        private class Strip {
            public Rect box;
            public string guiStyleName;
            public int frames;
        }

        private Dictionary<EAnimationState, Strip> animations = new Dictionary<EAnimationState, Strip>();
        private EAnimationState state;
        private int fps;
        private float frameTime;

        // box is the size of the whole strip; the strip's art is not shipped, so each frame is
        // drawn as its own style, named after the strip's style and the frame number from 0:
        // "STB_Fork_0" … "STB_Fork_21", at the group's box. The first animation added plays.
        public void addAnimation(EAnimationState state, Rect box, string guiStyleName, int frames) {
            Strip animation = new Strip();
            animation.box = box;
            animation.guiStyleName = guiStyleName;
            animation.frames = frames;
            if (animations.Count == 0) {
                this.state = state;
            }
            animations[state] = animation;
        }

        // Frames a second; 0 holds the current frame.
        public void changeFPS(int fps) {
            this.fps = fps;
        }

        public override void update() {
            base.update();
            frameTime += Time.deltaTime * fps;
        }

        public override void onGUI() {
            base.onGUI();
            Strip animation;
            if (!isVisible || !animations.TryGetValue(state, out animation)) {
                return;
            }
            int frame = (int)frameTime % animation.frames;
            GUI.Label(containingBox, string.Empty, animation.guiStyleName + "_" + frame);
        }
    }
}
