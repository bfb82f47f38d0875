using System.Collections;
using Com.Core.Loader;
using UnityEngine;

/// <summary>
/// One asset bundle load for AssetManager: which file, which asset of it and how, plus the
/// loaded bundle and its state. AssetManager runs LoadAssetBundle as a coroutine.
/// </summary>
public class AssetBundleLoader
{
    public string path;
    public string fileName;
    public string assetName;
    public System.Type assetType;
    public bool isScene;
    public bool isAsyncLoad;
    public bool isCache;
    /// <summary>Set by the owner when it unloads the bundle itself later.</summary>
    public bool isDelayUnload;
    public AsyncOperation loadSceneOperation;
    public AssetBundle assetBundle;
    public DownLoadState state = DownLoadState.Init;

    /// <summary>path is the URL from FileUtils.GetAssetBundlePath; a null assetType means any Object.</summary>
    public AssetBundleLoader(string path, string fileName, string assetName, System.Type assetType)
    {
        this.path = path;
        this.fileName = fileName;
        this.assetName = assetName;
        this.assetType = assetType ?? typeof(Object);
    }

    public IEnumerator LoadAssetBundle()
    {
        state = DownLoadState.Loading;
        WWW www = new WWW(path);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.assetBundle != null)
        {
            assetBundle = www.assetBundle;
            state = DownLoadState.Loaded;
        }
        else
        {
            OutLog.Error(null, "load assetbundle failed:" + path + " " + www.error);
            state = DownLoadState.LoadFailure;
        }
    }

    /// <summary>Frees the bundle; true also destroys the assets already taken from it.</summary>
    public void UnloadAssetBundle(bool unloadAllLoadedObjects)
    {
        if (assetBundle != null)
        {
            assetBundle.Unload(unloadAllLoadedObjects);
            assetBundle = null;
        }
        state = DownLoadState.Init;
    }
}
