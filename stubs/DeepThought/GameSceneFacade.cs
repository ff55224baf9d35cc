// Replacement for the studio framework DeepThought: loads levels and registers their game items by name.
using System.Collections.Generic;
using UnityEngine;

namespace DeepThought {
    public class GameSceneFacade : TreeItem {
        // Stands for a game item in the tree: events sent to it go to the item.
        private class GameItemReference : TreeItem {
            public GameItemReference(string id, GameItem gameItem) : base(id, null) {
                Value.Object = gameItem;
            }

            public override void receiveEvent(TreeItem eventTreeItem) {
                Value.GameItem.receiveEvent(eventTreeItem);
            }
        }

        private Dictionary<string, TreeItem> gameItemReferences = new Dictionary<string, TreeItem>();

        public override void receiveEvent(TreeItem eventTreeItem) {
            base.receiveEvent(eventTreeItem);
            if (eventTreeItem.getItem("event").Value.String == "loadLevel") {
                loadLevel(eventTreeItem.getItem("level").Value.String);
            }
        }

        public void loadLevel(string name) {
            Application.LoadLevel(name);
        }

        public virtual void sceneLoaded() {
            gameItemReferences.Clear();
            List<TreeItem> references = new List<TreeItem>();
            foreach (GameObject root in Runtime.Roots()) {
                foreach (GameItem gameItem in root.GetComponentsInChildren<GameItem>(true)) {
                    TreeItem reference = new GameItemReference(gameItem.gameObject.name, gameItem);
                    if (!gameItemReferences.ContainsKey(reference.getId())) {
                        gameItemReferences.Add(reference.getId(), reference);
                    }
                    references.Add(reference);
                }
            }
            foreach (TreeItem reference in references) {
                reference.Value.GameItem.init(reference);
            }
            dispatchEvent(Application.loadedLevelName + ".sceneLoaded");
        }

        public TreeItem getGameItemReference(string name) {
            TreeItem reference;
            gameItemReferences.TryGetValue(name, out reference);
            return reference;
        }
    }
}
