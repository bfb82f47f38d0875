/*
 * Loads Unity asset bundles, runs the game's startup loading chain and downloads player head
 * images by URL. FirstLoad walks Step1 to Step6: shared atlases and font, then the base views,
 * then config data, then sprite and shader bundles (or Resources folders when bundles are off),
 * and finally the stored callback. Single-asset requests wait in waitingLoadAssetBundleList;
 * Update starts at most one per frame while fewer than maxLoadingNum are loading, and
 * LoadAssetInAssetBundle loads, optionally caches, unloads and fires the callbacks grouped under
 * one asset key. Head images are fetched one at a time from two queues, with per-URL callbacks and
 * an optional texture cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Core.Loader;
using Com.Data;
using Com.SDK;
using UnityEngine.SceneManagement;
using DORVOZA.Common;

public partial class AssetManager : MonoBehaviour {
	#region singleton

	private static volatile AssetManager instance = null;

	/// <summary>
	/// Created lazily as a component on World.driver's GameObject, so the first access must happen
	/// after World.driver exists and on Unity's main thread.
	/// </summary>
	public static AssetManager Instance {
		get {
			if (instance == null) {
				AssetManager am = World.driver.gameObject.AddComponent<AssetManager>();
				instance = am;
				instance.maxLoadingNum = 1;
			}
			return instance;
		}
	}

	#endregion
	/// <summary>
	/// Each frame may start one queued bundle load and, separately, one head download.
	/// </summary>
	void Update(){
		//协程是单线程的，加载只能有一个
		if(waitingLoadAssetBundleList.Count > 0 
			&& loadingAssetsBundleDic.Count < maxLoadingNum){
			//总是取第一个元素
			AssetBundleLoader assetLoader = waitingLoadAssetBundleList[0];
			// A loader whose file is already loading stays at the head of the queue until that load
			// ends, so at most one queued item is started per frame.
			if(!loadingAssetsBundleDic.ContainsKey(assetLoader.fileName)){
				lock (loadingAssetsBundleDic) {
					loadingAssetsBundleDic.Add (assetLoader.fileName, assetLoader);
				}
				//开启协程加载对应assetbundle
				StartCoroutine(LoadAssetInAssetBundle(assetLoader));
				//移除第一个元素
				lock (waitingLoadAssetBundleList) {
					waitingLoadAssetBundleList.RemoveAt (0);
				}
			}
		}
		//显示头像
		if (!isLoadingHead && headLoadQueue.Count > 0) {
			// isLoadingHead is set to true synchronously when the coroutine starts, so the else-if
			// and the next frames cannot start a second download; the cached queue is always
			// served before the no-cache queue.
			StartCoroutine (LoadHeadByWWW (headLoadQueue.Dequeue (), true));
		} else if (!isLoadingHead && headLoadQueueNoCache.Count > 0) {
			StartCoroutine (LoadHeadByWWW (headLoadQueueNoCache.Dequeue (), false));
		}
	}

	//等待加载的队列
	private List<AssetBundleLoader> waitingLoadAssetBundleList = new List<AssetBundleLoader>();
	// 首次加载完成的回调
	private LoadAssetFinish<Object> firstLoadCallback = null;
	// 缓存的等待回调的加载模块，一个加载模块可以包含多个回调函数
	private Dictionary<string,System.Delegate> cachedAssetsCallbackDic = new Dictionary<string,System.Delegate>();//以assetKey来判断，这样可以加载相同文件的不同资源
	// 存储已经加载完成的公共资源，公用的资源包
	private Dictionary<string,AssetBundleLoader> sharedAssetDic = new Dictionary<string,AssetBundleLoader>();
	// 存储已经加载完成的缓存资源，包括非assetbundel的资源
	private Dictionary<string,Object> cachedAssetDic = new Dictionary<string,Object>();
	// 加载中的队列
	private Dictionary<string,AssetBundleLoader> loadingAssetsBundleDic = new Dictionary<string,AssetBundleLoader>();
	//标识是否是加载assetbundle的模式
	private bool isLoadAssetBundel = AppStart.UseAssetbundle;
	//最大同时加载的数量
	private int maxLoadingNum = 1;
	/// <summary>
	/// 首先加载公共资源
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void FirstLoad(LoadAssetFinish<Object> callback){
		// Stored first because it is only invoked at the end of the chain, from Step6_Over.
		firstLoadCallback = callback;
		Step1_LoadCommon ();
	}

	void Step1_LoadCommon(){
		// Startup order: commonatlas, then simhei, then iconatlas, then the base views, then
		// cfgdata; each step is the previous step's completion callback.
		LoadAndCacheSharedAsset("commonatlas.assetbundle",Step2_LoadFont);
	}

	void Step2_LoadFont(Object obj){
		OutLog.Important("game start:loading common finish");
		LoadAndCacheSharedAsset ("simhei.assetbundle",(Object oo) => {
			LoadAndCacheSharedAsset("iconatlas.assetbundle", Step3_LoadCfg);
		});
	}

	void Step3_LoadCfg(Object obj){
		OutLog.Important("game start:loading font finish");
		// Each view is opened or loaded inside the previous one's callback, so cfgdata only starts
		// once all four are ready.
		Singleton<BackgroundView>.Instance.OpenView (0, () => {
			Singleton<LoadingView> .Instance.OpenView (0, () => {
				Singleton<LoadingView> .Instance.SetNotice(World.urlCfg.update_notice);
				Singleton<ConfirmView> .Instance.LoadView (() => {
					Singleton<NotifyView> .Instance.LoadView (() => {
						// Loaded without caching, so LoadAndCacheAllAsset unloads the bundle right
						// after Step4_LoadManifest returns; InitData must read everything it needs
						// during that call.
						LoadAssetBundle ("cfgdata.assetbundle", Step4_LoadManifest);
					});
				});
			});
		});
	}

	void Step4_LoadManifest(Object obj){
		OutLog.Important("game start:loading cfgdata finish");
		//初始化数据
		TDataController.Instance.InitData((AssetBundle)obj);
		//数据加载后加载其他界面
		Singleton<WaitingView> .Instance.LoadView (null);
		Singleton<EndView> .Instance.LoadView (null);
		Singleton<SettingView> .Instance.LoadView (null);
		Singleton<BeautyFxView> .Instance.LoadView (null);
		Singleton<InviteView> .Instance.LoadView (null);
		Singleton<FPSView> .Instance.OpenView (0, null);
		// The five bundles load in separate coroutines with no fixed finish order; Step6_Over is
		// called from LoadSnakeFinish alone, without waiting for the other four. wear_sprite goes
		// through LoadLightFinish, which registers sprites by name like LoadShineFinish.
		if (AppStart.UseAssetbundle) {
			LoadAssetBundle ("shine_sprite.assetbundle",LoadShineFinish);
			LoadAssetBundle ("shaders.assetbundle",LoadShaderFinish);
			LoadAssetBundle ("light_sprite.assetbundle",LoadLightFinish);
			LoadAssetBundle ("wear_sprite.assetbundle",LoadLightFinish);
			LoadAssetBundle ("snake_random.assetbundle",LoadSnakeFinish);
		} else {
			// Resources mode reads the same sprite sets synchronously from folders under
			// AssetBundle/Image.
			Sprite[] shineSprites = Resources.LoadAll<Sprite>("AssetBundle/Image/shine_sprite");
			foreach (Sprite sprite in shineSprites) {
				SpriteManager.SetSprite(sprite.name,sprite);
			}
			Sprite[] wearSprites = Resources.LoadAll<Sprite>("AssetBundle/Image/wear_sprite");
			foreach (Sprite sprite in wearSprites) {
				SpriteManager.SetSprite(sprite.name,sprite);
			}
			Sprite[] lightSprites = Resources.LoadAll<Sprite>("AssetBundle/Image/light_sprite");
			foreach (Sprite sprite in lightSprites) {
				SpriteManager.SetSprite(sprite.name,sprite);
			}
			Sprite[] snakeSprites = Resources.LoadAll<Sprite>("AssetBundle/Image/snake_random");
			// Snake sprites are handed over as one default set rather than registered by name.
			SpriteManager.SetDefaultSnakeSprite (snakeSprites);
			// Everything above is synchronous here, so the chain can finish immediately.
			Step6_Over (null);
		}
	}

	void LoadShineFinish(Object obj){
		// obj is the loaded AssetBundle that LoadAndCacheAllAsset passes in.
		AssetBundle ab=(AssetBundle) obj;
		Sprite[] sprites = ab.LoadAllAssets<Sprite>();
		foreach (Sprite sprite in sprites) {
			SpriteManager.SetSprite(sprite.name,sprite);
		}
		// Unload(false) frees the bundle but keeps the sprites already loaded from it, so
		// SpriteManager's references stay valid.
		ab.Unload(false);
	}

	void LoadSnakeFinish(Object obj){
		AssetBundle ab=(AssetBundle) obj;
		Sprite[] sprites = ab.LoadAllAssets<Sprite>();
		SpriteManager.SetDefaultSnakeSprite (sprites);
		ab.Unload(false);
		Step6_Over (null);
	}

	void LoadLightFinish(Object obj){
		AssetBundle ab=(AssetBundle) obj;
		Sprite[] sprites = ab.LoadAllAssets<Sprite>();
		foreach (Sprite sprite in sprites) {
			SpriteManager.SetSprite(sprite.name,sprite);
		}
		ab.Unload(false);
	}

	void LoadShaderFinish(Object obj){
		//主角的成长等级接口需要特效
		AssetBundle ab=(AssetBundle) obj;
		// Shaders are taken out before the bundle is released.
		ShaderManager.Instance.InitShader (ab);
		ab.Unload (false);
	}

	void Step6_Over(Object obj){
		OutLog.Important("game start:loading sound finish");
		// Set before the callback so code run by the callback already sees loading as finished.
		SDKManager.isCommonLoadingFinish = true;
		if (firstLoadCallback != null) {
			firstLoadCallback (null);
		}
	}
	#region assetbundle资源预加载及相关方法
	/// <summary>
	/// With bundles disabled the callback runs at once with null. Otherwise a cached file answers
	/// synchronously with its stored bundle; a request made while the same file is still loading
	/// starts a second load, and LoadAndCacheAllAsset keeps only the first loader in
	/// sharedAssetDic.
	/// </summary>
	public void LoadAndCacheSharedAsset(string fileName,LoadAssetFinish<Object> callback){
		if (!isLoadAssetBundel) {
			callback (null);
			return;
		}
		string path = FileUtils.GetAssetBundlePath (fileName);
		AssetBundleLoader loader = new AssetBundleLoader(path,fileName,null,null);
		if(!sharedAssetDic.ContainsKey(fileName)){
			StartCoroutine(LoadAndCacheAllAsset(true,loader,callback));
		} else {
			if (callback != null) {
				callback (sharedAssetDic [fileName].assetBundle);
			}
		}
	}

	/// <summary>
	/// The bundle is not kept: after the callback returns it is unloaded with Unload(false), so the
	/// callback must use it synchronously.
	/// </summary>
	public void LoadAssetBundle(string fileName, LoadAssetFinish<Object> callback){
		if (!isLoadAssetBundel) {
			callback (null);
			return;
		}
		string path = FileUtils.GetAssetBundlePath (fileName);
		AssetBundleLoader loader = new AssetBundleLoader(path,fileName,null,null);
		StartCoroutine(LoadAndCacheAllAsset(false,loader,callback));
	}

	/// <summary>
	/// Example: mapId 3 gives file "map_3.assetbundle" and scene asset "3". With bundles disabled
	/// nothing is loaded and the callback is never called.
	/// </summary>
	public void LoadSceneLevel(int mapId, LoadAssetFinish<GameObject> callback){
		if (!isLoadAssetBundel) {
			return;
		}
		string fileName = "map_"+mapId+".assetbundle";
		string assetName = mapId.ToString ();
		LoadSceneLevel (fileName, assetName, callback);
	}

	public void LoadSceneLevel(string fileName, string assetName, LoadAssetFinish<GameObject> callback){
		fileName = fileName.ToLower ();
		string path = FileUtils.GetAssetBundlePath (fileName);
		this.LoadAsset<GameObject> (path, fileName, callback, assetName,false,true,true);
	}

	//留全路径版的借口，过度用
	public AssetBundleLoader LoadAsset<T>(string fileName, LoadAssetFinish<T> callback, string assetName = null, bool cache = false, bool isAsyncLoad = true)
		where T : Object
	{
		// A null or empty name returns null without calling the callback.
		if (string.IsNullOrEmpty (fileName))
			return null;
		fileName = fileName.ToLower ();

		// Turns a path into a bundle file name: "UI/Panels/Shop.prefab" becomes
		// "shop.assetbundle". Without a dot the whole lowered string is kept, so "Icons/Hero"
		// becomes "icons/hero.assetbundle".
		int fileNameStartPos = fileName.LastIndexOf('/');
		int fileNameEndPos = fileName.LastIndexOf ('.');
		if (fileNameEndPos > -1) {
			fileName = fileName.Substring (fileNameStartPos+1, fileNameEndPos-fileNameStartPos-1).ToLower();
			fileName += ".assetbundle";
		} else {
			fileName += ".assetbundle";
		}

		string path = FileUtils.GetAssetBundlePath (fileName);
		return this.LoadAsset<T> (path, fileName, callback, assetName, cache, false, isAsyncLoad);
	}

	/// <summary>
	/// Run by Update for a loader already in loadingAssetsBundleDic; every path through it must
	/// remove that entry, or later loads of the same file stay blocked at the head of the queue.
	/// </summary>
	IEnumerator LoadAssetInAssetBundle(AssetBundleLoader loader){
		yield return StartCoroutine (loader.LoadAssetBundle ());
		List<AssetBundleLoader> removeList = new List<AssetBundleLoader> ();
		// Same key format as the waiting-list check, so every callback registered for this file,
		// asset name and type is found.
		string assetKey = GetAssetKey (loader.fileName, loader.assetName, loader.assetType);

		// Scene loaders give no asset to callers: callbacks receive null once the scene has
		// loaded, then the bundle is unloaded, the loading slot is freed and a full managed
		// collection is forced.
		if(loader.isScene){
			//此处不用lockrect 会有线程问题
			yield return StartCoroutine (LoadSceneLevel (loader, loader.assetName));
			//加载完成先调回去避免加载导致失败 有1帧的延迟。
			Callback (assetKey, null);
			loader.UnloadAssetBundle (false);
			foreach (AssetBundleLoader removeLoader in removeList) {
				removeLoader.UnloadAssetBundle (false);
			}
			lock (loadingAssetsBundleDic) {
				loadingAssetsBundleDic.Remove (loader.fileName);
			}
			System.GC.Collect ();
			yield break;
		}
		//此处不用lockrect 会有线程问题
		Object obj = null;
		AssetBundleRequest abRequest = null;
		// Async loads yield until the request completes; LoadAssetAsync returns null when the
		// bundle did not load, leaving obj null so callbacks receive null.
		if (loader.isAsyncLoad) {
			abRequest = LoadAssetAsync (loader, loader.assetName, loader.assetType);
			if (abRequest != null) {
				yield return abRequest;
				obj = abRequest.asset;
			}
		} else {
			obj = LoadAsset (loader, loader.assetName, loader.assetType);
		}

		if (loader.isCache) {
			// Stored even when obj is null.
			cachedAssetDic [assetKey] = obj;
		}

		// Loaders flagged isDelayUnload keep their bundle open after the asset is taken; others
		// release it with Unload(false), which keeps obj valid.
		if (loader.state == DownLoadState.Loaded && !loader.isDelayUnload) {
			loader.UnloadAssetBundle (false);
			foreach (AssetBundleLoader removeLoader in removeList) {
				removeLoader.UnloadAssetBundle (false);
			}
		}
		// Freed before callbacks run so Update can start the next queued loader for this file.
		lock (loadingAssetsBundleDic) {
			loadingAssetsBundleDic.Remove (loader.fileName);
		}

		Callback (assetKey, obj);
	}

	/// <summary>
	/// With no asset name, the name is the file name without folder or extension:
	/// "shop.assetbundle" gives "shop".
	/// </summary>
	AssetBundleRequest LoadAssetAsync(AssetBundleLoader loader, string assetName, System.Type assetType){
		AssetBundleRequest request = null;
		if (loader.state == DownLoadState.Loaded) {
			if (string.IsNullOrEmpty (assetName)) {
				int fileNameStartPos = loader.fileName.LastIndexOf('/');
				int fileNameEndPos = loader.fileName.LastIndexOf ('.');
				assetName = loader.fileName.Substring (fileNameStartPos+1, fileNameEndPos-fileNameStartPos-1);
			}
			request = loader.assetBundle.LoadAssetAsync (assetName, assetType);
		}
		return request;
	}

	IEnumerator LoadSceneLevel(AssetBundleLoader loader, string sceneName){
		// The operation is kept on the loader so its progress can be read while the scene loads.
		AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (sceneName);
		loader.loadSceneOperation = ao;
		yield return ao;
	}

	//判断是否有必要添加新的加载列表
	void AddWaitingLoadAssetBundleLoader(AssetBundleLoader loader){
		// A loader whose asset key is already waiting is dropped; only keys are compared, so the
		// flags of the first waiting loader (cache, async, scene) are the ones used.
		string assetKey = GetAssetKey (loader.fileName, loader.assetName, loader.assetType);
		lock (waitingLoadAssetBundleList) {
			foreach(AssetBundleLoader assetBundleLoader in waitingLoadAssetBundleList){
				if (GetAssetKey (assetBundleLoader.fileName, assetBundleLoader.assetName, assetBundleLoader.assetType).Equals (assetKey)) {
					//相关的加载资源已在等待队列中
					return;
				}
			}
			waitingLoadAssetBundleList.Add (loader);
		}
	}

	/// <summary>
	/// Several requests for one key are combined into a single multicast delegate, fired together
	/// by Callback.
	/// </summary>
	void AddCallback<T>(string assetKey,LoadAssetFinish<T> callback)
		where T : Object{
		if (!cachedAssetsCallbackDic.ContainsKey (assetKey)) {
			cachedAssetsCallbackDic[assetKey] = callback;
		} else {
			LoadAssetFinish<T> loadAssetFinish = cachedAssetsCallbackDic [assetKey] as LoadAssetFinish<T>;
			loadAssetFinish += callback;
			cachedAssetsCallbackDic[assetKey] = loadAssetFinish;
		}
	}

	/// <summary>
	/// The entry is removed under the lock before invoking, so a callback that asks for the same
	/// key again starts a new entry instead of being fired in this pass. DynamicInvoke is used
	/// because the stored delegate's generic type is not known here.
	/// </summary>
	void Callback(string assetKey, Object obj){
		System.Delegate callBackDelegate = null;
		lock (cachedAssetsCallbackDic) {
			if (cachedAssetsCallbackDic.ContainsKey (assetKey)) {
				callBackDelegate = cachedAssetsCallbackDic [assetKey];
				cachedAssetsCallbackDic.Remove (assetKey);
			}
		}
		if (callBackDelegate != null) {
			System.Delegate[] delegateList = callBackDelegate.GetInvocationList();
			foreach (System.Delegate iter in delegateList)
			{ 
				iter.DynamicInvoke(new object[]{obj});
			}
		}
	}

	/// <summary>
	/// Synchronous counterpart of LoadAssetAsync that also copes with names without a dot:
	/// "icons/hero" gives "hero".
	/// </summary>
	Object LoadAsset(AssetBundleLoader loader, string assetName, System.Type assetType){
		Object obj = null;
		if (loader.state == DownLoadState.Loaded) {
			if (string.IsNullOrEmpty (assetName)) {
				int fileNameStartPos = loader.fileName.LastIndexOf('/');
				int fileNameEndPos = loader.fileName.LastIndexOf ('.');
				if (fileNameEndPos > -1) {
					assetName = loader.fileName.Substring (fileNameStartPos + 1, fileNameEndPos - fileNameStartPos - 1);
				} else {
					assetName = loader.fileName.Substring (fileNameStartPos + 1, loader.fileName.Length - fileNameStartPos - 1);
				}
			}
			Object tmp = loader.assetBundle.LoadAsset (assetName, assetType);
			if (tmp != null) {
				obj = tmp;
			}
		}
		return obj;
	}

	/// <summary>
	/// Example: ("shop.assetbundle", "ShopPanel", GameObject) gives
	/// "shop.assetbundleShopPanelGameObject"; a null name gives "shop.assetbundlemainGameObject",
	/// while an empty name gives "shop.assetbundleGameObject".
	/// </summary>
	string GetAssetKey(string fileName, string assetName, System.Type assetType) {
		string assetKey;
		if (assetName != null)
		{
			assetKey = fileName + assetName;
		}
		else
		{
			assetKey = fileName + "main";
		}
		assetKey += assetType.Name;
		return assetKey;
	}

	/// <summary>
	/// On a failed load only an error is logged and the callback is never called. When cache is
	/// true the loader stays in sharedAssetDic and later requests reuse its bundle.
	/// </summary>
	private IEnumerator LoadAndCacheAllAsset(bool cache, AssetBundleLoader loader,LoadAssetFinish<Object> callback){
		yield return StartCoroutine (loader.LoadAssetBundle ());
		if (loader.state == DownLoadState.Loaded) {
			if (cache) {
				lock (sharedAssetDic) {
					if (!sharedAssetDic.ContainsKey (loader.fileName)) {
						sharedAssetDic.Add (loader.fileName, loader);
					} 
				}
			}
			if (callback != null) {
				callback (loader.assetBundle);
				//如果不缓存这里返回后直接解除bundle不再使用
				if (!cache) {
					loader.UnloadAssetBundle (false);
					loader = null;
				}
			}
		}else {
			OutLog.Error (this, "loading error: state="+loader.state+", file="+loader.fileName);
		}
	}
	#endregion
	#region FaceBook等头像加载驱动
	//头像下载封装, 下载完成后callback， 如果已经在内存中则直接callback回调
	public void LoadHeadUrl(List<ulong> pidList, LoadHeadUrlFinish callback) {
		// One key is kept per distinct callback: a new callback gets the next unused number, a known one
		// reuses its old key, and that key travels with the server request so AddHeadUrl can find
		// the callback again.
		if (!callDic.ContainsValue (callback)) {
			// Picks the next key not in use: with keys {1, 2} and callbackType 2 the new key is 3.
			do {
				callbackType++;
			} while (callDic.ContainsKey (callbackType));
		} else {
			// A callback seen before reuses its stored key.
			foreach (uint key in callDic.Keys) {
				if (callDic [key].Equals (callback))
					callbackType = key;
			}
		}
		//防止同时加载多次
		List<ulong> reqPidList = new List<ulong> ();
		if(callback != null)
			callDic[callbackType] = callback;
		// Only players with no known URL are requested from the server.
		foreach (ulong pid in pidList) {
			if (!headUrlDic.ContainsKey (pid))
				reqPidList.Add (pid);
		}
		// When every URL is already known, the callback runs at once with the whole headUrlDic,
		// not just the requested players.
		if (reqPidList.Count > 0) {
			//请求头像Url
			Singleton<FriendControl>.Instance.Send1612_RequestHeadUrlMsg (reqPidList, callbackType);
		} else if (headUrlDic.Count > 0 && callback != null)
			callback (headUrlDic);
	}
	//添加
	public void AddHeadUrl(Dictionary<ulong, string> UrlDic, uint key) {
		// Entries in callDic are not removed, so a callback registered once can be found again by
		// its key on later replies.
		foreach (KeyValuePair<ulong, string> kvp in UrlDic) {
			headUrlDic [kvp.Key] = kvp.Value;
		}
		if (headUrlDic.Count > 0) {
			if (callDic.ContainsKey (key)) {
				LoadHeadUrlFinish d = callDic [key] as LoadHeadUrlFinish;
				d (headUrlDic);
			}
		}
	}

	/// <summary>
	/// 异步加载普通图片放进缓存
	/// </summary>
	/// <param name="url"></param>
	/// <param name="callback"></param>
	public void LoadHead(string url, LoadAssetFinish<Object> callback){
		// A cached image answers synchronously; a miss queues the URL even if it is already
		// queued, while callbacks for that URL are merged and all fire on the first successful
		// download.
		if (headDic.ContainsKey (url)) {
			callback (headDic [url]);
		} else {
			headLoadQueue.Enqueue (url);
			AddHeadCallback (url, callback);
		}
	}

	/// <summary>
	/// 异步加载踩脸图片不放进缓存
	/// </summary>
	/// <param name="url"></param>
	/// <param name="callback"></param>
	public void LoadImageNoCache(string url, LoadAssetFinish<Object> callback){
		// headDic is not checked and the result is not stored, so every call downloads again.
		headLoadQueueNoCache.Enqueue (url);
		AddHeadCallback (url, callback);
	}

	public Object GetHeadFromCache(string url){
		if (headDic.ContainsKey (url)) {
			return headDic [url];
		}
		return null;
	}

	bool isLoadingHead = false;
	/// <summary>
	/// Tries the URL twice; if both fail the callbacks stay registered and are not called.
	/// isLoadingHead is cleared on every path so Update can start the next download.
	/// </summary>
	IEnumerator LoadHeadByWWW(string url,bool isCache=true){
		isLoadingHead = true;
		WWW www = new WWW (url);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			HeadCallback (url, www.texture,isCache);
			www.Dispose ();
			www = null;
			isLoadingHead = false;
		} else {
			www.Dispose ();
			www = null;
			www = new WWW (url);
			yield return www;
			if (string.IsNullOrEmpty (www.error)) {
				HeadCallback (url, www.texture,isCache);
				www.Dispose ();
				www = null;
				isLoadingHead = false;
			} else {
				isLoadingHead = false;
				www.Dispose ();
				www = null;
			}
		}
	}

	/// <summary>
	/// headUrlDic maps player id to head URL, headDic maps URL to downloaded texture, callDic maps
	/// a request key to its LoadHeadUrl callback, and callbackType holds the most recently assigned
	/// key.
	/// </summary>
	Queue<string> headLoadQueue = new Queue<string>();
	Queue<string> headLoadQueueNoCache = new Queue<string>();
	Dictionary<ulong,string> headUrlDic = new Dictionary<ulong, string>();
	Dictionary<string,Object> headDic = new Dictionary<string,Object>();
	Dictionary<string,System.Delegate> headCallbackDic = new Dictionary<string,System.Delegate>();//以assetKey来判断，这样可以加载相同文件的不同资源
	Dictionary<uint,System.Delegate> callDic = new Dictionary<uint, System.Delegate>();
	uint callbackType = 0;
	/// <summary>
	/// Drops every callback for the URL; a queued download still runs but has nobody to notify and
	/// is not cached.
	/// </summary>
	public void RemoveHeadCallback(string url){
		if (headCallbackDic.ContainsKey (url))
			headCallbackDic.Remove (url);
	}
	void AddHeadCallback<T>(string url,LoadAssetFinish<T> callback)
		where T : Object{
		if (!headCallbackDic.ContainsKey (url)) {
			headCallbackDic[url] = callback;
		} else {
			LoadAssetFinish<T> loadAssetFinish = headCallbackDic [url] as LoadAssetFinish<T>;
			loadAssetFinish += callback;
			headCallbackDic[url] = loadAssetFinish;
		}
	}

	/// <summary>
	/// The texture is cached only when at least one callback was waiting and isCache is true.
	/// </summary>
	void HeadCallback(string url, Object obj, bool isCache = true){
		System.Delegate callBackDelegate = null;
		lock (headCallbackDic) {
			if (headCallbackDic.ContainsKey (url)) {
				callBackDelegate = headCallbackDic [url];
				headCallbackDic.Remove (url);
			}
		}
		if (callBackDelegate != null) {
			System.Delegate[] delegateList = callBackDelegate.GetInvocationList();
			foreach (System.Delegate iter in delegateList)
			{ 
				iter.DynamicInvoke(new object[]{obj});
			}
			if (isCache) {
				headDic [url] = obj;
				try {
					// Adds the raw texture size in bytes to the running total; any exception, such
					// as obj not being a Texture2D, is swallowed and the size is simply not
					// counted.
					World.myInfo.cacheHeadSize += (obj as Texture2D).GetRawTextureData ().Length;
				}catch{}
			}
		}
	}
	#endregion
}
