/*
 * Holds the widget references and fixed settings for a family screen that shows either the
 * player's own family or another one, along with its invite list, fans list, level panel and
 * rename panel. Init in the other part of the class fills these fields. The property overrides
 * tell the base view which prefab to load and how to layer and present it.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;

public partial class FamilyMainView : BaseView<FamilyMainView>
{
	/// <summary>
	/// Sets how many member head slots Init creates and UpdateMemberHead fills; the prefab needs
	/// matching objects named GoMemberHead0 upward.
	/// </summary>
	private const int MAX_MEMBERS = 5; 
	private GameObject m_goFMView;
	private Button m_btnMain;
	private Button m_btnMember;
	private Button m_btnNotice;
	private Button m_btnFocusTab;       //家族互相关注用的按钮
	private TwoStatusTabBtnList m_tblTab;
	private GameObject m_goNoticeMark;
    private UILabel m_lblFName;
    private UILabel m_lblFId;

    private UILabel m_lblFamilyDesc;
    private UIInput m_inputFamilyDesc;

    private Button m_btnFlag;
    private Button m_btnSearch;
    private Button m_btnEditName;

    private UISprite m_spFlag;
    private UISprite m_spLevel;
    private UILabel m_lblAllCup;
    private UILabel m_lblRank;
    private UILabel m_lblCurCup;
    private UILabel m_lblMember;
    private UILabel m_lblFans;

    private UILabel m_lblOMember;      //非我的家族
    private UILabel m_lblOFans;

    private GameObject m_goMyFamily;
    private GameObject m_goOtherFamily;

    /// <summary>
    /// Filled once in Init in slot order, so index n always pairs with majorMembers[n]; emptied in
    /// Destory.
    /// </summary>
    private List<FamilyMemberHead> listMemberHead = new List<FamilyMemberHead>();
    private Button m_btnQc;
    private Button m_btnInvite;
    private Button m_btnQuit;
    private Button m_btnFocus;
    private Button m_btnApply;

    private Button m_btnLevel;
    private Button m_btnMembers;
    private Button m_btnCup;
    private Button m_btnFans;
    private Button m_btnFamilyWar;

    private GameObject m_goInviteView;
    private Button m_btnCloseInvite;
    private Button m_btnInviteAll;

    private Transform itemInviteParent;
    private UIScrollView scrollViewInvite;
    private GameObject itemInviteClone;
    /// <summary>
    /// Its ItemList is walked by UpdateVIPName to refresh names after VIP names arrive.
    /// </summary>
    private ItemListView<FamilyPlayerData, FamilyInviteItem> itemInviteList;
    private GameObject m_goInviteEmpty;

    private GameObject m_goFansListView;
    private Button m_btnCloseFans;

    private Transform itemFansParent;
    private UIScrollView scrollViewFans;
    private GameObject itemFansClone;
    /// <summary>
    /// Reuses FamilyInviteItem as its row type, so the same name refresh applies to fan rows.
    /// </summary>
    private ItemListView<FamilyPlayerData, FamilyInviteItem> itemFansList;
    private GameObject m_goFansEmpty;

    //升级面板
    private GameObject m_goFamilyLv;
    private UISprite m_spFLIcon;
    private UILabel m_lblFLLevel;
    /// <summary>
    /// Shows total cups against the next level's requirement, clamped to 1 in ShowFamilyLevelView.
    /// </summary>
    private UISlider m_sliderCup;
    private Button m_btnFLClose;


    //修改名称面板
    private GameObject m_goFamilyEditName;

    private GameObject m_goENShow;
    private GameObject m_goENEdit;
    private Button m_btnENShowEdit;
    private Button m_btnENEditDo;
    private UIInput m_inputFname;
    private UILabel m_lblLastFname;
    private UILabel m_lblCostNum;
    private UILabel m_lblHaveNum;

    public override string prefabName
    {
        // The base view loads the prefab by this name, so it must match the asset.
        get { return "FamilyMainView"; }
    }

    public override bool isFullUI
    {
        get { return true; }
    }

    public override bool isNeedShowBg
    {
        get { return true; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }
}
