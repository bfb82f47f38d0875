/*
 * Fills one row of the grade table. Awake caches the child widgets. SetData stores the grade id,
 * shows that grade's name and icon, and highlights the row when it matches the local player's
 * current grade; it then calls UpdateView for the promotion and demotion texts. UpdateView works
 * from the stored id, so tab switches call it alone to refresh the rank texts of an existing row.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;


public class GradeDetailItem : MonoBehaviour
{
    private UISprite m_spItemBg;
    private UISprite m_spGradeIcon;
    private UILabel m_lblGrade;
    private UILabel m_lblUp;
    private UILabel m_lblDown;
    private UILabel m_lblNow;

    /// <summary>
    /// Stays zero until SetData runs; UpdateView reads zero as "no grade assigned yet" and does
    /// nothing.
    /// </summary>
    int curGradeId = 0;

    void Awake()
    { 
        m_spItemBg = transform.FindChild("ImgBg").GetComponent<UISprite>();
        m_spGradeIcon = transform.FindChild("ImgGradeIcon").GetComponent<UISprite>();
        m_lblGrade = transform.FindChild("LblGrade").GetComponent<UILabel>();
        m_lblUp = transform.FindChild("LblUpRank").GetComponent<UILabel>();
        m_lblDown = transform.FindChild("LblDownRank").GetComponent<UILabel>();
        m_lblNow = transform.FindChild("LblGradeNow").GetComponent<UILabel>();
    }

    public void SetActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void SetData(int gradeId,GradeDetailViewTab tab)
    {
        curGradeId = gradeId;
        TGrade curData = TData<TGrade>.GetData(gradeId);
        // The player's grade is derived from the current star count on every call, so the
        // highlight follows the latest stars when a row is filled again.
        int myGradeId = TGrade.GetGradeId(Singleton<PersonCenterModule>.Instance.GetMyGradeStar());

        m_lblGrade.text = curData.name;
        m_spGradeIcon.spriteName = curData.icon;

        if (myGradeId == gradeId)
        {
            m_lblNow.text = TLanguage.GetContent(240236);
            m_spItemBg.spriteName = "panel-dangqianduanwei";
        }
        else
        {
            // Rows are pooled and reused for other grades, so the label and background are reset
            // here; otherwise a highlight from an earlier grade would remain.
            m_lblNow.text = "";
            m_spItemBg.spriteName = "input";
        }
        this.UpdateView(tab);
    }

    public void UpdateView(GradeDetailViewTab tab)
    {
        if (curGradeId == 0)
            return;
        TGrade curData = TData<TGrade>.GetData(curGradeId);
        // The Team tab reads the group and team rank fields, and any other tab reads the plain
        // rank fields. Each branch uses the DJ variant when World.IsDJVersion() is true.
        if(tab == GradeDetailViewTab.Team)
        {
            if (World.IsDJVersion())
            {
                m_lblUp.text = TLanguage.GetContent(240233, curData.addDjTeamRank);
                // A value of 99 selects a fixed text with no number. Otherwise the down text shows
                // the stored rank minus one, so a stored 11 is shown as 10.
                if (curData.delGroupRank == 99)
                    m_lblDown.text = TLanguage.GetContent(240235);
                else
                    m_lblDown.text = TLanguage.GetContent(240234, curData.delDjTeamRank - 1);
            }
            else
            {
                m_lblUp.text = TLanguage.GetContent(240233, curData.addGroupRank);
                if (curData.delGroupRank == 99)
                    m_lblDown.text = TLanguage.GetContent(240235);
                else
                    m_lblDown.text = TLanguage.GetContent(240234, curData.delGroupRank - 1);
            }
        }
        else
        {
            if (World.IsDJVersion())
            {
                m_lblUp.text = TLanguage.GetContent(240233, curData.addDjRank);
                if (curData.delRank == 99)
                    m_lblDown.text = TLanguage.GetContent(240235);
                else
                    m_lblDown.text = TLanguage.GetContent(240234, curData.delDjRank - 1);
            }
            else
            {
                m_lblUp.text = TLanguage.GetContent(240233, curData.addRank);
                if (curData.delRank == 99)
                    m_lblDown.text = TLanguage.GetContent(240235);
                else
                    m_lblDown.text = TLanguage.GetContent(240234, curData.delRank - 1);
            }
        }


    }



}
