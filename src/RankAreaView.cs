/*
 * Lets the player choose which area's ranking to view. On open it reads the current area from
 * RankModel, builds one row per TAreaRank entry and moves the current area to the top. A row, the
 * mask and the close button all lead to ClickBtnClose, which stores the chosen area in RankModel,
 * clears the area ranking and closes.
 */
using System;
using System.Collections.Generic;

using Com.Net;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class RankAreaView : BaseView<RankAreaView>
{
    private int areaType;
    private List<string> areaList;

    /// <summary>
    /// Static so that the field initializer of listItemView can use it.
    /// </summary>
    public static float itemHeight = 75f;                   //ITEM间隔高度
	private ListItemView<RankAreaItem> listItemView= new ListItemView<RankAreaItem>(itemHeight, 0);
	private List<RankAreaItem> listBtnArea = new  List<RankAreaItem> ();

	private UIScrollView scrollView;
	private UILabel lblTitle;
	private Button viewMask;
	private Button btnClose;

	public override string prefabName {
		get {
			return "RankAreaView";
		}
	}

	public override bool isFullUI {
		get {
			return false; 
		}
	}

	public override bool isNeedShowBg {
		get {
			return false; 
		}
	}

	public override ViewType viewType {
		get {
			return ViewType.NormalView; 
		}
	}

	public override ViewLayer layerType {
		get {
			return ViewLayer.UI2;
		}
	}

    protected override void Init()
    {
        listItemView.SetClone(FindTransform("AreaItem").gameObject);

        scrollView = FindComponent<UIScrollView>("AreaList");
        lblTitle = FindComponent<UILabel>("LblTitle");
        viewMask = FindComponent<Button>("ViewMask");
        btnClose = FindComponent<Button>("BtnClose");
		lblTitle.text = TLanguage.GetContent(240682);

        viewMask.onClick = ClickBtnClose;
        btnClose.onClick = ClickBtnClose;
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // An empty province only triggers notice 240690; the list still opens.
        if(World.myInfo.lbsProvince ==  "")
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240690));
		
        areaType = Singleton<RankModel>.Instance.areaType;
        areaList = TAreaRank.GetAreaRankList();

        UpdateView();
        scrollView.ResetPosition();
	}

    protected override void HanderBeforeCloseView()
    {
       base.HanderBeforeCloseView();
    }

    public override void Destory()
    {	
        base.Destory();
        listItemView.Destory();
        listBtnArea.Clear();
    }

	public void UpdateView()
	{
		Dictionary<int,string> listStr = new Dictionary<int, string>();

		for (int i = 0; i < areaList.Count; i++) {
			RankAreaItem item = listItemView.GetWithActive (i);
			// Rows are set up only when first created; later opens reuse them with their earlier
			// text and index.
			if (i >= listBtnArea.Count) {	
                item.GetButton().onClick = ClickBtnClose;
                item.SetIndex(i);
                item.SetData(areaList[i]);
                listBtnArea.Add(item);
			}
		}
        
        UpdateItemPos();

	}

    /// <summary>
    /// 导前地区排在第一个
    /// </summary>
    private void UpdateItemPos ()
    {
        // Slot 0 is reserved for the current area, and the others fill slots 1, 2, ... in list
        // order. With areas 1-4 and current area 3, areas 1, 2 and 4 take slots 1, 2 and 3.
        int positionIndex = 0;
        int myArea = Singleton<RankModel>.Instance.areaType;
        for (int i = 0; i < listBtnArea.Count; i++) {
            if (listBtnArea[i].itemAreaType == myArea)
                listBtnArea[i].SetPosByIndex(0);
            else
            {
                positionIndex++;
                listBtnArea[i].SetPosByIndex(positionIndex);
            }
        }
    }

    private void ClearView()
    {
        if(Singleton<RankView>.Instance.isOpened)
            Singleton<RankView>.Instance.ResetAreaRank();

        // Clears the cached ranking list at index 0 on every close.
        Singleton<RankModel>.Instance.listRankVo[0].Clear();
        scrollView.ResetPosition();
    }
    #region 按钮事件
    private void ClickBtnClose(GameObject go)
    {
        for (int i = 0; i < listBtnArea.Count; i++)
        {
            // Only a row match changes areaType. The mask and close button keep the value read on
            // open, so closing without choosing leaves the area as it was.
            if (go == listBtnArea[i].transform.gameObject)
            {
                areaType = listBtnArea[i].itemAreaType;
            }
        }
        OutLog.Debug(null, "OUTLOG AREATYPE CHANGE TO : " + areaType + " " + TData<TAreaRank>.GetData(areaType).rank_list);

        // Notice 240683 shows only when the area actually changed, but the list is cleared either
        // way.
        if (areaType != Singleton<RankModel>.Instance.areaType)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240683));
        Singleton<RankModel>.Instance.areaType = areaType;
        ClearView();
        CloseView();

    }
    #endregion
}
