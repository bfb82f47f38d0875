/*
 * Shows a grade as a name, an icon and stars, all looked up from one value through TGrade and
 * PersonCenterModule. Up to seven stars are drawn as separate foreground objects over background
 * slots; above that, both rows are hidden and a count label is shown instead. The constructor
 * finds the children, and SetGradeStar stores the value and redraws.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;

public class GradeItem
{
    private Transform myTran;
    private GameObject m_goStarImg;
    private GameObject m_goStarBgImg;
    private GameObject m_goStarMore;
    private UISprite m_spGradeIcon;
    private UILabel m_lblStarNum;
    private UILabel m_lblGrade;

    /// <summary>
    /// Also the number of StarFg and StarBg children the constructor expects.
    /// </summary>
    private const int MAX_STARSHOW = 7;
    public GradeItem(Transform tran)
    {
        myTran = tran;
        m_goStarImg = myTran.FindChild("GoStarImg").gameObject;
        m_goStarBgImg = myTran.FindChild("GoStarBgImg").gameObject;
        m_goStarMore = myTran.FindChild("GoStarMore").gameObject;
        m_spGradeIcon = myTran.FindChild("ImgGradeIcon").GetComponent<UISprite>();
        m_lblStarNum = myTran.FindChild("GoStarMore/StarNum").GetComponent<UILabel>();
        m_lblGrade = myTran.FindChild("LblGrade").GetComponent<UILabel>();

        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            m_starList.Add(myTran.FindChild("GoStarImg/StarFg" + i).gameObject);
            m_starBgList.Add(myTran.FindChild("GoStarBgImg/StarBg" + i).gameObject);
        }
    }

    int curStar = 0;
    /// <summary>
    /// The value goes straight to the TGrade lookups, which derive the grade's star count from it.
    /// </summary>
    public void SetGradeStar(int star)
    {
        curStar = star;
        UpdateGrade();
    }

    void UpdateGrade()
    {
        int starnum = TGrade.GetGradeStar(curStar);
        m_lblGrade.text = TGrade.GetGradeName(curStar);
        m_spGradeIcon.spriteName = PersonCenterModule.GetGradeIcon(curStar);

        // For example, nine stars show the label "9" instead of the rows.
        if (starnum > MAX_STARSHOW)
        {
            m_goStarImg.SetActive(false);
            m_goStarBgImg.SetActive(false);
            m_goStarMore.SetActive(true);
            m_lblStarNum.text = starnum.ToString();
        }
        else
        {
            m_goStarImg.SetActive(true);
            m_goStarBgImg.SetActive(true);
            m_goStarMore.SetActive(false);

            // With three stars, only StarFg0 to StarFg2 are active.
            for (int i = 0; i < MAX_STARSHOW; i++)
            {
                m_starList[i].SetActive((starnum > i));
            }

            UpdateShowStarBg(TGrade.GetGradeMaxStar(curStar));
        }


    }

    void UpdateShowStarBg(int showStar)
    {
        // Decremented first, so one slot fewer than the maximum is shown: a maximum of 5 activates
        // StarBg0 to StarBg3.
        showStar--;

        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            if (showStar > i)
                m_starBgList[i].SetActive(true);
            else
                m_starBgList[i].SetActive(false);
        }
    }

    /// <summary>
    /// One-shot label and icon for a value, with no star objects involved.
    /// </summary>
    public static void SetSimple(int score, UISprite sprite, UILabel label)
    {
        label.text = TGrade.GetGradeNameAndStar(score);
        sprite.spriteName = PersonCenterModule.GetGradeIcon(score);
    }

    /// <summary>
    /// Filled in index order by the constructor, so entry i is StarFg i or StarBg i.
    /// </summary>
    List<GameObject> m_starList = new List<GameObject>();
    List<GameObject> m_starBgList = new List<GameObject>();
}
