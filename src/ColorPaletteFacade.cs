using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using DeepThought;

/// <summary>
/// A palette of colours read from its child nodes in the config, each valued "r,g,b" (0..1).
/// </summary>
public class ColorPaletteFacade : TreeItem {

    private List<Color> colors = new List<Color>();

    public override void init() {
        colors.Clear();
        foreach (TreeItem item in items) {
            colors.Add(parseColor(item.Value.String));
        }
    }

    public int numItems {
        get { return colors.Count; }
    }

    public Color getColor(int index) {
        return colors[index];
    }

    /// <summary>
    /// Reads "r,g,b" with floats from 0 to 1.
    /// </summary>
    internal static Color parseColor(string value) {
        string[] parts = value.Split(',');
        return new Color(float.Parse(parts[0], CultureInfo.InvariantCulture),
                         float.Parse(parts[1], CultureInfo.InvariantCulture),
                         float.Parse(parts[2], CultureInfo.InvariantCulture));
    }
}
