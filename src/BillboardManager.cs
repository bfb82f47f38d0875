#region 模块信息
// ==========================================
// 模块名：BillboardManager
// ==========================================
#endregion

using System;
using System.Collections.Generic;
using Com.Core;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// 头顶角色信息
/// </summary>
public class BillboardManager
{
    /// <summary>
    /// Lazily created on first read of Instance; creating it runs the constructor, which subscribes
    /// AddBillboard and UpdateTheme to game events.
    /// </summary>
    private static volatile BillboardManager instance = null;
    /// <summary>
    /// Active billboards. The local player's head is keyed by sceneId, while every other entity's
    /// head is keyed by its id, so lookups must use the same key choice as
    /// UpdateBillboardPos(EntitySnake).
    /// </summary>
    private Dictionary<ulong, PlayerHead> billboardDic = new Dictionary<ulong, PlayerHead>();
    /// <summary>
    /// Idle heads waiting for reuse. GetBillboard drains this queue and RemoveBillboard refills it,
    /// so a head object is never destroyed once created.
    /// </summary>
    private Queue<PlayerHead> billboardPool = new Queue<PlayerHead>(); 
    /// <summary>
    /// Template cloned for every head. It stays null until LoadResCallback runs, and both
    /// PreloadRes and AddBillboard check it to know whether the view has been loaded.
    /// </summary>
    private GameObject cloneHead;
    /// <summary>
    /// Starts as the parent slot for the loaded view. LoadResCallback then replaces it with the
    /// instantiated view, so every head cloned later is parented under that view instance.
    /// </summary>
    public GameObject slotBillboard;
    /// <summary>
    /// RelatedCamera turns an entity's world position into a screen point. ViewCamera turns that
    /// screen point back into a world position on the billboard layer. UpdateBillboardPos(ulong,
    /// ...) does nothing while either camera is null.
    /// </summary>
    public Camera RelatedCamera;
    public Camera ViewCamera;
    /// <summary>
    /// The local player's head. It is registered under the player's sceneId and is replaced each
    /// time a Myself entity is added.
    /// </summary>
    private PlayerHead myBillboard;
    //缓存的屏幕外坐标，方便执行对象池的逻辑
    private Vector3 farPos = new Vector3(5000, 5000, 0);
    public static BillboardManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BillboardManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Both listeners are added only here, so the singleton must exist before a Snake_CanMove or
    /// Update_Theme event fires, or that event is missed.
    /// </summary>
    protected BillboardManager()
    {
        EventDispatcher.AddEventListener<EntitySnake>(GameEvent.Snake_CanMove, AddBillboard);
        EventDispatcher.AddEventListener<ThemeType>(GameEvent.Update_Theme, UpdateTheme);
    }

    /// <summary>
    /// Returns at once once the template exists. Otherwise it loads the view asynchronously from an
    /// asset bundle or synchronously through ResManager, and both routes end in LoadResCallback.
    /// </summary>
    public void PreloadRes()
    {
        if (cloneHead != null) return;
        string path;
        if (AppStart.UseAssetbundle)
        {
            path = "BillboardView.assetbundle";
            AssetManager.Instance.LoadAsset<GameObject>(path, LoadResCallback, "BillboardView");
        }
        else
        {
            path = "AssetBundle/UI/BillboardView";
            LoadResCallback(ResManager.Instance.Load(path) as GameObject);
        }
    }

    /// <summary>
    /// Instantiates the loaded view under slotBillboard on layer UI2 and takes its "Head" child as
    /// the template. It then pre-fills the pool with aiRobotNum + 2 heads; for example, 10 robots
    /// gives 12 pooled heads. Those heads carry id 0 and the name "billboard" until AddBillboard
    /// overwrites them.
    /// </summary>
    private void LoadResCallback(GameObject go)
    {
        GameObject goInstance = UnityEngine.Object.Instantiate(go) as GameObject;
        goInstance.transform.parent = slotBillboard.transform;
        goInstance.transform.localPosition = new Vector3(0, 0, 0);
        goInstance.transform.localScale = Vector3.one;
        goInstance.SetActive(true);
        goInstance.layer = LayerMask.NameToLayer("UI2");
        slotBillboard = goInstance;
        cloneHead = goInstance.transform.Find("Head").gameObject;
        cloneHead.SetActive(true);
        GameObject.DontDestroyOnLoad(cloneHead);

        //preload billboard for pool
        EntityUtils.HideObjByPos(cloneHead);
        for (int i = 0; i < World.cfg.aiRobotNum + 2; i++)
        {
            PlayerHead go2 = InitBillboard(0, "billboard", "", 0, 0, 0);
            billboardPool.Enqueue(go2);
        }
    }

    /// <summary>
    /// Reuses a pooled head when one exists and builds a new one otherwise. The identity arguments
    /// are used only for a new head, so callers must Reset the result and set its id, camp, name
    /// and location themselves. The head is parked at farPos until its first UpdatePos.
    /// </summary>
    private PlayerHead GetBillboard(ulong id, string name, string location, byte camp, int achieveId, int achieveLvl)
    {
        PlayerHead go;
        if (billboardPool.Count > 0)
            go = billboardPool.Dequeue();
        else
            go = InitBillboard(id, name, location, camp, achieveId, achieveLvl);
        go.gameObject.transform.localPosition = farPos;
        return go;
    }
    /// <summary>
    /// Clones the template under the current view, hides it and parks it at farPos. PlayerHead's
    /// constructor then fills its labels from the arguments.
    /// </summary>
    private PlayerHead InitBillboard(ulong id, string name, string location, byte camp, int achieveId, int achieveLvl)
    {
        GameObject go = UnityEngine.Object.Instantiate(cloneHead) as GameObject;
        go.transform.parent = slotBillboard.transform;
        EntityUtils.HideObjByPos(go);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = farPos;
        go.layer = LayerMask.NameToLayer("UI2");
        go.name = name;
        PlayerHead head = new PlayerHead(id, name, location, camp, achieveId, achieveLvl, go);
        head.gameObject.SetActive(true);
        return head;
    }

    /// <summary>
    /// Copies the keys first and then recolours each name label with UpdateNameColor.
    /// </summary>
    public void UpdateTheme(ThemeType theme)
    {
        var keys = new List<ulong>();
        foreach (ulong key in billboardDic.Keys)
        {
            keys.Add(key);
        }
        foreach (ulong key in keys)
        {
            billboardDic[key].UpdateNameColor();
        }
    }

	/// <summary>
	/// Does nothing until the template is loaded. For the local player, any previous own head goes
	/// back to the pool, a fresh head is registered under sceneId and it is positioned at once from
	/// World.myself. For other entities, a head is made only when the scene contains the id; an
	/// entity that already has a head just has it reactivated, so repeated events never create
	/// duplicates.
	/// </summary>
	public void AddBillboard(EntityParent entity)
	{
        if (cloneHead == null) return;
	    if (entity.type == EntityType.Myself)
	    {
            if (myBillboard != null)
            {
                RemoveBillboard(myBillboard.entityId);
            }
            myBillboard = GetBillboard(entity.id, entity.name, entity.location, entity.camp, entity.achieveId, entity.achieveLvl);
            myBillboard.Reset();
            // entityId must be set before UpdateCamp, because UpdateCamp works out the
            // relationship from entityId and camp.
            myBillboard.entityId = entity.sceneId;
            myBillboard.UpdateCamp(entity.camp);
            myBillboard.UpdateName(entity.name);
            myBillboard.UpdateLocation(entity.location);
            myBillboard.UpdateLocationImg(entity.achieveId, entity.achieveLvl);
            myBillboard.gameObject.name = entity.name;
            myBillboard.gameObject.SetActive(true);
            billboardDic[entity.sceneId] = myBillboard;

            UpdateBillboardPos(World.myself);
	    }
        else if (SceneManager.Instance.ContainInScene(entity.id))
        {
            if (!billboardDic.ContainsKey(entity.id))
            {
                PlayerHead head = GetBillboard(entity.id, entity.name, entity.location, entity.camp, entity.achieveId, entity.achieveLvl);
                head.Reset();
                // Same order as for the local player: set the id first so that UpdateCamp colours
                // the name for this entity.
                head.entityId = entity.id;
                head.UpdateCamp(entity.camp);
                head.UpdateName(entity.name);
                head.UpdateLocation(entity.location);
                head.UpdateLocationImg(entity.achieveId, entity.achieveLvl);
                head.gameObject.name = entity.name;
                head.gameObject.SetActive(true);
                billboardDic[entity.id] = head;
            }
            else
            {
                billboardDic[entity.id].gameObject.SetActive(true);
            }
        }
	}

    /// <summary>
    /// Ignores unknown ids. The head stays active as a GameObject but is reset, moved to farPos and
    /// queued for reuse.
    /// </summary>
    public void RemoveBillboard(ulong entityId)
    {
        if (billboardDic.ContainsKey(entityId))
        {
            PlayerHead head = billboardDic[entityId];
            head.Reset();
            head.gameObject.transform.localPosition = farPos;
            lock (billboardPool)
            {
                billboardPool.Enqueue(head);
            }
            billboardDic.Remove(entityId);
        }
    }

    /// <summary>
    /// Both branches add the key, so every billboard, the player's own included, goes back to the
    /// pool.
    /// </summary>
    public void RemoveAllOther()
    {
        var keys = new List<ulong>();
        foreach (ulong key in billboardDic.Keys)
        {
            if (myBillboard != null)
            {
                keys.Add(key);
            }
            else
                keys.Add(key);
        }
        foreach (ulong key in keys)
        {
            RemoveBillboard(key);
        }
        // Cleared so that the next Myself add does not try to remove a head that is already
        // pooled.
        myBillboard = null;
    }

    /// <summary>
    /// Does nothing when billboards are hidden by GM config. An entity other than the local player
    /// that has no head gets one lazily, but only when it has a controller, can start moving and is
    /// alive; that call adds the head without positioning it. Known heads move only while the
    /// entity is on screen or free view is on, and the location row shows only when statLength
    /// exceeds showLocationStatLength.
    /// </summary>
    public void UpdateBillboardPos(EntitySnake entity)
    {
        if (GmCfg.isHideBillboard) return;
        ulong id = (entity.type == EntityType.Myself ? entity.sceneId : entity.id);

        if (!billboardDic.ContainsKey(id) && entity.type != EntityType.Myself)
        {
            if (entity.controller != null && entity.canStartMove && !entity.isDead)
            {
                AddBillboard(entity);
            }
        }
        else if (EntityUtils.CheckPosInScreen(entity.pos) || Singleton<WatchManager>.Instance.IsFreeView)
        {
            UpdateBillboardPos(id, entity.pos, entity.statLength > World.cfg.showLocationStatLength);
        }
    }

    public void UpdateBillboardPos(ulong id, Vector3 pos, bool showLocation)
    {
        if (GmCfg.isHideBillboard) return;

        if (billboardDic.ContainsKey(id) && ViewCamera != null && RelatedCamera != null)
        {
            // Projects the entity to screen space through RelatedCamera and back to world space
            // through ViewCamera, so the head lines up over the entity as seen by the billboard
            // camera.
            pos = ViewCamera.ScreenToWorldPoint(RelatedCamera.WorldToScreenPoint(pos));
            billboardDic[id].UpdatePos(pos, showLocation);
        }
    }

    /// <summary>
    /// PlayerHead.UpdateHpSlider has an empty body, so this only checks that the id has a head.
    /// </summary>
    public void UpdateBillboardHp(ulong id, float value)
    {
		if (billboardDic.ContainsKey(id))
		{
			billboardDic[id].UpdateHpSlider(value);
		}
    }

    public void UpdateBillboardCamp(ulong id, byte camp)
    {
		if (billboardDic.ContainsKey(id))
		{
			billboardDic[id].UpdateCamp(camp);
		}
    }

    public void UpdateBillboardName(ulong id, string name)
    {
		if (billboardDic.ContainsKey(id))
		{
			billboardDic[id].UpdateName(name);
		}
    }
 
    public void UpdateBillboardLocation(ulong id, string location)
    {
		if (billboardDic.ContainsKey(id))
		{
			billboardDic[id].UpdateLocation(location);
		}
    }

    public void UpdateBillboardAchieve(ulong id, int achieveId, int achieveLvl)
    {
        if (billboardDic.ContainsKey(id))
        {
            billboardDic[id].UpdateLocationImg(achieveId, achieveLvl);
        }
    }

	/// <summary>
	/// Only a false value has an effect, hiding the head; true changes nothing.
	/// </summary>
	public void UpdateBillboardHeadActive(ulong id, bool active)
	{
		if (billboardDic.ContainsKey(id))
		{
			billboardDic[id].SetHeadActive(active);
		}
	}
}

/// <summary>
/// Wraps one head object: a name label plus a location group holding a label and an icon. It keeps
/// its own camp, name and relationship so that the name can be redrawn when any of them changes.
/// </summary>
public class PlayerHead
{
    public ulong entityId;
    public GameObject gameObject;
	public GameObject slotHead;
    private GameObject goLocation = null;
    /// <summary>
    /// Captured once in the constructor so that Reset can put the location group back after it has
    /// moved.
    /// </summary>
    private Vector3 locationLocalPos;
    /// <summary>
    /// Set only by UpdateCamp from entityId and camp, and read by UpdateNameColor.
    /// </summary>
    private Relationship headType;
    private byte camp;
    private string name;

    private UISprite imgLocation;
    private UILabel lblName;
    private UILabel lblLocation;
    private UILabel lblTip;
    protected TweenAlpha tweenAlpha;
    
    /// <summary>
    /// Records whether the location group was last shown, so that ShowLocation calls ActiveByPos
    /// only when the state changes.
    /// </summary>
    private bool showLocation;

    /// <summary>
    /// Finds the children by fixed paths. UpdateName runs before UpdateCamp, so the first colouring
    /// uses the default headType; UpdateCamp then works out the real relationship and redraws the
    /// name.
    /// </summary>
    public PlayerHead(ulong id, string name, string location, byte camp, int achieveId, int achieveLvl, GameObject go)
    {
        entityId = id;
        this.camp = camp;
        this.name = name;
        gameObject = go;
		slotHead = gameObject;
        goLocation = go.transform.FindChild("GoLocation").gameObject;
        locationLocalPos = goLocation.transform.localPosition;
        lblName = (UILabel)go.transform.FindChild("LblName").GetComponent<UILabel>();
        lblLocation = (UILabel)go.transform.FindChild("GoLocation/LblLocation").GetComponent<UILabel>();
        imgLocation = (UISprite)go.transform.FindChild("GoLocation/ImgLocation").GetComponent<UISprite>();
        UpdateName(name);
        UpdateLocation(location);
        UpdateLocationImg(achieveId, achieveLvl);
        UpdateCamp(camp);
        
    }

    /// <summary>
    /// Puts the location group back at its captured position and hides it. AddBillboard and
    /// RemoveBillboard run this on every head taken from or returned to the pool.
    /// </summary>
    public void Reset()
    {
        goLocation.transform.localPosition = locationLocalPos;
        EntityUtils.ActiveByPos(goLocation, false);
        showLocation = true;
    }

    public void UpdatePos(Vector3 pos, bool showLbs)
    {
        gameObject.transform.position = pos;
        // Free view always hides the location row, whatever the caller asked for.
        if (Singleton<WatchManager>.Instance.IsFreeView)
            showLbs = false;
        ShowLocation(showLbs);
    }


    private void ShowLocation(bool showLbs)
    {
        if (showLbs)
        {
            if (!showLocation)
            {
                EntityUtils.ActiveByPos(goLocation, true);
                showLocation = true;
            }
        }
        else
        {
            if (showLocation)
            {
                EntityUtils.ActiveByPos(goLocation, false);
                showLocation = false;
            }
        }
    }
    
    public void UpdateHpSlider(float value)
    {
		//暂时不用这个了
    }

    public void SetHeadActive(bool active)
    {
        if (!active)
        {
            EntityUtils.HideObjByPos(slotHead);
        }
    }
 
    public void UpdateName(string name)
    {
        this.name = name;
        UpdateNameColor();
    }

    /// <summary>
    /// With camp 0, the name is green for Myself and blue for Friend or Enemy; any other
    /// relationship leaves the text as it was. With a team camp, an enemy's name gets a fixed
    /// colour and a blue team tag, and everyone else gets a green name and a green tag. Team
    /// activity and match modes show the name alone. Other modes prefix the tag; for example, camp
    /// 3 in another mode renders "[&lt;team 3 name&gt;]" followed by the name.
    /// </summary>
    public void UpdateNameColor()
    {
        if (lblName)
        {
            if (camp == 0)
            {
                switch (headType)
                {
                    case Relationship.Myself:
                        lblName.text = ColorUtils.GetColorStr(name, TUITheme.GetColorStr(ColorType.Green));
                        break;
                    case Relationship.Friend:
                        lblName.text = ColorUtils.GetColorStr(name, TUITheme.GetColorStr(ColorType.Blue));
                        break;
                    case Relationship.Enemy:
                        lblName.text = ColorUtils.GetColorStr(name, TUITheme.GetColorStr(ColorType.Blue));
                        break;
                }
            }
            else
            {
                string name1, name2;
                switch (headType)
                {
                    case Relationship.Enemy:
                        name1 = ColorUtils.GetColorStr(name, "[ff4e00]");
                        name2 = ColorUtils.GetColorStr("[" + TData<TTeam>.GetData(camp).name + "]",
                                                       TUITheme.GetColorStr(ColorType.Blue));
                        break;
                    default:
                        name1 = ColorUtils.GetColorStr(name, TUITheme.GetColorStr(ColorType.Green));
                        name2 = ColorUtils.GetColorStr("[" + TData<TTeam>.GetData(camp).name + "]",
                                                       TUITheme.GetColorStr(ColorType.Green));
                        break;
                }

                if(Singleton<FightModel>.Instance.mode ==  FightMode.TeamActivity || Singleton<FightModel>.Instance.mode == FightMode.Match)
                    lblName.text = name1;
                else
                    lblName.text = name2 + name1;
            }
        }
    }

    /// <summary>
    /// Sets the text and then hides the whole location group; it appears again only through a later
    /// ShowLocation(true) from UpdatePos.
    /// </summary>
    public void UpdateLocation(string location)
    {
        if (lblLocation == null) return;
        lblLocation.text = location;
        HideLocation();
    }

    /// <summary>
    /// An achievement sprite is shown at 35x35 only when both the id and the level are non-zero,
    /// and the level indexes image_fight. Otherwise a 20x20 default sprite is shown.
    /// </summary>
    public void UpdateLocationImg(int aid, int level)
    {
        if (aid != 0 && level != 0)
        {
            imgLocation.width = 35;
            imgLocation.height = 35;
            imgLocation.spriteName = TData<TAchievement>.GetData(aid).image_fight[level];
        }
        else
        {
            imgLocation.width = 20;
            imgLocation.height = 20;
            imgLocation.spriteName = "flag_china";
        }
        // Places the icon left of the label with a gap of 2. With a label 100 wide and a 35 wide
        // icon, integer halves give x = -(50 + 17 + 2) = -69, and y is minus half the label
        // height.
        imgLocation.transform.localPosition = new Vector3(-(lblLocation.width / 2 + imgLocation.width / 2 + 2), -(lblLocation.height / 2), 0);
    }

    private void HideLocation()
    {
		EntityUtils.HideObjByPos(goLocation);
        showLocation = false;
    }

    /// <summary>
    /// Works out the relationship again, redraws the coloured name text and sets the label tint to
    /// white for every relationship.
    /// </summary>
    public void UpdateCamp(byte camp)
    {
        this.camp = camp;
        headType = EntityUtils.GetRelationship(entityId, camp);
        UpdateName(name);
        //暂时不用这个头部面板颜色，显示灰色会很难看
        switch (headType)
        {
            case Relationship.Myself:
                lblName.color = Color.white;
                break;
            case Relationship.Friend:
                lblName.color = Color.white;
                break;
            case Relationship.Enemy:
                lblName.color = Color.white;
                break;
        }
    }

}
