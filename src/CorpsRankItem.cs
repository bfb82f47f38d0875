/*
 * Renders one CorpsDataVo row in the rank list: rank, id, name, score, and the length value
 * formatted through language text 240076.
 */
using UnityEngine;
using Com.Game;
using Com.Net;
using Com.Data;
using Com.Game.Data;
using DORVOZA.Common;

public class CorpsRankItem : ListItem<CorpsDataVo>
{
    UILabel m_lblRank;
    UILabel m_lblId;
    UILabel m_lblCName;
    UILabel m_lblLength;
    UILabel m_lblScore;

	public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        m_lblRank = this.FindComponent<UILabel>("LblRank");
        m_lblId = this.FindComponent<UILabel>("LblCId");
        m_lblCName = this.FindComponent<UILabel>("LblCName");
        m_lblLength = this.FindComponent<UILabel>("LblLength");
        m_lblScore = this.FindComponent<UILabel>("LblScore");
    }

    void ClickHead(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid, true, true);
    }

    /// <summary>
    /// The labels are filled from curData after base.SetData stores the row.
    /// </summary>
    public override void SetData(CorpsDataVo data)
    {
        base.SetData(data);
        m_lblRank.text = curData.rank.ToString();
        m_lblId.text = curData.cid.ToString();
        m_lblCName.text  = curData.cname;
        m_lblLength.text = TLanguage.GetContent(240076, curData.length); 
        m_lblScore.text = curData.score.ToString(); 
    }

    
}
