/*
 * One row of the personal win-streak list, filled by ItemListView through SetData with a
 * FamilyWarWinRank entry. It shows the head image, name, family, family position, win text and
 * rank, and clicking the head opens that player's info view. FamilyWarRankView calls SetName on
 * every row when VIP name data arrives.
 */
using UnityEngine;
using DORVOZA.Common;

public class FwWinRankItem : ListItem<FamilyWarWinRank>
{
    private UISprite m_spHead;
    private UITexture m_texHead;
    private UILabel m_lblName;
    private UILabel m_lblFamily;
    private UILabel m_lblPosition;
    private UILabel m_lblWin;

    private UILabel m_lblRank;
    private UISprite m_spRank;
    private UISprite m_spSex;

    private Button m_btnHead;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        m_spHead = FindComponent<UISprite>("HeadFg");
        m_texHead = FindComponent<UITexture>("HeadFgTex");
        // The texture head starts hidden; HeadItem receives both the sprite and the texture to
        // switch between.
        NGUITools.SetActive(m_texHead, false);

        m_lblName = FindComponent<UILabel>("LblName");
        m_spSex = FindComponent<UISprite>("ImgSex");

        m_lblRank = FindComponent<UILabel>("LblRank");
        m_spRank = FindComponent<UISprite>("ImgRank");

        m_lblFamily = FindComponent<UILabel>("LblFamilyName");
        m_lblPosition = FindComponent<UILabel>("LblFamilyPos");
        m_lblWin = FindComponent<UILabel>("LblWin");
        m_btnHead = FindComponent<Button>("IconHead");


        m_btnHead.onClick += ClickHead;

        m_HeadItem = new HeadItem(m_spHead, m_texHead);
    }

    private void ClickHead(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid, true, true);
    }

    public override void SetData(FamilyWarWinRank data)
    {
        base.SetData(data);
        SetPid(data.pid);
        m_lblName.text = curData.name;
        m_lblFamily.text = curData.fname;
        m_lblPosition.text = FamilyModel.GetPositionName(curData.position);
        // The win count is inserted into language entry 240615.
        m_lblWin.text = Com.Data.TLanguage.GetContent(240615, curData.win);

        SetRank(curData.rank);        
    }

   
    /// <summary>
    /// Same rule as in WarRankItem: -1 shows "--", values below 4 show the "NO" plus rank sprite,
    /// and larger ranks show plain text with no color tag.
    /// </summary>
    public void SetRank(int rank)
    {
        if (m_spRank == null)
            return;
        if (rank == -1)
        {
            m_spRank.gameObject.SetActive(false);
            m_lblRank.text = "--";
        }
        else if (rank < 4)
        {
            m_spRank.gameObject.SetActive(true);
            m_spRank.spriteName = "NO" + rank;
            m_lblRank.text = "";
        }
        else
        {
            m_spRank.gameObject.SetActive(false);
            m_lblRank.text = rank.ToString();
        }
    }

    /// <summary>
    /// Returns early if Init has not run; otherwise it hands the row's pid and name label to the
    /// base SetName with 1.
    /// </summary>
    public void SetName()
    {
        if (m_lblName == null)
            return;

        SetName(curData.pid, m_lblName, 1);
    }

    /// <summary>
    /// A sex value of 1 selects the boy icon; any other value selects the girl icon.
    /// </summary>
    public void SetSex(uint sex)
    {
        if (sex == 1)
            m_spSex.spriteName = "icon_boy";
        else
            m_spSex.spriteName = "icon_girl";
    }

}
