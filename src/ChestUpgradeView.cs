/*
 * Shows a two-column grid of team snake types and a popup that previews one type's snake model at
 * a chosen level, paged by drag. Init wires the buttons, finds the layout nodes, converts two UI
 * anchor points into world positions in the snake camera, asks UISnakeManager for a controller
 * through a callback, and subscribes to hide and drag events that Destory unsubscribes. Opening
 * the view asks ChestControl for the team snake level list, and UpdateSnakeView and
 * UpdateSnakeLevel are the public refresh entry points. ShowTeamSnakeModel and DragOutHandle set
 * curType and curLevel, and UpdateSnakeModelView then brings the page dots, name label and model
 * into line with them.
 */
using Com.Data;
using Com.Net;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class ChestUpgradeView : BaseView<ChestUpgradeView>
{
    /// <summary>
    /// Grid layout for the type items: column is index % COL_NUM and row is index / COL_NUM, each
    /// scaled by GAP_X and GAP_Y. For example, index 3 gives column 1 and row 1, so local position
    /// (460, -280, 0).
    /// </summary>
    const int COL_NUM = 2;
    const float GAP_X = 460;
    const float GAP_Y = -280;

    UILabel lblQuqiNum;
    Button btnQuqiAdd;
    Transform itemParent;
    UIScrollView scrollView;
    GameObject itemClone;

    List<ChestTSnakeItem> itemList = new List<ChestTSnakeItem>();

    GameObject goTeamSnakeModel;

    Button btnCloseTs;
    UILabel lblTsTitle;
    UILabel lblTsDesc;

	TwoStatusTabBtnList twsPoints;		// 滚动点

    Transform m_trModelSceneBg;
    Transform m_trModelSceneBg1;

    GameObject m_goSnake;
    GameObject m_goLeftPoint;
	GameObject m_goRightPoint;
    Camera m_camSnake;

    /// <summary>
    /// World points in the snake camera's space. They are computed once in Init from the left and
    /// right anchor objects and passed to the controller on every model update.
    /// </summary>
    Vector3 startPos = Vector3.zero;
    Vector3 endPos = Vector3.right;

    int curType = 1;            // 选择查看的队伍类型
    int curLevel = 1;           // 选择查看的队伍等级

    /// <summary>
    /// Set only inside the CreateSnake callback. ClickCloseTs, HanderBeforeCloseView and
    /// InitSnakeModel call it directly, so they depend on that callback having already run.
    /// </summary>
    UISnakeController controller;

    public override string prefabName
    {
        get { return "ChestUpgradeView"; }
    }

    public override bool isFullUI
    {
        get { return false; }
    }

    public override bool isNeedShowBg
    {
        get { return false; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    protected override void Init()
    {
        FindComponent<Button>("BtnDesc").onClick = ClickDesc;
        btnQuqiAdd = FindComponent<Button>("BtnQuqiAdd");
        btnQuqiAdd.onClick = ClickQuqiAdd;

        lblQuqiNum = FindComponent<UILabel>("LblQuqiNum");
        
        itemParent = FindTransform("TSnakeRoot");
        scrollView = FindComponent<UIScrollView>("TSnakeList");
        itemClone = FindTransform("TSnakeItem").gameObject;
        itemClone.SetActive(false);

        goTeamSnakeModel = FindTransform("GoSnakeModel").gameObject;
        // The popup background gets a ChestTsnakeDrag component added at runtime, and the popup
        // starts hidden.
        FindTransform("ImgTsBg").gameObject.AddComponent<ChestTsnakeDrag>();
        goTeamSnakeModel.SetActive(false);

        btnCloseTs = FindComponent<Button>("BtnCloseSM");
		btnCloseTs.label.text = TLanguage.GetContent(240044);
		btnCloseTs.onClick = ClickCloseTs;
	    FindComponent<Button>("ImgMask").onClick = ClickCloseTs;

        FindComponent<UILabel>("LblTitle").text = TLanguage.GetContent(241268);
        lblTsDesc = FindComponent<UILabel>("LblSnakeName");

        twsPoints = FindComponent<TwoStatusTabBtnList>("GoPagePoint");

	    m_trModelSceneBg = FindTransform("ModelSceneBg");
	    m_trModelSceneBg1 = FindTransform("ModelSceneBg1");

        m_goLeftPoint = FindTransform("GoLeftPoint").gameObject;
	    m_goRightPoint = FindTransform("GoRightPoint").gameObject;

        m_camSnake = FindComponent<Camera>("camera_snake");

	    // Maps each anchor from the UI2 camera to screen space and then into the snake camera's
	    // world, so the model spans the same on-screen area as the two anchors. This happens only
	    // once, at Init.
	    startPos = m_camSnake.ScreenToWorldPoint(World.cameraUI2.WorldToScreenPoint(m_goLeftPoint.transform.position));
	    endPos = m_camSnake.ScreenToWorldPoint(World.cameraUI2.WorldToScreenPoint(m_goRightPoint.transform.position));

        // The controller arrives asynchronously through this callback and stays null until the
        // callback runs.
        Singleton<UISnakeManager>.Instance.CreateSnake(FindTransform("snakeSlot"), ViewLayer.UIModel, (UISnakeController con) =>
        {
            controller = con;
        });

        // These two listeners are removed in Destory and must stay paired with that removal.
        EventDispatcher.AddEventListener<bool>(GameEvent.Hide_Fx_View, HideSnakeModel);
        EventDispatcher.AddEventListener<bool>(GameEvent.DragOut_Event,DragOutHandle);
    }

    public override void Destory()
    {
        base.Destory();
		
		itemList.Clear();
        EventDispatcher.RemoveEventListener<bool>(GameEvent.Hide_Fx_View, HideSnakeModel);
        EventDispatcher.RemoveEventListener<bool>(GameEvent.DragOut_Event, DragOutHandle);
	    
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Only requests the level list here. The reply is handled outside this class, and the grid
        // is filled through UpdateSnakeView.
        Singleton<ChestControl>.Instance.GetTeamSnakeLevelList();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        controller.Hide();
    }

    /// <summary>
    /// A true argument always hides the snake camera. A false argument re-enables it only while
    /// this view's gameObject is active, so a hidden view does not bring its camera back.
    /// </summary>
    void HideSnakeModel(bool isInTeam)
    {
        if (m_camSnake == null)
            return;

        if (isInTeam)
        {
            m_camSnake.gameObject.SetActive(!isInTeam);
        }
        else
        {
            if (gameObject.activeSelf)
            {
                m_camSnake.gameObject.SetActive(!isInTeam);
            }
        }
    }

    void ClickDesc(GameObject go)
    {
        Singleton<CommonDescView>.Instance.ShowDescView(241275, 241276);
    }

    void ClickQuqiAdd(GameObject go)
    {

    }

    void ClickCloseTs(GameObject go)
    {
        goTeamSnakeModel.SetActive(false);
        controller.Hide();
    }

    public void UpdateQuqiNum()
    {
        // Returns silently until the view is both opened and loaded, because the labels do not
        // exist before that.
        if(!isOpened || !isLoaded)
            return;

        if (gameObject == null)
            return;

        lblQuqiNum.text = World.myInfo.quqi.ToString();
    }

    public void UpdateSnakeView()
    {
        if (!isOpened || !isLoaded)
            return;

        if (gameObject == null)
            return;

        // Reuses item objects: it instantiates only when there are more types than items, and
        // hides any surplus. For example, 5 items followed by 3 types leaves items 3 and 4
        // inactive but kept for later.
        List<int> types = TGroupteamPlayer.GetAllType();
        int cnt = types.Count;
        ChestTSnakeItem item;
        for(int i=0;i<cnt;i++)
        {
            if (i >= itemList.Count)
            {
                int t = i % COL_NUM;
                int l = i / COL_NUM;

                GameObject go = GameObject.Instantiate(itemClone) as GameObject;
                go.SetActive(true);
                go.transform.parent = itemParent;
                go.transform.localPosition = new Vector3(GAP_X * t, GAP_Y * l, 0);
                go.transform.localScale = Vector3.one;

                item = new ChestTSnakeItem(go);
                itemList.Add(item);
            }

            item = itemList[i];
            item.SetActive(true);
            item.SetData(types[i]);
        }
        for (int i = cnt; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
        // The scroll view is reset after the content changes, so the list starts from the top.
        scrollView.ResetPosition();
        scrollView.UpdatePosition();
    }

    /// <summary>
    /// Refreshes only the items that already exist. It has no opened/loaded guard and does nothing
    /// before the first UpdateSnakeView.
    /// </summary>
    public void UpdateSnakeLevel()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].UpdateView();
        }
    }

    public void ShowTeamSnakeModel(int type)
    {
        goTeamSnakeModel.SetActive(true);
        
        curType = type;
        // Previews the next level: the owned level is incremented unless it is already the type's
        // maximum. For example, owned 2 with max 5 shows 3, and owned 5 shows 5.
        curLevel = Singleton<ChestModel>.Instance.GetTeamSnakeLevel(type);
        if (curLevel < TGroupteamPlayer.GetMaxLevelByType(type))
            curLevel++;

        UpdateSnakeModelView();
    }

    /// <summary>
    /// A left drag raises the level and a right drag lowers it, clamped by the literal bounds 1 and
    /// 5. The view re-renders even when the level did not change.
    /// </summary>
    void DragOutHandle(bool isDragLeft)
    {
        if (isDragLeft)
        {
            if (curLevel < 5)
                curLevel++;
        }
        else
        {
            if (curLevel > 1)
                curLevel--;
        }
        UpdateSnakeModelView();
    }

    public void UpdateSnakeModelView()
    {
		// Page dots are zero-based, so level 1 selects dot 0.
		twsPoints.SetCurrentDownButton(curLevel-1);
		
        TGroupteamPlayer grpData = TGroupteamPlayer.GetDataByTypeAndLevel(curType, curLevel);
        lblTsDesc.text = grpData.name;

        InitSnakeModel();
    }

    public void InitSnakeModel()
    {                
        // Looks up the same type/level row again and resolves its playerId to a TPlayer. It then
        // passes that player, ChestModel's curStabType and the two anchor world points to the
        // controller.
        controller.UpdateModel(Singleton<ChestModel>.Instance.curStabType, TData<TPlayer>.GetData(TGroupteamPlayer.GetDataByTypeAndLevel(curType, curLevel).playerId), startPos, endPos, true);
    }
}
