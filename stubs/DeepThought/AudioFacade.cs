// Replacement for the studio framework DeepThought: the sound effects named in the config (nothing is played, each is printed).
using System;
using UnityEngine;

namespace DeepThought {
    public class AudioFacade : TreeItem {
        public bool doBubbleSort;

        public override void receiveEvent(TreeItem eventTreeItem) {
            base.receiveEvent(eventTreeItem);
            if (eventTreeItem.getItem("event").Value.String == "playSFX") {
                PlaySFX(eventTreeItem.getItem("sfx").Value.String);
            }
        }

        public void PlaySFX(string sfxName) {
            if (getItem(sfxName) == null) {
                Debug.LogWarning("Sound not found: " + sfxName);
                return;
            }
            Console.WriteLine("[SFX] " + sfxName);
        }

        // The clip's node holds its resource path.
        public AudioClip getClip(string clipName) {
            TreeItem clipItem = getItem(clipName);
            if (clipItem == null) {
                Debug.LogWarning("Sound not found: " + clipName);
                return null;
            }
            return (AudioClip)Resources.Load(clipItem.Value.String, typeof(AudioClip));
        }
    }
}
