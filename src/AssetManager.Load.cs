/*
 * Turns a load request into either an immediate callback or a queued AssetBundleLoader, keyed by
 * file name, asset name and requested type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Core.Loader;
using Com.Data;
using Com.SDK;
using UnityEngine.SceneManagement;
using DORVOZA.Common;

// The queueing half of AssetManager: registers a load's callback and hands its loader to Update.
public partial class AssetManager {
	AssetBundleLoader LoadAsset<T>(string path, string fileName, LoadAssetFinish<T> callback, string assetName, bool cache, bool isScene, bool isAsyncLoad)
		where T : Object
	{
		string assetKey = GetAssetKey (fileName, assetName, typeof(T));
		//已缓存的资源直接回调
		Object cached;
		// Scenes skip the cache, so every scene request queues a new loader.
		if (!isScene && cachedAssetDic.TryGetValue (assetKey, out cached)) {
			if (callback != null) {
				callback (cached as T);
			}
			// A null return means no loader was queued and the callback has already run.
			return null;
		}
		if (callback != null) {
			lock (cachedAssetsCallbackDic) {
				AddCallback<T> (assetKey, callback);
			}
		}
		AssetBundleLoader loader = new AssetBundleLoader (path, fileName, assetName, typeof(T));
		loader.isCache = cache;
		loader.isScene = isScene;
		loader.isAsyncLoad = isAsyncLoad;
		AddWaitingLoadAssetBundleLoader (loader);
		return loader;
	}
}
