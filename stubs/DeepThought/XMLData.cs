// Replacement for the studio framework DeepThought: merges XML text into the facade tree.
using System.Xml;

namespace DeepThought {
    public class XMLData {
        private TreeItem root;

        public XMLData(TreeItem root) {
            this.root = root;
        }

        // The document element merges into the root when it carries the root's id, else it is
        // merged as a child of the root.
        public void addXMLFromString(string xml) {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            XmlElement element = document.DocumentElement;
            if (element.Name == root.getId()) {
                merge(root, element);
            } else {
                mergeChild(root, element);
            }
        }

        private void mergeChild(TreeItem parent, XmlElement element) {
            TreeItem existing = parent.findChild(element.Name);
            if (existing == null) {
                parent.addItem(TreeItem.fromXml(element));
            } else {
                merge(existing, element);
            }
        }

        private void merge(TreeItem node, XmlElement element) {
            string text = TreeItem.textOf(element);
            if (text.Length > 0) {
                node.Value.String = text;
            }
            foreach (XmlAttribute attribute in element.Attributes) {
                if (attribute.Name == "type") {
                    continue;
                }
                if (attribute.Name == "value") {
                    node.Value.String = attribute.Value;
                } else if (node.findChild(attribute.Name) == null) {
                    node.addItem(new TreeItem(attribute.Name, attribute.Value));
                } else {
                    node.findChild(attribute.Name).Value.String = attribute.Value;
                }
            }
            foreach (XmlNode child in element.ChildNodes) {
                if (child is XmlElement) {
                    mergeChild(node, (XmlElement)child);
                }
            }
        }
    }
}
