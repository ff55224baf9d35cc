// Replacement for the studio framework DeepThought: the behaviour of a level object that takes sequence events.
using System.Collections.Generic;
using UnityEngine;

namespace DeepThought {
    public class GameItem : MonoBehaviour {
        public TreeItem treeItemReference;

        public virtual void init(TreeItem treeItemReference) {
            this.treeItemReference = treeItemReference;
        }

        public virtual void receiveEvent(TreeItem eventTreeItem) {
        }

        // Every descendant of parent (inactive ones too) whose name contains namePart.
        public List<GameObject> findAllChildrenWhosNameIncludes(GameObject parent, string namePart) {
            List<GameObject> found = new List<GameObject>();
            addChildrenWhoseNameIncludes(parent.transform, namePart, found);
            return found;
        }

        private void addChildrenWhoseNameIncludes(Transform parent, string namePart, List<GameObject> found) {
            for (int i = 0; i < parent.childCount; i++) {
                Transform child = parent.GetChild(i);
                if (child.gameObject.name.Contains(namePart)) {
                    found.Add(child.gameObject);
                }
                addChildrenWhoseNameIncludes(child, namePart, found);
            }
        }
    }
}
