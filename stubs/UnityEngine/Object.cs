// Stand-in for the game engine (UnityEngine): Object (name, Instantiate, Destroy, null semantics) and attributes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class ExecuteInEditMode : Attribute {
}

public class AddComponentMenu : Attribute {
    public AddComponentMenu(string menuName) {
    }
}

public class Object {
    private string _name = "";
    internal bool destroyed;

    public virtual string name {
        get { return _name; }
        set { _name = value; }
    }

    public override string ToString() {
        return name;
    }

    static bool IsNull(Object o) {
        return (object)o == null || o.destroyed;
    }

    public static bool operator ==(Object a, Object b) {
        if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) {
        return !(a == b);
    }

    public static implicit operator bool(Object o) {
        return !IsNull(o);
    }

    public override bool Equals(object other) {
        if (other == null) return IsNull(this);
        Object o = other as Object;
        return (object)o != null && this == o;
    }

    public override int GetHashCode() {
        return base.GetHashCode();
    }

    // Copies a game object with its children and components (the scripts instantiate only those).
    public static Object Instantiate(Object original) {
        if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        // Unity accepts a component and returns the matching component on a copy of its whole game
        // object. This stub casts to GameObject, so a component or any other object throws
        // InvalidCastException.
        return Clone((GameObject)original);
    }

    static GameObject Clone(GameObject original) {
        Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        List<Component[]> pairs = new List<Component[]>();
        Runtime.suspendAwake++;
        GameObject copy;
        try {
            copy = CopyTree(original, null, map, pairs);
            foreach (Component[] p in pairs) CopyFields(p[0], p[1], map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
        } finally {
            Runtime.suspendAwake--;
        }
        Runtime.AwakeTree(copy);
        return copy;
    }

    static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component[]> pairs) {
        GameObject go = new GameObject(src.name);
        map[src] = go;
        map[src.transform] = go.transform;
        go.tag = src.tag;
        go.activeSelf_ = src.activeSelf;
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = src.transform.localPosition;
        go.transform.localRotation = src.transform.localRotation;
        go.transform.localScale = src.transform.localScale;
        foreach (Component c in src.components) {
            if (c is Transform) continue;
            Component n = go.AddComponent(c.GetType());
            map[c] = n;
            pairs.Add(new Component[] { c, n });
        }
        for (int i = 0; i < src.transform.childCount; i++) {
            CopyTree(src.transform.GetChild(i).gameObject, go.transform, map, pairs);
        }
        return go;
    }

    static void CopyFields(Component from, Component to, Dictionary<object, object> map) {
        for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
            if (t == typeof(MonoBehaviour)) continue;
            // This stub copies every instance field, private and non-serialized ones included,
            // while Unity's Instantiate copies only serialized fields.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                object v = f.GetValue(from);
                object mapped;
                if (v != null && map.TryGetValue(v, out mapped)) v = mapped;
                f.SetValue(to, v);
            }
        }
        to.OnCopied();
    }

    // The live components of this type on active objects.
    public static Object[] FindObjectsOfType(Type type) {
        List<Object> found = new List<Object>();
        foreach (GameObject root in Runtime.Roots()) {
            foreach (Component c in root.GetComponentsInChildren<Component>()) {
                if (type.IsInstanceOfType(c)) found.Add(c);
            }
        }
        return found.ToArray();
    }

    /// <summary>
    /// Destruction takes effect at once here, while Unity defers it to the end of the current
    /// frame.
    /// </summary>
    public static void Destroy(Object obj) {
        if (IsNull(obj)) return;
        if (obj is GameObject) {
            GameObject go = (GameObject)obj;
            Transform t = go.transform;
            if (t.parentT != null) t.parentT.children.Remove(t);
            Runtime.roots.Remove(go);
            MarkDestroyed(go);
        } else if (obj is Component) {
            Component c = (Component)obj;
            if (c is Transform) return;
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        } else {
            obj.destroyed = true;
        }
    }

    static void MarkDestroyed(GameObject go) {
        go.destroyed = true;
        foreach (Component c in go.components) c.destroyed = true;
        foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
    }

    public static void DontDestroyOnLoad(Object target) {
        GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
        if (go == null) return;
        go.transform.root.gameObject.keep = true;
    }
}

}
