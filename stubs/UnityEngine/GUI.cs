// Stand-in for the game engine (UnityEngine): immediate-mode GUI calls recorded per frame, GUIStyle, Graphics.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

public class GUIStyle {
    public string name = "";
    public TextAnchor alignment;
    public bool wordWrap;

    public GUIStyle() {
    }

    public static implicit operator GUIStyle(string str) {
        GUIStyle s = new GUIStyle();
        s.name = str;
        return s;
    }
}

public static class GUI {
    public class Record {
        public string kind;
        public Rect rect;
        public string style;
        public string text;
        public float alpha;
    }

    internal static List<Record> records = new List<Record>();

    public static GUISkin skin { get; set; }
    public static Color color = Color.white;

    static void Add(string kind, Rect rect, string style, string text) {
        Record r = new Record();
        r.kind = kind;
        r.rect = rect;
        r.style = style;
        r.text = text;
        r.alpha = color.a;
        records.Add(r);
    }

    public static void Label(Rect position, string text) {
        Label(position, text, "label");
    }

    public static void Label(Rect position, string text, GUIStyle style) {
        Add("label", position, style == null ? "" : style.name, text);
    }

    public static bool Button(Rect position, string text) {
        return Button(position, text, "button");
    }

    public static bool Button(Rect position, string text, GUIStyle style) {
        Add("button", position, style == null ? "" : style.name, text);
        // True when the press starts inside the rect on this frame; Unity's GUI.Button reports the
        // click when the button is released.
        return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Runtime.mouseX, Runtime.mouseTop));
    }

    public static void DrawTexture(Rect position, Texture image) {
        DrawTexture(position, image, ScaleMode.StretchToFill, true);
    }

    public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) {
        DrawTexture(position, image, scaleMode, true);
    }

    public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) {
        Add("texture", position, "", image == null ? "" : image.name);
    }
}

public static class Graphics {
    /// <summary>
    /// Empty here; Unity copies source into dest.
    /// </summary>
    public static void Blit(Texture source, RenderTexture dest) {
    }
}

}
