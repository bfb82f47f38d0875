/*
 * Fills one score-rank row from a FamilyWarScoreRank. The family name, score and text rank all use
 * the colour chosen by GetColor, and SetRank decides between a medal sprite and a text rank.
 */
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class FwScoreRankItem : ListItem<FamilyWarScoreRank>
{
    private UISprite m_spRank;
    private UILabel m_lblRank;
    private UILabel m_lblFamilyName;
    private UILabel m_lblScore;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);

        m_spRank = FindComponent<UISprite>("ImgSRRank");
        m_lblRank = FindComponent<UILabel>("LblSRRank");
        m_lblFamilyName = FindComponent<UILabel>("LblSRFamilyName");
        m_lblScore = FindComponent<UILabel>("LblSRScore");
    }

    public override void SetData(FamilyWarScoreRank data)
    {
        base.SetData(data);

        m_lblFamilyName.text = string.Format(GetColor(), curData.fname);
        m_lblScore.text = string.Format(GetColor(), curData.score);

        SetRank(data.rank);
    }

    /// <summary>
    /// A rank of -1 shows "--". A rank below 4 shows sprite "NO" plus the rank with no text, so 2
    /// uses NO2. A rank of 4 or more is written as coloured text.
    /// </summary>
    public void SetRank(int rank)
    {
        if (m_spRank == null) return;
        if (rank == -1)
        {
            m_spRank.gameObject.SetActive(false);
            m_lblRank.text = "--";
        }
        else if(rank < 4)
        {
            m_spRank.gameObject.SetActive(true);
            m_spRank.spriteName = "NO" + rank;
            m_lblRank.text = "";
        }
        else
        {
            m_spRank.gameObject.SetActive(false);
            m_lblRank.text = string.Format(GetColor(), rank);
        }
    }

    /// <summary>
    /// The player's own family is checked first, so it keeps its colour even when isFailed is 1.
    /// Other failed families get the grey code, and the rest get the default.
    /// </summary>
    private string GetColor()
    {
        string color = "[dbdb88]{0}[-]";
        if (curData.fid == Singleton<FamilyModel>.Instance.myFamilyInfo.fid) color = "[008c4d]{0}[-]";
        else if(curData.isFailed == 1u) color = "[4f4f4f]{0}[-]";

        return color;
    }
}
