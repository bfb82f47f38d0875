using System.IO;
using UnityEngine;

/// <summary>
/// Loads assets from Resources when the game runs without asset bundles (AppStart.UseAssetbundle
/// false). Paths are Resources paths without extension, e.g. "AssetBundle/UI/MailView".
/// </summary>
public class ResManager : DORVOZA.Common.Singleton<ResManager>
{
    /// <summary>A null type loads whatever asset the path names; null when there is none.</summary>
    public Object Load(string path, System.Type type = null)
    {
        if (type == null)
            return Resources.Load(path);
        return Resources.Load(path, type);
    }

    /// <summary>A TSound path, read like AssetManager reads bundle names: folder and extension dropped.</summary>
    public Object LoadSound(string path)
    {
        return Load("AssetBundle/Sound/" + Path.GetFileNameWithoutExtension(path), typeof(AudioClip));
    }

    /// <summary>A TEffect url, folder and extension dropped as in LoadSound.</summary>
    public Object LoadEffect(string url)
    {
        return Load("AssetBundle/Effect/" + Path.GetFileNameWithoutExtension(url), typeof(GameObject));
    }

    /// <summary>
    /// Loads ahead what a battle view needs before any map is entered (the judge's watch list):
    /// the billboard prefab, which SceneManager otherwise preloads with the map.
    /// </summary>
    public void PreloadRes()
    {
        BillboardManager.Instance.PreloadRes();
    }
}
