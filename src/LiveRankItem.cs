/*
 * Shows one LiveRankData row: a rank badge or number, name, gift count, sex icon, a follow button
 * bound to the player id, and a head through HeadItem. Clicking the row opens that player's info
 * view.
 */
using UnityEngine;
using Com.Data;

public class LiveRankItem : ListItem<LiveRankData>
{
    private UISprite m_spRank;
    private UILabel m_labRank;
    private UISprite m_spHead;
    private UITexture m_texHead;
    private UISprite m_spSex;
    private UILabel m_lblName;
    private UILabel m_lblGetGift;
    private AddFollowButton addFollowButton;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        transform.GetComponent<Button>().onClick = ClickItem;
        m_spRank = FindComponent<UISprite>("ImgRank");
        m_labRank = FindComponent<UILabel>("LblRank");
        m_spHead = FindComponent<UISprite>("HeadFg");
        m_texHead = FindComponent<UITexture>("PcHeadTex");
        NGUITools.SetActive(m_texHead, false);
        m_lblName = FindComponent<UILabel>("LblName");
        m_lblGetGift = FindComponent<UILabel>("LblGiftNum");
        m_spSex = FindComponent<UISprite>("ImgSex");
        addFollowButton = AddFollowButton.Decorate(FindComponent<Button>("BtnAddFollow"));
        m_HeadItem = new HeadItem(m_spHead, m_texHead);
    }

    void ClickItem(GameObject go)
    {
        // Both flags are true only when the player is not in battle.
        PersonCenterModule.Instance.OpenPersonInfoView(curData.pid, !World.isInBattle, !World.isInBattle);    //点开别人的3D模型界面
    }

    public override void SetData(LiveRankData data)
    {
        base.SetData(data);
        SetPid(curData.pid);
        addFollowButton.SetId(curData.pid);
        m_lblName.text = curData.name;
        m_lblGetGift.text = curData.getGift.ToString();
        SetRank(curData.rank);
        SetSex(curData.sex);
    }

    public void SetRank(int rank)
    {
        // -1 shows "--". Other values below 4 use the badge sprite, e.g. 2 shows "NO2" with an
        // empty label, and 4 or more show the number as text.
        if (rank == -1)
        {
            m_spRank.gameObject.SetActive(false);
            m_labRank.text = "--";
        }
        else if (rank < 4)
        {
            m_spRank.gameObject.SetActive(true);
            m_spRank.spriteName = "NO" + rank;
            m_labRank.text = "";
        }
        else
        {
            m_spRank.gameObject.SetActive(false);
            m_labRank.text = rank.ToString();
        }
    }

    public void SetSex(uint sex)
    {
        // The icon is turned on each time, since rows are reused.
        NGUITools.SetActive(m_spSex, true);
        if (sex == 1)          //男
            m_spSex.spriteName = "icon_boy";
        else
            m_spSex.spriteName = "icon_girl";
    }


    public void SetName()
    {
        if (m_lblName == null)
            return;
        // Calls the inherited two-argument SetName with this row's pid. LiveMainView calls this on
        // Receive_VIP_Name.
        SetName(curData.pid, m_lblName);
    }
}
