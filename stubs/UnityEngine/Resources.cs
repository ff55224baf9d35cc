// Stand-in for the game engine (UnityEngine): Resources (prefabs and text from Resources/, placeholders for art) and the object-list builder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace UnityEngine {

public static class Resources {
    internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

    public static Object Load(string path) {
        Object o;
        if (cache.TryGetValue(path, out o)) return o;
        string file = Path.Combine(Runtime.resourcesPath, path + ".xml");
        if (!File.Exists(file)) return null;
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        // Only .xml files are found here. A root element named object becomes a GameObject, and
        // any other root becomes a TextAsset holding the whole file's text.
        if (doc.DocumentElement.Name == "object") {
            Runtime.buildingTemplate++;
            try {
                o = ObjectList.Build(doc.DocumentElement, null);
            } finally {
                Runtime.buildingTemplate--;
            }
        } else {
            TextAsset t = new TextAsset();
            t.name = Path.GetFileName(path);
            t.content = File.ReadAllText(file);
            o = t;
        }
        cache[path] = o;
        return o;
    }

    public static Object Load(string path, Type systemTypeInstance) {
        Object o = Load(path);
        if (o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
        string key = path + "|" + systemTypeInstance.FullName;
        if (cache.TryGetValue(key, out o)) return o;
        Runtime.buildingTemplate++;
        try {
            // Where no asset of the requested type exists, this stub builds a placeholder instance
            // named after the path and caches it, while Unity returns null.
            o = (Object)Activator.CreateInstance(systemTypeInstance, true);
        } finally {
            Runtime.buildingTemplate--;
        }
        o.name = path;
        cache[key] = o;
        return o;
    }
}

// Builds objects from the plain object lists of levels and prefabs.
internal static class ObjectList {
    static Dictionary<string, Type> types = new Dictionary<string, Type>();

    internal static GameObject Build(XmlElement e, Transform parent) {
        GameObject go = new GameObject(e.GetAttribute("name"));
        if (e.HasAttribute("tag")) go.tag = e.GetAttribute("tag");
        if (parent != null) go.transform.parent = parent;
        if (e.HasAttribute("position")) go.transform.localPosition = ParseVector(e.GetAttribute("position"));
        if (e.HasAttribute("rotation")) go.transform.localRotation = Quaternion.Euler(ParseVector(e.GetAttribute("rotation")));
        if (e.HasAttribute("scale")) go.transform.localScale = ParseVector(e.GetAttribute("scale"));
        if (e.HasAttribute("active")) go.activeSelf_ = bool.Parse(e.GetAttribute("active"));
        foreach (XmlNode n in e.ChildNodes) {
            XmlElement c = n as XmlElement;
            if (c == null) continue;
            if (c.Name == "component") AddComponent(go, c);
            else if (c.Name == "object") Build(c, go.transform);
        }
        return go;
    }

    static void AddComponent(GameObject go, XmlElement e) {
        string typeName = e.GetAttribute("type");
        Type type = FindType(typeName);
        if (type == null) {
            Debug.LogError("Unknown component type " + typeName + " on " + go.name);
            return;
        }
        Component comp = type == typeof(Transform) ? go.transform : go.AddComponent(type);
        foreach (XmlAttribute a in e.Attributes) {
            if (a.Name != "type") SetMember(comp, a.Name, a.Value);
        }
    }

    internal static Type FindType(string name) {
        Type found;
        if (types.TryGetValue(name, out found)) return found;
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
            Type[] all;
            try {
                all = asm.GetTypes();
            } catch (ReflectionTypeLoadException ex) {
                all = ex.Types;
            }
            foreach (Type t in all) {
                if (t != null && t.Name == name && t.Namespace == null && typeof(Component).IsAssignableFrom(t)) found = t;
            }
            if (found != null) break;
        }
        if (found == null) found = typeof(Component).Assembly.GetType("UnityEngine." + name);
        types[name] = found;
        return found;
    }

    static void SetMember(object target, string name, string text) {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type t = target.GetType(); t != null; t = t.BaseType) {
            FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
            if (f != null) {
                f.SetValue(target, Parse(text, f.FieldType));
                return;
            }
            PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
            if (p != null && p.CanWrite) {
                p.SetValue(target, Parse(text, p.PropertyType));
                return;
            }
        }
        Debug.LogError("No member " + name + " on " + target.GetType().Name);
    }

    static object Parse(string text, Type type) {
        CultureInfo inv = CultureInfo.InvariantCulture;
        if (type == typeof(string)) return text;
        if (type == typeof(int)) return int.Parse(text, inv);
        if (type == typeof(float)) return float.Parse(text, inv);
        if (type == typeof(bool)) return bool.Parse(text);
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(Vector3)) return ParseVector(text);
        return Convert.ChangeType(text, type, inv);
    }

    internal static Vector3 ParseVector(string text) {
        string[] p = text.Split(',');
        CultureInfo inv = CultureInfo.InvariantCulture;
        return new Vector3(float.Parse(p[0], inv), float.Parse(p[1], inv), p.Length > 2 ? float.Parse(p[2], inv) : 0);
    }
}

}
