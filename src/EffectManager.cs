using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;
using UnityEngine;

/// <summary>
/// Plays effects: a TEffect row's prefab under a UI node (one effect per node, the newer
/// replacing the older), and the collision effect where a snake died in battle.
/// </summary>
public class EffectManager : Singleton<EffectManager>
{
    /// <summary>Prefab name under AssetBundle/Effect, shown for COLLIDE_TIME seconds.</summary>
    private const string COLLIDE_EFFECT = "collide";
    private const float COLLIDE_TIME = 1f;

    private readonly Dictionary<Transform, GameObject> nodeEffects = new Dictionary<Transform, GameObject>();

    /// <summary>A non-looping effect is removed after its time; onPlay gets the new effect.</summary>
    public void PlayEffect(int fxId, Transform parent, Vector3 localPos, ViewLayer layer, System.Action<GameObject> onPlay = null)
    {
        if (!TData<TEffect>.Contains(fxId))
        {
            OutLog.Error(null, "not exist effect id = " + fxId);
            return;
        }
        TEffect data = TData<TEffect>.GetData(fxId);
        GameObject old;
        if (parent != null && nodeEffects.TryGetValue(parent, out old) && old != null)
            Object.Destroy(old);
        GameObject go = Create(data.url, parent, localPos, layer);
        if (go == null) return;
        go.transform.localScale = new Vector3(data.scale, data.scale, data.scale);
        if (!data.isLoop && data.time > 0)
            Object.Destroy(go, data.time);
        if (parent != null)
            nodeEffects[parent] = go;
        if (onPlay != null)
            onPlay(go);
    }

    public void PlayCollideEffect(Vector3 pos)
    {
        GameObject go = Create(COLLIDE_EFFECT, null, pos, ViewLayer.Default);
        if (go != null)
            Object.Destroy(go, COLLIDE_TIME);
    }

    private GameObject Create(string url, Transform parent, Vector3 localPos, ViewLayer layer)
    {
        GameObject prefab = ResManager.Instance.LoadEffect(url) as GameObject;
        if (prefab == null)
        {
            OutLog.Error(null, "effect not found: " + url);
            return null;
        }
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.parent = parent;
        go.transform.localPosition = localPos;
        UIUtils.SetLayer(go, layer);
        go.SetActive(true);
        return go;
    }
}
