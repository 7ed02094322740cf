using UnityEngine;

/// <summary>
/// Small builders for scene and prefab objects: a child is parented before its components are added,
/// so nothing wakes up under an inactive root; a wired child is named after its field.
/// </summary>
public static class Make
{
    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    /// <summary>
    /// A child named after the field of owner, with a T, wired into that field.
    /// </summary>
    public static T Part<T>(Component owner, string field, Transform parent = null, bool active = true) where T : Component
    {
        T part = Add<T>(parent != null ? parent : owner.transform, field, active);
        GameHost.Wire(owner, field, part);
        return part;
    }

    /// <summary>
    /// An empty child named after the field of owner, its Transform wired into that field.
    /// </summary>
    public static Transform Anchor(Component owner, string field)
    {
        Transform t = Child(owner.transform, field).transform;
        GameHost.Wire(owner, field, t);
        return t;
    }

    public static UILabel Label(Component owner, string field, string text, Transform parent = null, bool active = true)
    {
        UILabel label = Part<UILabel>(owner, field, parent, active);
        label.text = text;
        return label;
    }

    public static UIButton Button(Component owner, string field)
    {
        return Part<UIButton>(owner, field);
    }

    public static UIToggle Toggle(Component owner, string field, int group, bool on)
    {
        UIToggle toggle = Part<UIToggle>(owner, field);
        toggle.gameObject.AddComponent<UISprite>();
        toggle.group = group;
        toggle.startsActive = on;
        return toggle;
    }

    /// <summary>
    /// A panel object named name (the class name by default) with its UIPanel wired into m_panel; without
    /// a parent, an inactive root (a prefab's).
    /// </summary>
    public static T Panel<T>(Transform parent, bool active, string name = null) where T : UIBase
    {
        GameObject go = parent != null ? Child(parent, name ?? typeof(T).Name, active) : Root(name ?? typeof(T).Name);
        UIPanel panel = go.AddComponent<UIPanel>();
        T ui = go.AddComponent<T>();
        GameHost.Wire(ui, "m_panel", panel);
        return ui;
    }

    public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = true;
        return box;
    }
}
