// Replacement for the studio framework DeepThought: the value a tree node holds, read as text, number, flag or object.
using System;
using System.Globalization;
using UnityEngine;

namespace DeepThought {
    public class TreeItemValue {
        private string text;

        public string String {
            get { return text == null ? string.Empty : text; }
            set { text = value; }
        }

        public int Int {
            get { return int.Parse(String, CultureInfo.InvariantCulture); }
            set { text = value.ToString(CultureInfo.InvariantCulture); }
        }

        public float Float {
            get { return float.Parse(String, CultureInfo.InvariantCulture); }
        }

        public bool Bool {
            get { return String.ToLowerInvariant() == "true" || String == "1"; }
            set { text = value ? "true" : "false"; }
        }

        public object Object { get; set; }

        // A prefab path.
        public GameObject GameObject {
            get { return Resources.Load(String) as GameObject; }
        }

        // The held game item, else the game item registered under this value's name.
        public GameItem GameItem {
            get {
                if (Object is GameItem) {
                    return (GameItem)Object;
                }
                GameSceneFacade gameSceneFacade = Facades<GameSceneFacade>.Instance;
                if (gameSceneFacade == null) {
                    return null;
                }
                TreeItem reference = gameSceneFacade.getGameItemReference(String);
                return reference == null ? null : reference.Value.GameItem;
            }
        }
    }
}
