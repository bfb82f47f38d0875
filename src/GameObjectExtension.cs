using UnityEngine;

/// <summary>
/// Extension-method forms of helpers the code calls on GameObject/Transform, e.g.
/// circle.HideObjByPos() or GameObject.AddMissingComponent&lt;SnakeController&gt;().
/// </summary>
public static class GameObjectExtension
{
    public static void ActiveByPos(this GameObject go, bool show)
    {
        EntityUtils.ActiveByPos(go, show);
    }

    public static void ActiveByPos(this Transform tran, bool show)
    {
        EntityUtils.ActiveByPos(tran, show);
    }

    public static void HideObjByPos(this GameObject go)
    {
        EntityUtils.HideObjByPos(go);
    }

    public static void HideObjByPos(this Transform tran)
    {
        EntityUtils.HideObjByPos(tran);
    }

    /// <summary>The T already on go, or a new one added to it.</summary>
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
            component = go.AddComponent<T>();
        return component;
    }

    public static void RemoveComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component != null)
            Object.Destroy(component);
    }
}
