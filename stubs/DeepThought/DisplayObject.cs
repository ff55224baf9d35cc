// Replacement for the studio framework DeepThought: the base of screen groups and buttons (box, alpha, visibility, tweens).
using System;
using UnityEngine;

namespace DeepThought {
    public class DisplayObject {
        public delegate void ReturnFunction();

        public string name;
        // Relative to the parent group's box.
        public Rect containingBox;
        public float currentAlpha = 1f;
        public bool isVisible = true;
        // Drawing order among the parent's children, lowest first.
        public int displayIndex;

        private bool isMoving;
        private bool doMoveBox;
        private bool doMoveAlpha;
        private Rect startBox, endBox;
        private float startAlpha, endAlpha;
        private float moveTime, elapsed;
        private ReturnFunction onMoveComplete;

        public void setVisiblity(bool isVisible) {
            this.isVisible = isVisible;
        }

        public void move(float receiveAlpha, float time, ReturnFunction returnFunction = null) {
            startMove(false, containingBox, true, receiveAlpha, time, returnFunction);
        }

        public void move(Rect box, float time, ReturnFunction returnFunction = null) {
            startMove(true, box, false, currentAlpha, time, returnFunction);
        }

        public void move(Rect box, float time, float receiveAlpha) {
            startMove(true, box, true, receiveAlpha, time, null);
        }

        public void move(Rect box, float time, ReturnFunction returnFunction, float receiveAlpha) {
            startMove(true, box, true, receiveAlpha, time, returnFunction);
        }

        // A new move replaces a running one; the replaced move's callback is dropped.
        private void startMove(bool moveBox, Rect box, bool moveAlpha, float alpha, float time, ReturnFunction returnFunction) {
            isMoving = true;
            doMoveBox = moveBox;
            doMoveAlpha = moveAlpha;
            startBox = containingBox;
            endBox = box;
            startAlpha = currentAlpha;
            endAlpha = alpha;
            moveTime = time;
            elapsed = 0f;
            onMoveComplete = returnFunction;
        }

        // Advances the running move by one frame; the callback runs once it has arrived.
        internal void updateMove() {
            if (!isMoving) {
                return;
            }
            elapsed += Time.deltaTime;
            float t = moveTime <= 0f ? 1f : Mathf.Min(1f, elapsed / moveTime);
            if (doMoveBox) {
                containingBox = new Rect(Mathf.Lerp(startBox.x, endBox.x, t), Mathf.Lerp(startBox.y, endBox.y, t),
                    Mathf.Lerp(startBox.width, endBox.width, t), Mathf.Lerp(startBox.height, endBox.height, t));
            }
            if (doMoveAlpha) {
                currentAlpha = Mathf.Lerp(startAlpha, endAlpha, t);
            }
            if (t >= 1f) {
                isMoving = false;
                ReturnFunction done = onMoveComplete;
                onMoveComplete = null;
                if (done != null) {
                    done();
                }
            }
        }
    }
}
