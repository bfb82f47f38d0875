/*
 * Shows one friend row in an invite list: name, sex icon, a location, family position or distance
 * line chosen by the tab, a default or downloaded head, and a rank grade with stars. Awake caches
 * the child widgets by path. Clicking the row opens the friend's info view, and the invite button
 * sends a team invite for friendData.Id. SetData must run before these clicks, SetName or
 * UpdateGrade, because they all read friendData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Data;

public class InvitePlayerItem : MonoBehaviour
{
    private const int MAX_STARSHOW = 7;
    private Transform myTran;

    private UISprite m_spHead;
    private UITexture m_texHead;
    private UILabel m_lblName;
    private UILabel m_lblLocation;
    private UISprite m_spSex;
    private UILabel m_lblStarNum;
    private GameObject m_goStarMore;
    private GameObject m_goStarBgImg, m_goStarImg;
    private UISprite m_spGradeIcon;
    private UILabel m_lblGrade;
    private Button m_btnInvite;
    private List<GameObject> m_starList = new List<GameObject>();
    private List<GameObject> m_starBgList = new List<GameObject>();
    public FriendData friendData;

    void Awake()
    {
        myTran = transform;
        // The row button's handler is replaced here, while the invite button below adds to its
        // own.
        myTran.GetComponent<Button>().onClick = ClickItem;

        m_spHead = transform.FindChild("IconHead/HeadFg").GetComponent<UISprite>();
        m_texHead = transform.FindChild("IconHead/HeadFgTex").GetComponent<UITexture>();
        // The texture head stays hidden until UpdateHead receives a URL and the texture loads.
        NGUITools.SetActive(m_texHead, false);

        m_lblName = transform.FindChild("LblName").GetComponent<UILabel>();
        m_spSex = transform.FindChild("ImgSex").GetComponent<UISprite>();
        m_lblLocation = transform.FindChild("LblLocation").GetComponent<UILabel>();
        m_btnInvite = transform.FindChild("BtnInvite").GetComponent<Button>();
        m_btnInvite.onClick += ClickAddInvite;

        m_goStarImg = transform.FindChild("GoGrade/GoStarImg").gameObject;
        m_goStarBgImg = transform.FindChild("GoGrade/GoStarBgImg").gameObject;
        m_goStarMore = transform.FindChild("GoGrade/GoStarMore").gameObject;
        m_spGradeIcon = transform.FindChild("GoGrade/ImgGradeIcon").GetComponent<UISprite>();
        m_lblStarNum = transform.FindChild("GoGrade/GoStarMore/StarNum").GetComponent<UILabel>();
        m_lblGrade = transform.FindChild("GoGrade/LblGrade").GetComponent<UILabel>();
        
        // Needs children StarFg0 to StarFg6 and StarBg0 to StarBg6, because a missing child makes
        // .gameObject throw.
        for (int i = 0; i < MAX_STARSHOW; ++i)
        {
            m_starList.Add(transform.FindChild("GoGrade/GoStarImg/StarFg" + i).gameObject);
            m_starBgList.Add(transform.FindChild("GoGrade/GoStarBgImg/StarBg" + i).gameObject);
        }
    }

    void ClickAddInvite(GameObject go)
    {
        TeamControl.Instance.InviteTeamer(friendData.Id);
    }

    void ClickItem(GameObject go)
    {
        PersonCenterModule.Instance.OpenPersonInfoView(friendData.Id, false, false);    //点开别人的3D模型界面
    }

    public void SetActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void SetName()
    {
        if (friendData == null)
            return;
        PersonCenterModule.Instance.SetVIPName(friendData.Id, m_lblName);
    }

    public void SetData(FriendData friendData, InviteViewTab tab)
    {
        this.friendData = friendData;
        m_lblName.text = friendData.Name;
        SetSex(friendData.Sex);
        // Friend tab shows Location, Family tab shows the family position name from job, and any
        // other tab shows the formatted distance.
        if (tab == InviteViewTab.Friend)
            m_lblLocation.text = friendData.Location.ToString();
        else if (tab == InviteViewTab.Family)
            m_lblLocation.text = FamilyModel.GetPositionName(friendData.job);
        else
        {
            m_lblLocation.text = CommonUtils.GetDistanceContend(friendData.distance);
        }
        // The default head sprite is picked from the id, e.g. Id 7 gives 7 % 3 + 1 = 2, so
        // "friendhead2".
        m_spHead.spriteName = "friendhead" + (friendData.Id % 3 + 1).ToString();
        UpdateGrade();
    }

    public void UpdateHead(string url)
    {
        if (m_texHead == null)
            return;
        // An empty URL clears any loaded texture and goes back to the default sprite.
        if (string.IsNullOrEmpty(url))
        {
            m_texHead.mainTexture = null;
            NGUITools.SetActive(m_texHead, false);
            NGUITools.SetActive(m_spHead, true);
            return;
        }
        // The load finishes later, so the callback checks that the invite view is still open and
        // the texture widget still exists before showing it.
        AssetManager.Instance.LoadHead(url, (UnityEngine.Object obj) =>
        {
            Texture2D tex = obj as Texture2D;
            if (tex != null && InviteMainView.Instance.isOpened && m_texHead != null)
            {
                NGUITools.SetActive(m_texHead, true);
                m_texHead.mainTexture = tex;
                NGUITools.SetActive(m_spHead, false);
            }
        });
    }

    public void SetSex(int sex)
    {
        // Any value other than 1 shows the girl icon.
        if (sex == 1)          //男
            m_spSex.spriteName = "icon_boy";
        else 
            m_spSex.spriteName = "icon_girl";
    }

    void UpdateGrade()
    {
        int Score = (int)friendData.Score;
        int star = TGrade.GetGradeStar(Score);
        m_lblGrade.text = TGrade.GetGradeName(Score);        //段位名字
        m_spGradeIcon.spriteName = PersonCenterModule.GetGradeIcon(Score);      //段位icon
        // The threshold 7 equals MAX_STARSHOW, the number of star slots.
        if (star > 7)       //段位星星大于7时不用星星来显示，而需要显示个数
        {
            m_goStarImg.SetActive(false);
            m_goStarBgImg.SetActive(false);
            m_goStarMore.SetActive(true);
            m_lblStarNum.text = star.ToString();
        }
        else
        {
            m_goStarImg.SetActive(true);
            m_goStarBgImg.SetActive(true);
            m_goStarMore.SetActive(false);

            for (int i = 0; i < MAX_STARSHOW; ++i)     //显示段位高亮的星星
            {
                // Lights the first star slots in order, e.g. star = 3 turns on StarFg0 to StarFg2.
                m_starList[i].SetActive(star > i);
            }
            UpdateShowStarBg(TGrade.GetGradeMaxStar(Score));
        }
    }

    /// <summary>
    /// 显示底图多少星星 比如：王者显示5颗星星
    /// </summary>
    /// <param name="showStar"></param>
    void UpdateShowStarBg(int showStar)
    {
        // After the decrement, a maximum of 5 becomes 4, so StarBg0 to StarBg3 are shown.
        --showStar;
        for (int i = 0; i < MAX_STARSHOW; ++i)     //显示段位最大星星数
        {
            if (showStar > i)
                m_starBgList[i].SetActive(true);
            else
                m_starBgList[i].SetActive(false);
        }
    }
}
