// Stand-in for the game engine (UnityEngine): GameObject, Component, Behaviour, MonoBehaviour and the Transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class GameObject : Object {
    internal List<Component> components = new List<Component>();
    internal bool activeSelf_ = true;
    internal bool template;
    internal bool keep;
    private Transform _transform;

    public string tag = "Untagged";

    public GameObject() : this("New Game Object") {
    }

    public GameObject(string name) {
        this.name = name;
        template = Runtime.buildingTemplate > 0;
        _transform = new Transform();
        _transform.gameObject = this;
        components.Add(_transform);
        if (!template) Runtime.roots.Add(this);
    }

    public Transform transform {
        get { return _transform; }
    }

    public bool activeSelf {
        get { return activeSelf_; }
    }

    public bool activeInHierarchy {
        get { return activeSelf_ && (_transform.parentT == null || _transform.parentT.gameObject.activeInHierarchy); }
    }

    public bool active {
        get { return activeInHierarchy; }
        set { SetActive(value); }
    }

    public void SetActive(bool value) {
        activeSelf_ = value;
        if (value) Runtime.AwakeTree(this);
    }

    public void SetActiveRecursively(bool state) {
        SetAll(this, state);
        if (state) Runtime.AwakeTree(this);
    }

    static void SetAll(GameObject go, bool state) {
        go.activeSelf_ = state;
        foreach (Transform c in go._transform.children) SetAll(c.gameObject, state);
    }

    public T AddComponent<T>() where T : Component {
        return (T)AddComponent(typeof(T));
    }

    public Component AddComponent(Type type) {
        Component c = (Component)Activator.CreateInstance(type, true);
        c.gameObject = this;
        components.Add(c);
        if (c is MonoBehaviour && !template && Runtime.suspendAwake == 0 && activeInHierarchy) {
            Runtime.Awake((MonoBehaviour)c);
        }
        return c;
    }

    public T GetComponent<T>() {
        foreach (Component c in components) {
            if (c is T) return (T)(object)c;
        }
        return default(T);
    }

    public Component GetComponent(Type type) {
        foreach (Component c in components) {
            if (type.IsInstanceOfType(c)) return c;
        }
        return null;
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
        List<T> found = new List<T>();
        Collect(this, includeInactive, found);
        return found.ToArray();
    }

    static void Collect<T>(GameObject go, bool includeInactive, List<T> found) {
        if (!includeInactive && !go.activeInHierarchy) return;
        foreach (Component c in go.components) {
            if (c is T) found.Add((T)(object)c);
        }
        foreach (Transform child in go._transform.children) Collect(child.gameObject, includeInactive, found);
    }

    public Animation animation {
        get { return GetComponent<Animation>(); }
    }

    public Renderer renderer {
        get { return GetComponent<Renderer>(); }
    }

    public Camera camera {
        get { return GetComponent<Camera>(); }
    }

    public Light light {
        get { return GetComponent<Light>(); }
    }

    /// <summary>
    /// A name with '/' is compared whole against each object's name here, while Unity walks it as a
    /// path down the hierarchy.
    /// </summary>
    public static GameObject Find(string name) {
        foreach (GameObject root in new List<GameObject>(Runtime.roots)) {
            GameObject go = FindIn(root, name);
            if (go != null) return go;
        }
        return null;
    }

    static GameObject FindIn(GameObject go, string name) {
        if (!go.activeSelf) return null;
        if (go.name == name) return go;
        foreach (Transform child in go._transform.children) {
            GameObject found = FindIn(child.gameObject, name);
            if (found != null) return found;
        }
        return null;
    }
}

public class Component : Object {
    internal GameObject go;

    public GameObject gameObject {
        get { return go; }
        internal set { go = value; }
    }

    public override string name {
        get { return go.name; }
        set { go.name = value; }
    }

    public Transform transform {
        get { return go.transform; }
    }

    public string tag {
        get { return go.tag; }
    }

    public Animation animation {
        get { return go.animation; }
    }

    public Renderer renderer {
        get { return go.renderer; }
    }

    public Light light {
        get { return go.light; }
    }

    public Camera camera {
        get { return go.camera; }
    }

    public T GetComponent<T>() {
        return go.GetComponent<T>();
    }

    public Component GetComponent(Type type) {
        return go.GetComponent(type);
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
        return go.GetComponentsInChildren<T>(includeInactive);
    }

    internal virtual void OnCopied() {
    }
}

public class Behaviour : Component {
    /// <summary>
    /// A plain field: setting it runs no callback here, while Unity calls OnEnable or OnDisable on
    /// a MonoBehaviour.
    /// </summary>
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool awoken;
    internal bool started;
}

public class Transform : Component, IEnumerable {
    internal Transform parentT;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition = Vector3.zero;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    internal Transform() {
    }

    public Transform parent {
        get { return parentT; }
        set {
            if (value == parentT) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            else Runtime.roots.Remove(gameObject);
            parentT = value;
            if (value != null) value.children.Add(this);
            else if (!gameObject.template) Runtime.roots.Add(gameObject);
            // World position and rotation are restored but localScale is left as it was, so the
            // world scale can change; Unity's parent setter also keeps the world scale.
            position = pos;
            rotation = rot;
        }
    }

    internal Transform root {
        get { return parentT == null ? this : parentT.root; }
    }

    public int childCount {
        get { return children.Count; }
    }

    public Transform GetChild(int index) {
        return children[index];
    }

    public Transform Find(string name) {
        Transform t = this;
        foreach (string part in name.Split('/')) {
            Transform next = null;
            foreach (Transform c in t.children) {
                if (c.gameObject.name == part) { next = c; break; }
            }
            if (next == null) return null;
            t = next;
        }
        return t;
    }

    public IEnumerator GetEnumerator() {
        return new List<Transform>(children).GetEnumerator();
    }

    internal Vector3 lossyScale {
        get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
    }

    public Vector3 position {
        get {
            if (parentT == null) return localPosition;
            return parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition);
        }
        set {
            if (parentT == null) { localPosition = value; return; }
            Vector3 p = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
            Vector3 s = parentT.lossyScale;
            localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }
    }

    public Quaternion rotation {
        get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
        set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }

    public Vector3 eulerAngles {
        get { return rotation.eulerAngles; }
        set { rotation = Quaternion.Euler(value); }
    }

    public Vector3 localEulerAngles {
        get { return localRotation.eulerAngles; }
        set { localRotation = Quaternion.Euler(value); }
    }

    public Vector3 forward {
        get { return rotation * Vector3.forward; }
    }

    public void Rotate(Vector3 eulerAngles) {
        localRotation = localRotation * Quaternion.Euler(eulerAngles);
    }
}

}
