using UnityEngine;
using DeepThought;

/// <summary>
/// One piece of clothing (or a hair style) for one body part: the name of the child object that
/// shows it, its material and its colour.
/// </summary>
public class ApparelItem {

    public string MeshName = string.Empty;
    public string materialLocation = string.Empty;
    public Color Color = new Color(1, 1, 1);

    public ApparelItem() {
    }

    /// <summary>
    /// From a config node with the children mesh, material and color ("r,g,b").
    /// </summary>
    public ApparelItem(TreeItem node) {
        MeshName = node.getItem("mesh").Value.String;
        materialLocation = node.getItem("material").Value.String;
        Color = ColorPaletteFacade.parseColor(node.getItem("color").Value.String);
    }

    public ApparelItem getCopy() {
        return (ApparelItem)MemberwiseClone();
    }

    public void setClothingColor(Color color) {
        Color = color;
    }
}
