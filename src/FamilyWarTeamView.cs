/*
 * Shows the members of the currently opened family-war team in a popup and, for the family head
 * viewing their own team, adds a dissolve button. On open it reads FamilyWarModel's member list,
 * fills an ItemListView of WarMemberItem rows, sends those pids for head updates and a VIP-name
 * request, and toggles an empty-list placeholder. When Receive_VIP_Name fires, every row rewrites
 * its name label; that listener is added in Init and removed in Destory. Each row shows head,
 * grade stars, sex icon and name, and lets the team leader remove other members or open a member's
 * profile.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// 家族战：战队（成员列表）
/// </summary>
public class FamilyWarTeamView : BaseView<FamilyWarTeamView>
{
    private Button m_btnClose;

    /// <summary> 解散 </summary>
    private Button m_btnDissolve;

    /// <summary> 成员 </summary>
    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private ItemListView<WarTeamMemberData, WarMemberItem> itemListNew;

    private GameObject m_goEmpty;

    public override string prefabName
    {
        get { return "FamilyWarTeamView"; }
    }

    public override bool isFullUI
    {
        get { return false; }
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


    protected override void Init()
    {
        m_btnClose = FindComponent<Button>("BtnClose");
        m_btnClose.onClick = OnClickClose;
        m_btnClose.label.text = TLanguage.GetContent(240044);

        m_btnDissolve = FindComponent<Button>("BtnDissolve");
        m_btnDissolve.onClick = OnClickDissolve;
        m_btnDissolve.label.text = TLanguage.GetContent(240611);

        itemParent = FindTransform("ListRoot");
        scrollView = FindComponent<UIScrollView>("MemberList");
        itemClone = FindTransform("MemberItem").gameObject;
        // The template stays hidden so only its clones appear as visible rows.
        itemClone.SetActive(false);
        itemListNew = new ItemListView<WarTeamMemberData, WarMemberItem>(itemClone, scrollView, 0, -110f, itemParent, 0);

        m_goEmpty = FindTransform("GoListEmpty").gameObject;

        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public override void Destory()
    {
        base.Destory();
        itemListNew.ItemList.Clear();
        // The listener added in Init must be removed here, or later VIP-name events would still
        // call UpdateVIPName on this destroyed view.
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    private void UpdateVIPName()
    {
        foreach (var v in itemListNew.ItemList)
        {
            v.SetName();
        }
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        // Dissolve is offered only when the opened team is the player's own and the player is
        // family head; the close button then moves to x=100 to sit beside it, otherwise it is
        // centred at x=0.
        if (Singleton<FamilyWarModel>.Instance.curOpenTeamIsMy && Singleton<FamilyModel>.Instance.IsMyFamilyHead())
        {
            m_btnDissolve.SetActive(true);
            m_btnClose.transform.localPosition = new Vector3(100f, -265f, 0f);
        }
        else
        {
            m_btnDissolve.SetActive(false);
            m_btnClose.transform.localPosition = new Vector3(0f, -265f, 0f);
        }

        UpdateList();
    }

    private void OnClickClose(GameObject go)
    {
        CloseView();
    }

    private void OnClickDissolve(GameObject go)
    {
        // The team id comes from curOpenTeamId, the same model state whose curOpenTeamIsMy flag
        // decided whether this button was shown.
        CloseView();
        Singleton<FamilyWarControl>.Instance.DissolveWarTeam(Singleton<FamilyWarModel>.Instance.curOpenTeamId);
    }

    /// <summary> 更新列表 </summary>
    public void UpdateList()
    {
        // Being public, this can be called while the view is closed or still loading; it then does
        // nothing, and HanderAfterOpenView refreshes the list on the next open.
        if (!isOpened || !isLoaded)
            return;

        if (gameObject == null)
            return;

        itemListNew.UpdateList(Singleton<FamilyWarModel>.Instance.memberList, true, true);
        List<ulong> pids = new List<ulong>();
        int count = Singleton<FamilyWarModel>.Instance.memberList.Count;
        // Pids are collected in memberList order, e.g. three members give three pids, used both
        // for head images and for the VIP-name request whose reply triggers UpdateVIPName.
        for (int i = 0; i < count; i++)
        {
            pids.Add(Singleton<FamilyWarModel>.Instance.memberList[i].pid);
        }
        itemListNew.UpdateHead(pids);

        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids);

        m_goEmpty.SetActive(count == 0);
    }
}

public class WarMemberItem : ListItem<WarTeamMemberData>
{
    private UISprite m_spHead;
    private UITexture m_texHead;
    private UILabel m_lblName;
    private UISprite m_spSex;

    private Button m_btnRemove;

    private Button m_btnHead;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);

        m_spHead = FindComponent<UISprite>("HeadFg");
        m_texHead = FindComponent<UITexture>("HeadFgTex");
        m_texHead.SetActive(false);

        m_lblName = FindComponent<UILabel>("LblName");
        m_spSex = FindComponent<UISprite>("ImgSex");
        m_btnRemove = FindComponent<Button>("BtnRemove");
        m_btnRemove.label.text = TLanguage.GetContent(240614);
        m_btnRemove.onClick = ClickRemove;

        m_btnHead = FindComponent<Button>("IconHead");
        m_btnHead.onClick += ClickHead;

        m_HeadItem = new HeadItem(m_spHead, m_texHead);

        m_GradeItem = new GradeItem(FindTransform("GoGrade"));
    }

    private void ClickRemove(GameObject go)
    {
        // 踢出玩家
        Singleton<FamilyWarControl>.Instance.DeleteWarTeamMember(curData.pid);
    }

    private void ClickHead(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid,true);
    }

    public override void SetData(WarTeamMemberData data)
    {
        base.SetData(data);
        SetPid(data.pid);

        m_lblName.text = curData.name;
        m_GradeItem.SetGradeStar((int)data.grade);
        SetSex(curData.sex);

        // The button shows when this row's leaderId is the local player, then is hidden on the
        // player's own row, so a leader with pid 5 sees it on member 7's row but not on row 5.
        m_btnRemove.SetActive(curData.leaderId == World.pid);
        if (curData.pid == World.pid) m_btnRemove.SetActive(false);
    }

    public void SetName()
    {
        // The VIP-name event may reach a row before Init has found its label, so a null label
        // skips the update.
        if(m_lblName == null) return;
        SetName(curData.pid, m_lblName, 1);
    }

    /// <summary> 性别 </summary>
    public void SetSex(uint sex)
    {
        // A value of 1 gives the boy icon; any other value, 0 included, gives the girl icon.
        if (sex == 1)
            m_spSex.spriteName = "icon_boy";
        else
            m_spSex.spriteName = "icon_girl";
    }
}
