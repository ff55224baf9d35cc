// Stand-in for the game engine (UnityEngine): Runtime, the frame loop and the host's hooks (not an engine API).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace UnityEngine {

public static class Runtime {
    internal static List<GameObject> roots = new List<GameObject>();
    internal static int suspendAwake;
    internal static int buildingTemplate;
    internal static float time;
    internal static string pendingLevel;
    static List<string> levels = new List<string>();
    internal static float mouseX, mouseTop;
    internal static bool buttonHeld, buttonDown, pendingDown;
    static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

    public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
    public static string over;
    public static List<GUI.Record> drawn = new List<GUI.Record>();

    public static void Reset() {
        foreach (GameObject root in Roots()) Object.Destroy(root);
        roots.Clear();
        foreach (Object o in Resources.cache.Values) Object.Destroy(o);
        Resources.cache.Clear();
        suspendAwake = 0;
        buildingTemplate = 0;
        time = 0;
        mouseX = mouseTop = 0;
        buttonHeld = buttonDown = pendingDown = false;
        over = null;
        Random.rng = new System.Random(Random.Seed);
        drawn = new List<GUI.Record>();
        GUI.records = new List<GUI.Record>();
        GUI.color = Color.white;
        GUI.skin = null;
        RenderTexture.active = null;
        Application.loadedLevelName = null;
        pendingLevel = null;
    }

    public static List<GameObject> Roots() {
        List<GameObject> live = new List<GameObject>();
        foreach (GameObject go in roots) {
            if (go) live.Add(go);
        }
        return live;
    }

    public static void SetMouse(float x, float yFromTop) {
        mouseX = x;
        mouseTop = yFromTop;
    }

    public static void SetButton(bool down) {
        if (down && !buttonHeld) pendingDown = true;
        buttonHeld = down;
    }

    public static void Frames(int n) {
        for (int i = 0; i < n; i++) Frame();
    }

    public static void Frame() {
        time += Time.deltaTime;
        buttonDown = pendingDown;
        pendingDown = false;
        if (pendingLevel != null) LoadLevel();
        List<MonoBehaviour> all = Behaviours(false);
        foreach (MonoBehaviour b in all) {
            if (!Runnable(b) || b.started) continue;
            if (!b.awoken) Awake(b);
            b.started = true;
            Send(b, "Start");
        }
        foreach (MonoBehaviour b in all) {
            if (Runnable(b) && b.started) Send(b, "Update");
        }
        foreach (MonoBehaviour b in all) {
            if (Runnable(b) && b.started && b.gameObject.GetComponent<Camera>() != null) Send(b, "OnPreRender");
        }
        GUI.records = new List<GUI.Record>();
        // OnGUI runs once per frame here, whereas Unity can call it several times a frame, once
        // for each GUI event such as layout and repaint.
        foreach (MonoBehaviour b in all) {
            if (Runnable(b) && b.started) Send(b, "OnGUI");
        }
        drawn = GUI.records;
        buttonDown = false;
    }

    public static void Quit() {
        foreach (MonoBehaviour b in Behaviours(true)) {
            if (b) Send(b, "OnApplicationQuit");
        }
    }

    static bool Runnable(MonoBehaviour b) {
        return b && b.enabled && b.gameObject.activeInHierarchy;
    }

    static List<MonoBehaviour> Behaviours(bool includeInactive) {
        List<MonoBehaviour> list = new List<MonoBehaviour>();
        foreach (GameObject root in Roots()) list.AddRange(root.GetComponentsInChildren<MonoBehaviour>(includeInactive));
        return list;
    }

    internal static GameObject FindLive(string name) {
        foreach (GameObject root in Roots()) {
            foreach (Transform t in root.GetComponentsInChildren<Transform>()) {
                if (t.gameObject.name == name) return t.gameObject;
            }
        }
        return null;
    }

    // Replaces every root not kept with the pending level; the behaviours hear of it after a first level.
    static void LoadLevel() {
        string name = pendingLevel;
        pendingLevel = null;
        foreach (GameObject root in Roots()) {
            if (!root.keep) Object.Destroy(root);
        }
        bool first = Application.loadedLevelName == null;
        Application.loadedLevelName = name;
        BuildLevel(name);
        if (!levels.Contains(name)) levels.Add(name);
        if (first) return;
        foreach (MonoBehaviour b in Behaviours(false)) {
            // The level index passed is the level's position in the order levels were first loaded
            // here, not the build index that Unity passes.
            if (Runnable(b)) Send(b, "OnLevelWasLoaded", levels.IndexOf(name));
        }
    }

    static void BuildLevel(string name) {
        string file = Path.Combine(resourcesPath, "Scenes", name + ".xml");
        if (!File.Exists(file)) {
            Debug.LogError("Level '" + name + "' couldn't be loaded: " + file + " not found");
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        List<GameObject> built = new List<GameObject>();
        suspendAwake++;
        try {
            foreach (XmlNode n in doc.DocumentElement.ChildNodes) {
                XmlElement e = n as XmlElement;
                if (e != null && e.Name == "object") built.Add(ObjectList.Build(e, null));
            }
        } finally {
            suspendAwake--;
        }
        foreach (GameObject go in built) AwakeTree(go);
    }

    internal static void AwakeTree(GameObject go) {
        if (suspendAwake > 0 || !go || go.template || !go.activeInHierarchy) return;
        foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>()) {
            if (b && !b.awoken && b.gameObject.activeInHierarchy) Awake(b);
        }
    }

    internal static void Awake(MonoBehaviour b) {
        b.awoken = true;
        Send(b, "Awake");
    }

    static void Send(MonoBehaviour b, string message, params object[] args) {
        Type type = b.GetType();
        Tuple<Type, string> key = Tuple.Create(type, message);
        MethodInfo m;
        if (!methods.TryGetValue(key, out m)) {
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.GetTypeArray(args), null);
            }
            methods[key] = m;
        }
        if (m == null) return;
        try {
            m.Invoke(b, args);
        } catch (TargetInvocationException ex) {
            Debug.LogError(ex.InnerException);
        }
    }
}

}
