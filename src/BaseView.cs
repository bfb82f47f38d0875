/*
 * Base for singleton UI windows that manage loading, opening, closing and destroying one prefab
 * instance. OpenView sets isOpened, then either loads the prefab or shows the existing object.
 * When loading finishes, LoadViewCallback instantiates the prefab, indexes its descendants by
 * name, calls Init and, if the view is still meant to be open, completes the open. Opening
 * registers the view with ViewManager and applies the UI theme. By default, closing hides the
 * object and then destroys it, so the next OpenView reloads the prefab and calls Init again.
 * Subclasses override the property getters to choose prefab, layer and behaviour.
 */
using Com.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class BaseView<T> : Singleton<T>, IView where T : new()
{
    /// View是否已经创建
    protected bool isLoaded = false;
    /// View是否已经Init
    public bool isInited = false;
    /// 是否第一次打开
    protected bool isFirstOpen = true;
    /// 是否第二次打开
    protected bool isSecondOpen = false;

    /// 是否已经打开过
    private bool mIsOpened = false;
    /// View的Transform
    private Transform mTransform = null;
    /// Unity's Object helpers, for the views that clone and destroy their items
    protected static O Instantiate<O>(O original) where O : UnityEngine.Object { return UnityEngine.Object.Instantiate(original); }
    /// <summary>
    /// Thin wrappers so subclasses can call Instantiate and Destroy without going through
    /// UnityEngine.Object.
    /// </summary>
    protected static void Destroy(UnityEngine.Object obj) { UnityEngine.Object.Destroy(obj); }
    /// AssetBundle路径
    protected string path;
    /// Panel的Alpha动画
    protected TweenAlpha tweenAlpha;
    /// 游戏对象
    private GameObject mGameObject = null;
    /// 存储节点
    protected Dictionary<string, Transform> m_name2transform = new Dictionary<string, Transform>();
    /// <summary>
    /// Maps a node name to a language text id. Filled when a theme's label-text entries are
    /// applied.
    /// </summary>
    protected Dictionary<string, int> m_name2chineseId = new Dictionary<string, int>();

    /// 加载完毕回调
    private Action loadedViewCallback = null;
    /// 打开完毕回调
    private Action openViewCallback = null;

    /// 是否已经打开
    public bool isOpened
    {
        get { return mIsOpened; }
        set { mIsOpened = value; }
    }
    /// transform
    public Transform transform
    {
        get { return mTransform; }
        private set { mTransform = value; }
    }
    /// 是否全屏UI
    public virtual bool isFullUI
    {
        get { return false; }
    }
    /// 是否需要显示背景
    public virtual bool isNeedShowBg
    {
        get { return false; }
    }
    /// 是否互斥UI
    public virtual bool isMutexUI
    {
        get { return false; }
    }
    /// 是否是AssetBundle资源
    public virtual bool isAssetBundle
    {
        get { return true; }
    }
    /// 是否异步加载
    public virtual bool isAsyncLoad
    {
        get { return true; }
    }
    /// 是否手动销毁
    public virtual bool isDestory
    {
        get { return true; }
    }
    /// 是否关闭主UI
    public virtual bool isCloseMainUI
    {
        get { return true; }
    }
    public virtual bool isNeedUpdateLastTopUIWhenClose
    {
        get { return true; }
    }
    public virtual bool isHideFxWhenOpen
    {
        get
        {
			// Views on the TopUI layer that do not override this get true and an error log, which
			// pushes each TopUI view to choose a value.
			bool flag = layerType == ViewLayer.TopUI;
            if (flag) OutLog.Error(null, "Please override isHideFxWhenOpen property!!!");
            return flag;
        }
    }
    public virtual string prefabName
    {
        get { return null; }
    }
    /// 界面名称
    public virtual string viewName
    {
        get { return null; }
    }
    /// 是否点击空白界面关闭
    public virtual bool isClickEmptyClose
    {
        get { return false; }
    }
    /// 战场是否可用
    public virtual bool isShowInBattle
    {
        get { return false; }
    }
    /// UI类型
    public virtual ViewType viewType
    {
        get { return ViewType.NormalView; }
    }
    /// UI所在层级
    public virtual ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }
	
    public int depth
    {
        // Reports 0 until the prefab has loaded and panel is set.
        get { return panel == null ? 0 : panel.depth; }
    }

    public UIPanel panel { get; set; }

    public UIPanel[] panels { get; set; }

    public GameObject gameObject
    {
        get
        {
            return mGameObject;
        }
        set
        {
            // Only the first non-null assignment takes effect, and it also sets transform. Later
            // assignments, including null, are ignored, so DestoryHelp's Destroy does not reset
            // this reference.
            if (mGameObject == null && value != null)
            {
                mGameObject = value;
                transform = mGameObject.transform;
            }
        }
    }

    #region virtual
    public virtual void Update()
    {

    }
    /// <summary>
    /// 删除View
    /// </summary>
    public virtual void Destory()
    {

    }
    /// 设置激活回调
    public virtual void SetActiveCallback()
    {

    }
    /// 隐藏回调
    public virtual void HideCallback()
    {

    }
    /// 注册刷新事件
    public virtual void RegisterUpdateHandler()
    {

    }
    /// 取消刷新事件
    public virtual void CancelUpdateHandler()
    {

    }
    /// 数据刷新
    public virtual void DataUpdate(object sender, int code)
    {

    }
    #endregion virtual

	#region public method
    /// <summary>
    /// 打开UI
    /// </summary>
    /// <param name="duration">渐变的时间</param>
    public virtual void OpenView(float duration = 0f, Action callback = null)
    {
        openViewCallback = callback;
        ShowView(duration);
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public virtual void CloseView(float duration = 0f)
    {
        // Cleared even when nothing is loaded yet, so a load still in progress finishes with the
        // object hidden.
        mIsOpened = false;

        if (gameObject != null)
        {
            HanderBeforeCloseView();
            CancelUpdateHandler();
            // ViewManager.UnRegister runs before the hide or fade, pairing with the Register call
            // made in OpenViewHelp.
            ViewManager.UnRegister(this);
            CloseViewHelp(duration);
        }
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    /// <param name="callback">完成事件</param>
    public virtual void LoadView(Action callback = null)
    {
        loadedViewCallback = callback;
        // isLoaded means a load has been started, not finished. A second call during an async load
        // runs its callback at once and starts no new load.
        if (isLoaded)
        {
            if (loadedViewCallback != null) loadedViewCallback();
            return;
        }
        isLoaded = true;

        ViewManager.LoadingView(this);
        if (AppStart.UseAssetbundle)
        {
            path = prefabName + ".assetbundle";
            AssetManager.Instance.LoadAsset<GameObject>(path, LoadViewCallback, viewName, false, isAsyncLoad);
        }

        else
        {
            path = "AssetBundle/UI/" + prefabName;
            GameObject obj = ResManager.Instance.Load(path, null) as GameObject;
            if (obj == null)
            {
                // Only logged. LoadViewCallback then returns on the null prefab while isLoaded
                // stays true.
                OutLog.Debug(this, "can't not find prefab:" + path);
            }
            LoadViewCallback(obj);
        }
    }

    /// <summary>
    /// 当顶层UI关闭时自动更新
    /// </summary>
    public virtual void AutoUpdateWhenTopClose()
    {
        HanderAfterOpenView();
    }

    /// <summary>
    /// 当UI不在顶层时更新
    /// </summary>
    public virtual void UpdateWhenBecomeUnTopView()
    {

    }

    public virtual void UpdateTheme(ThemeType theme)
    {
        var list = TUITheme.GetUIThemeList(prefabName);
        foreach (var item in list)
        {
            Transform temp;
            // Theme entry names are "Node" or "Parent/Child". An entry with more segments, such as
            // "a/b/c", is logged and skipped.
            var path = item.name.Split('/');
            if (path.Length > 2)
            {
                OutLog.Error(null , "ui_theme.xml:error name =" + item.name + ",id=" + item.id);
                continue;
            }
            if (path.Length == 1)
            {
                temp = FindTransform(path[0]);
                if (temp == null)
                {
                    OutLog.Error(null , "can't find go=" + path[0] + ",id=" + item.id + ",name=" + item.name);
                    continue;
                }
            }
            else
            {
                var parent = FindTransform(path[0]);
                if (parent == null)
                {
                    OutLog.Error(null , "can't find parent=" + path[0] + ",id=" + item.id + ",name=" + item.name);
                    continue;
                }
                temp = parent.FindChild(path[1]);
                if (temp == null)
                {
                    // If the child is not directly under the parent, the name is looked up
                    // anywhere in the view's name index instead.
                    temp = FindTransform(path[1]);
                    if (temp == null)
                    {
                        OutLog.Error(null , "can't find go=" + path[1] + ",id=" + item.id + ",name=" + item.name + ",pa=" + parent);
                        continue;
                    }
                }
            }

            switch (item.type)
            {
                case (int)UIItemType.ESprite:
                    temp.GetComponent<UISprite>().spriteName = item.GetValue(theme);
                    break;
                case (int)UIItemType.ELabel:
                    temp.GetComponent<UILabel>().color = item.GetColor(theme);
                    break;
                case (int)UIItemType.ELabelText:
                    // The value is parsed as a float and truncated, so "241217" gives 241217 and
                    // "2.7" gives 2. It is stored under the last name segment.
                    SetLanguageId(path[path.Length - 1], (int)float.Parse(item.GetValue(theme)));
                    break;
                case (int)UIItemType.EInputLabel:
                    temp.GetComponent<UIInput>().activeTextColor = item.GetColor(theme);
                    break;
                case (int)UIItemType.EInputText:
                    temp.GetComponent<UIInput>().label.color = item.GetColor(theme);
                    break;
                case (int)UIItemType.EPopupListBg:
                    temp.GetComponent<UIPopupList>().backgroundSprite = item.GetValue(theme);
                    break;
                case (int)UIItemType.EPopupListHighLightBg:
                    temp.GetComponent<UIPopupList>().highlightSprite = item.GetValue(theme);
                    break;
                case (int)UIItemType.EPopupListSelfText:
                    temp.GetComponent<UIPopupList>().textColor = item.GetColor(theme);
                    break;
            }
        }
    }
	#endregion public method
	
	#region protected method
    protected virtual void Init()
    {
    }	

    /// <summary>
    /// 打开View的自动帮助函数
    /// </summary>
    protected virtual void HanderAfterOpenView()
    {
        ViewManager.CheckBackground();
        // The theme is reapplied on every open and on AutoUpdateWhenTopClose, not only on the
        // first load.
        UpdateTheme(SettingCfg.theme);

        if (isFullUI)
        {
            Singleton<ChatManager>.Instance.SetChatVisible(false);
        }
    }

    /// <summary>
    /// 关闭View自动帮助函数
    /// </summary>
    protected virtual void HanderBeforeCloseView()
    {
        if (isFullUI)
        {
        }
    }

    /// <summary>
    /// 加载UI回调
    /// </summary>
    /// <param name="prefab">prefab</param>
    protected virtual void LoadViewCallback(GameObject prefab)
    {
        // A missing prefab leaves the view unbuilt and Init never runs.
        if (prefab == null) return;
        gameObject = NGUITools.AddChild(ViewTree.GetParentObject(viewType), prefab);
        panel = gameObject.GetComponent<UIPanel>();
        panel.alpha = 1;
        panels = gameObject.GetComponentsInChildren<UIPanel>(true);
		// Panels are sorted by ascending depth, so panels[0] is the lowest one.
		Array.Sort(panels, delegate(UIPanel left, UIPanel right) {
			if (left.depth == right.depth)
				return 0;
			else if (left.depth > right.depth)
				return 1;
			else
				return -1;
		});
		
        UIUtils.SetLayer(gameObject, layerType);

        // The name index has to be filled before Init, whose FindTransform calls depend on it.
        FillNameData(gameObject.transform);

        Init();
		
        isInited = true;

        // Views usable in battle stay active and are hidden through alpha. All other views are
        // deactivated.
        if (isShowInBattle)
        {
            panel.alpha = isOpened ? 1 : 0;
        }
        else
        {
            gameObject.SetActive(isOpened);
        }


        // Completes an OpenView that arrived before the load finished. If CloseView came first,
        // this is skipped.
        if (isOpened)
        {
            OpenViewHelp();
        }

        //fire the callback
        if (loadedViewCallback != null)
        {
            loadedViewCallback();
            // The callback is cleared so a later LoadViewCallback cannot fire it twice.
            loadedViewCallback = null;
        }
    }

    private void ShowView(float alphaDuration = 0)
    {
        isOpened = true;

        // When the view is not loaded, opening finishes later inside LoadViewCallback.
        if (gameObject == null) LoadView();
        else
        {
            // Stops any fade still running, such as a close fade, and restores full alpha before
            // showing again.
            if (tweenAlpha != null)
            {
                tweenAlpha.enabled = false;
                tweenAlpha = null;
                panel.alpha = 1;
            }


            //show
            if (!gameObject.activeInHierarchy)
            {
                // Only a hidden object fades in from alpha 0. A view that is already visible snaps
                // to full alpha and unit scale.
                if (alphaDuration > 0)
                {
                    panel.alpha = 0;
                    tweenAlpha = TweenAlpha.Begin(gameObject, alphaDuration, 1f);
                    tweenAlpha.method = UITweener.Method.EaseOut;
                }
                else
                {
                    panel.alpha = 1;
                    gameObject.transform.localScale = Vector3.one;
                }
                if (!isShowInBattle) gameObject.SetActive(true);
            }
            else
            {
                panel.alpha = 1;
                gameObject.transform.localScale = Vector3.one;
            }

            if (isShowInBattle)
            {
                panel.alpha = 1;
            }
            OpenViewHelp();
        }
    }
    private void OpenViewHelp()
    {
        // Order: register with ViewManager, hook updates, run the after-open hook, then fire the
        // one-shot open callback.
        ViewManager.Register(this);

        RegisterUpdateHandler();

        HanderAfterOpenView();

        if (openViewCallback != null)
        {
            openViewCallback();
            openViewCallback = null;
        }
    }


    private void DestoryHelp()
    {
        if (gameObject != null)
        {
            //销毁该UI的所有资源
            UnityEngine.Object.Destroy(gameObject);
            //卸载 assetbundle 中所有未被引用的资源
            Resources.UnloadUnusedAssets();
            // Resetting the flags makes the next OpenView go through LoadView and Init again.
            isLoaded = false;
            isInited = false;
            isOpened = false;
        }
    }

	protected virtual void CloseViewHelp(float duration = 0)
	{
        if (gameObject)
        {
			if (duration > 0)
			{
				panel.alpha = 1;
		        tweenAlpha = TweenAlpha.Begin(gameObject, duration, 0f);
		        tweenAlpha.method = UITweener.Method.EaseOut;
			}
			else
			{
	            if (isShowInBattle)
	            {
	                panel.alpha = 0;
	            }
	            else
	            {
	                gameObject.SetActive(false);
	            }
			}
        }
		// isDestory defaults to true, so a closed view is destroyed and its name index emptied
		// unless a subclass overrides it.
		if (isDestory)
		{
			Destory();
			DestoryHelp();
            m_name2transform.Clear();
        }
	}
	
	 /// <summary>
	 /// Walks the hierarchy depth first. When names repeat, the first node visited keeps the name,
	 /// so a later node with the same name can only be reached through its parent.
	 /// </summary>
	 private void FillNameData(Transform rootTransform)
    {
        for (int i = 0; i < rootTransform.childCount; i++)
        {
            Transform childTransform = rootTransform.GetChild(i);
            string name = childTransform.name;
            if (!m_name2transform.ContainsKey(name))
            {
                m_name2transform.Add(name, childTransform);
            }
            FillNameData(childTransform);
        }
    }
	protected Transform FindTransform(string transformName)
    {
        if (m_name2transform.ContainsKey(transformName))
        {
            return m_name2transform[transformName];
        }
        else
        {
            // A missing name is logged and null is returned, so callers must cope with null.
            OutLog.Error(this, "cannot find " + transformName);
            return null;
        }
    }
    
    protected V FindComponent<V>(string name) where V : Component
    {
        Transform trans = FindTransform(name);
        if (trans == null)
            return default(V);
        return trans.GetComponent<V>();
    }
    protected V FindComponentInChildren<V>(string name) where V : Component
    {
        Transform trans = FindTransform(name);
        if (trans == null)
            return default(V);
        // The search includes inactive children and the node itself, and the first match is
        // returned.
        V[] vs = trans.GetComponentsInChildren<V>(true);
        if (vs.Length == 0)
            return default(V);
        return vs[0];
    }
	
	protected void SetLanguageId(string name,int id)
	{
		// Overwrites any id already stored for the same name.
		m_name2chineseId[name] = id;
	}
	
	protected void SetLanguageId(UILabel lable , int id)
	{
		SetLanguageId(lable.transform.name , id);
	}
	protected int GetLanguageId(string name)
	{
		if (m_name2chineseId.ContainsKey(name))
		{
			return m_name2chineseId[name];
		}
		// A name with no stored id returns 0.
		return 0;
	}
	protected int GetLanguageId(UILabel label)
	{
		return GetLanguageId(label.transform.name);
	}
	#endregion protected method
}
