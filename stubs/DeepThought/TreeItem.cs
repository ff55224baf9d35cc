// Replacement for the studio framework DeepThought: the tree node every facade and setting is made of.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

namespace DeepThought {
    public class TreeItem {
        public List<TreeItem> items = new List<TreeItem>();
        public TreeItem parent;

        private string id;
        private TreeItemValue value = new TreeItemValue();

        public TreeItem() {
        }

        public TreeItem(string id, string value) {
            this.id = id;
            this.value.String = value;
        }

        public TreeItemValue Value {
            get { return value; }
        }

        public string getId() {
            return id;
        }

        public void addItem(TreeItem item) {
            item.parent = this;
            items.Add(item);
        }

        // Walks a dotted path of child ids, e.g. "config.analytics_salon.gameid".
        public TreeItem getItem(string path) {
            TreeItem node = this;
            foreach (string step in path.Split('.')) {
                node = node.findChild(step);
                if (node == null) {
                    return null;
                }
            }
            return node;
        }

        public virtual void init() {
        }

        public virtual void receiveEvent(TreeItem eventTreeItem) {
        }

        public void dispatchEvent(string eventPath) {
            CutSceneFacade.dispatch(eventPath);
        }

        // tag -> id, type -> class, value attribute or text -> value, other attributes and
        // child elements -> child nodes.
        public static TreeItem fromXml(XmlElement element) {
            TreeItem item;
            string typeName = element.GetAttribute("type");
            if (typeName.Length == 0) {
                item = new TreeItem();
            } else {
                Type type = findType(typeName);
                if (type == null) {
                    Debug.LogError("TreeItem type not found: " + typeName);
                    item = new TreeItem();
                } else {
                    item = (TreeItem)Activator.CreateInstance(type);
                }
            }
            item.readXml(element);
            return item;
        }

        internal void readXml(XmlElement element) {
            id = element.Name;
            string text = textOf(element);
            if (text.Length > 0) {
                value.String = text;
            }
            foreach (XmlAttribute attribute in element.Attributes) {
                if (attribute.Name == "type") {
                    continue;
                }
                if (attribute.Name == "value") {
                    value.String = attribute.Value;
                } else {
                    addItem(new TreeItem(attribute.Name, attribute.Value));
                }
            }
            foreach (XmlNode child in element.ChildNodes) {
                if (child is XmlElement) {
                    addItem(fromXml((XmlElement)child));
                }
            }
        }

        internal TreeItem findChild(string childId) {
            foreach (TreeItem item in items) {
                if (item.id == childId) {
                    return item;
                }
            }
            return null;
        }

        internal static string textOf(XmlElement element) {
            string text = string.Empty;
            foreach (XmlNode child in element.ChildNodes) {
                if (child is XmlText || child is XmlCDataSection) {
                    text += child.Value;
                }
            }
            return text.Trim();
        }

        // A class of that exact name in the game's assembly (any namespace).
        private static Type findType(string name) {
            Assembly assembly = typeof(TreeItem).Assembly;
            Type found = assembly.GetType(name);
            if (found != null && typeof(TreeItem).IsAssignableFrom(found)) {
                return found;
            }
            foreach (Type type in assembly.GetTypes()) {
                if (type.Name == name && typeof(TreeItem).IsAssignableFrom(type)) {
                    return type;
                }
            }
            return null;
        }
    }
}
