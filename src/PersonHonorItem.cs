/*
 * Fills one season entry of the honor list from a PSeasonInfo. SetData looks up the grade for the
 * season score, shows its icon, name, season label and rank, then draws the stars. Awake must run
 * before SetData, because it caches the child widgets and the seven star slots. The start and end
 * fields pass the background range chosen in SetData to ShowStarBgNeed, and the fill start to
 * ShowStarNeed.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using Com.Net;

public class PersonHonorItem : MonoBehaviour
{
    private const int MAX_STARSHOW = 7;

    private UILabel m_lblGradeDate;
    private UILabel m_lblGradeName;
    private UILabel m_lblGradeRank;
    private UISprite m_spGradeIcon;
    private UISprite m_spGradeIconBg;
    private GameObject m_goMoreStar;
    private UILabel m_lblMoreStarNum;
    private GameObject m_goStarList;
    private GameObject m_goStarBgList;

    private List<GameObject> pcStarBgList = new List<GameObject>();
    private List<GameObject> pcStarFgList = new List<GameObject>();
    private int start = 0;
    private int end = 6;

    private void Awake()
    {
        m_lblGradeDate = transform.FindChild("GradeDate").GetComponent<UILabel>();
        m_lblGradeName = transform.FindChild("GradeName").GetComponent<UILabel>();
        m_lblGradeRank = transform.FindChild("GradeRank").GetComponent<UILabel>();
        m_spGradeIcon = transform.FindChild("GradeIcon").GetComponent<UISprite>();
        m_spGradeIconBg = transform.FindChild("GradeIconBg").GetComponent<UISprite>();
        m_goMoreStar = transform.FindChild("GoMoreStar").gameObject;
        m_lblMoreStarNum = transform.FindChild("GoMoreStar/LblMoreStar").GetComponent<UILabel>();
        m_goStarList = transform.FindChild("GoStarList").gameObject;
        m_goStarBgList = transform.FindChild("GoStarBgList").gameObject;

        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            pcStarFgList.Add(transform.FindChild("GoStarList/ImgStar" + i).gameObject);
            pcStarBgList.Add(transform.FindChild("GoStarBgList/ImgStarBg" + i).gameObject);
        }
    }

    public void SetActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void SetData(PSeasonInfo season)
    {
        // The score is converted to int before the TGrade lookups; the grade record, star count
        // and maximum stars all derive from it.
        int score = (int)season.sc_score;
        TGrade grade = TData<TGrade>.GetData(TGrade.GetGradeId(score));

        m_spGradeIcon.spriteName = grade.icon;
        m_spGradeIconBg.spriteName = grade.iconBg;
        m_lblGradeName.text = grade.name;
        m_lblGradeDate.text = TLanguage.GetContent(240205, season.sc_season); //赛季
        // A rank of 0 gets its own text instead of a number.
        if (season.sc_rank == 0) m_lblGradeRank.text = TLanguage.GetContent(240207); //未上榜
        else m_lblGradeRank.text = TLanguage.GetContent(240206, season.sc_rank);

        // maxstar is one less than the grade maximum and selects a centered range of background
        // slots: 3 gives slots 2 to 4, 5 gives slots 1 to 5, and any other value uses all seven, 0
        // to 6.
        int maxstar = TGrade.GetGradeMaxStar(score) - 1;
        int star = TGrade.GetGradeStar(score);
        if (maxstar == 3)
        {
            start = 2;
            end = 4;
        }
        else if (maxstar == 5)
        {
            start = 1;
            end = 5;
        }
        else
        {
            start = 0;
            end = 6;
        }

        if (star > MAX_STARSHOW)
        {
            m_goMoreStar.SetActive(true);
            m_goStarList.SetActive(false);
            m_goStarBgList.SetActive(false);
            m_lblMoreStarNum.text = TLanguage.GetContent(240218, star);
        }
        else
        {
            m_goMoreStar.SetActive(false);
            m_goStarList.SetActive(true);
            m_goStarBgList.SetActive(true);
            //更新星星背景
            ShowStarBgNeed();
            //更新星星
            ShowStarNeed(star);
        }
    }

    void ShowStarBgNeed()
    {
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            if ((i >= start && i <= end))
            {
                pcStarBgList[i].SetActive(true);
            }
            else
            {
                pcStarBgList[i].SetActive(false);
            }
        }
    }

    void ShowStarNeed(int star)
    {
        // This local end hides the field and marks where filled stars stop. With start 1 and star
        // 3, slots 1, 2 and 3 light up.
        int end = start + star;
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            // Every slot is reset first, so stars from an earlier SetData call on a reused item
            // never stay lit.
            pcStarFgList[i].SetActive(false);
            if ((i >= start && i < end) && star > 0)
            {
                pcStarFgList[i].SetActive(true);
            }
        }
    }
}
