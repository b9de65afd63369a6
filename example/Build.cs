// Helpers for the scene builders: objects, UI pieces and blank placeholder art, wired the way a
// scene file would wire them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = position;
        if (!active) g.SetActive(false);
        return g;
    }

    public static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component =>
        Obj(name, parent, position).AddComponent<T>();

    public static Text Text(string name, Transform parent, string text = "", Vector3 position = default)
    {
        Text t = Add<Text>(name, parent, position);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, bool enabled = true, Vector3 position = default)
    {
        Image i = Add<Image>(name, parent, position);
        i.enabled = enabled;
        return i;
    }

    /// <summary>A button (with an image, and a label when one is given) calling onClick.</summary>
    public static Button Button(string name, Transform parent, UnityAction onClick, string label = null, Vector3 position = default)
    {
        GameObject g = Obj(name, parent, position);
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        if (label != null) Text(name + " label", g.transform, label);
        return b;
    }

    /// <summary>A panel object, with an image, shown or hidden.</summary>
    public static GameObject Panel(string name, Transform parent, bool active, Vector3 position = default)
    {
        GameObject g = Obj(name, parent, position);
        g.AddComponent<Image>();
        g.SetActive(active);
        return g;
    }

    public static Camera MainCamera(Vector3 position, Quaternion rotation, string name = "Main Camera")
    {
        GameObject g = Obj(name, null, position);
        g.transform.rotation = rotation;
        g.tag = "MainCamera";
        return g.AddComponent<Camera>();
    }

    /// <summary>A blank clip: the art is missing, so there is nothing to play but its length.</summary>
    public static AnimationClip Clip(float length) => new AnimationClip { length = length };
}
