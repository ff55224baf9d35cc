using System;
using System.Xml;
using UnityEngine;
using DeepThought;

/// <summary>
/// A girl's look: her name, one apparel item per body part (0 hair, 1 top, 2 bottom, 3 shoes) and
/// her lip colour.
/// Saved by the service as
/// <avatar name="Nina" lips="r,g,b"><part id="0" mesh="H_Bob" material="..." color="r,g,b"/>...</avatar>
/// </summary>
public class AvatarItem {

    public string avatarName;
    public ApparelItem[] parts = new ApparelItem[4];
    public Color lipColor = new Color(1, 1, 1);

    public AvatarItem() {
    }

    /// <summary>
    /// From a config node named by the avatar, with the children lips and hair, top, bottom, shoes.
    /// </summary>
    public AvatarItem(TreeItem node) {
        avatarName = node.getId();
        lipColor = ColorPaletteFacade.parseColor(node.getItem("lips").Value.String);
        for (int i = 0; i < parts.Length; i++) {
            parts[i] = new ApparelItem(node.getItem(ApparelFacade.PART_NAMES[i]));
        }
    }

    public ApparelItem Hair {
        get { return parts[0]; }
    }

    public void setLipColor(Color color) {
        lipColor = color;
    }

    public AvatarItem getCopy() {
        AvatarItem copy = new AvatarItem();
        copy.avatarName = avatarName;
        copy.lipColor = lipColor;
        for (int i = 0; i < parts.Length; i++) {
            copy.parts[i] = parts[i] == null ? null : parts[i].getCopy();
        }
        return copy;
    }

    /// <summary>
    /// Reads an <avatar> save; whatever it leaves out keeps its current value.
    /// </summary>
    public void load(string xml) {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlElement root = doc.DocumentElement;
        if (root.HasAttribute("name")) avatarName = root.GetAttribute("name");
        if (root.HasAttribute("lips")) lipColor = ColorPaletteFacade.parseColor(root.GetAttribute("lips"));
        foreach (XmlElement partNode in root.GetElementsByTagName("part")) {
            int id = int.Parse(partNode.GetAttribute("id"));
            ApparelItem item = parts[id] == null ? new ApparelItem() : parts[id].getCopy();
            if (partNode.HasAttribute("mesh")) item.MeshName = partNode.GetAttribute("mesh");
            if (partNode.HasAttribute("material")) item.materialLocation = partNode.GetAttribute("material");
            if (partNode.HasAttribute("color")) item.Color = ColorPaletteFacade.parseColor(partNode.GetAttribute("color"));
            parts[id] = item;
        }
    }
}
