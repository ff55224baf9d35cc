// Stand-in for the game engine (UnityEngine): built-in components (Camera, Light, Renderer, Animation, ...) and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Camera : Behaviour {
    public float fieldOfView = 60f;

    /// <summary>
    /// Ignores position: the ray always leaves the camera along its forward axis, while Unity aims
    /// it through that screen point.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 position) {
        return new Ray(transform.position, transform.forward);
    }
}

public class Light : Behaviour {
}

public class Collider : Component {
}

public class ParticleSystem : Component {
    public float emissionRate = 10f;
}

public class Animation : Behaviour {
    public string clip;

    /// <summary>
    /// Always returns true with no clip lookup; Unity returns false when no clip has that name.
    /// </summary>
    public bool Play(string animation) {
        clip = animation;
        return true;
    }

    public void CrossFade(string animation) {
        clip = animation;
    }

    public void Blend(string animation) {
        clip = animation;
    }
}

public class Renderer : Component {
    public bool enabled = true;
    public Material[] materials = new Material[] { new Material() };

    /// <summary>
    /// Returns the shared first material; Unity's renderer.material first makes a copy for this
    /// renderer.
    /// </summary>
    public Material material {
        get { return materials.Length > 0 ? materials[0] : null; }
        set {
            if (materials.Length == 0) materials = new Material[1];
            materials[0] = value;
        }
    }

    internal int materialCount {
        set {
            materials = new Material[value];
            for (int i = 0; i < value; i++) materials[i] = new Material();
        }
    }

    internal override void OnCopied() {
        Material[] copies = new Material[materials.Length];
        for (int i = 0; i < materials.Length; i++) copies[i] = materials[i] == null ? null : new Material(materials[i]);
        materials = copies;
    }
}

public class Material : Object {
    private Dictionary<string, Color> colors = new Dictionary<string, Color>();

    internal Material() {
    }

    public Material(Material source) {
        name = source.name;
        CopyPropertiesFromMaterial(source);
    }

    public Color color {
        get { return GetColor("_Color"); }
        set { SetColor("_Color", value); }
    }

    public void SetColor(string propertyName, Color color) {
        colors[propertyName] = color;
    }

    public Color GetColor(string propertyName) {
        Color c;
        return colors.TryGetValue(propertyName, out c) ? c : Color.white;
    }

    public void CopyPropertiesFromMaterial(Material mat) {
        colors = new Dictionary<string, Color>(mat.colors);
    }
}

public class AudioClip : Object {
}

public class GUISkin : Object {
}

public class TextAsset : Object {
    internal string content = "";

    public string text {
        get { return content; }
    }
}

public class Texture : Object {
    public int width;
    public int height;
}

public class Texture2D : Texture {
    private Color[] pixels = new Color[0];

    internal Texture2D() {
    }

    public Texture2D(int width, int height) {
        this.width = width;
        this.height = height;
        pixels = new Color[width * height];
    }

    public void SetPixel(int x, int y, Color color) {
        if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
    }

    public void Apply() {
    }
}

public class RenderTexture : Texture {
    public static RenderTexture active { get; set; }
}

public class Coroutine {
}

public class WWW {
}

}
