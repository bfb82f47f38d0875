/*
 * Shows one pending family application: SetData binds a FamilyPlayerData and fills in the name, a
 * placeholder head sprite, the sex icon, the rank stars and the elapsed time. The accept and
 * ignore buttons send 1 or 2 for curData.pid, and the head button opens that player's profile.
 * UpdateHead can later swap the sprite for a downloaded texture. Awake must run before SetData,
 * because it finds every child widget by path and builds the star lists. The click handlers read
 * curData, so SetData must have been called before they fire.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// 家族申请列表Item
/// </summary>
public class FamilyApplyItem : MonoBehaviour
{
    /// <summary>
    /// Up to this many rank stars are drawn one by one; a higher count switches to a single label
    /// that shows the number.
    /// </summary>
    private const int MAX_STARSHOW = 7;     // 最大显示星星数量

    private Transform myTran;

    private UISprite m_spHead;                  // 头像spriteName
    private UITexture m_texHead;                  // 头像
    private UILabel m_lblName;                  // 名字
    private UISprite m_spSex;                   // 性别
    private UILabel m_lblTime;                  // 申请时间

    private Button m_btnAgree;                  // 同意按钮
    private Button m_btnIgnore;                 // 忽略按钮
    private Button m_btnHead;                   // 点击头像打开玩家详情
    private GameObject m_goStarImg;             // 星级父类
    private GameObject m_goStarBgImg;           // 星级背景图父类
    private GameObject m_goStarMore;            // 超过7星显示的父类
    private UISprite m_spGradeIcon;             // 军衔图标
    private UILabel m_lblStarNum;               // 星数
    private UILabel m_lblGrade;                 // 军衔名

    private List<GameObject> m_starList = new List<GameObject>();
    private List<GameObject> m_starBgList = new List<GameObject>();

    public FamilyPlayerData curData;

    void Awake()
    {
        myTran = transform;
        m_spHead = transform.FindChild("IconHead/HeadFg").GetComponent<UISprite>();
        m_texHead = transform.FindChild("IconHead/HeadFgTex").GetComponent<UITexture>();
        // The texture stays hidden until UpdateHead loads one, so the sprite head shows by
        // default.
        NGUITools.SetActive(m_texHead, false);
        m_lblName = transform.FindChild("LblName").GetComponent<UILabel>();
        m_spSex = transform.FindChild("ImgSex").GetComponent<UISprite>();
        m_lblTime = transform.FindChild("LblTime").GetComponent<UILabel>();
        m_btnAgree = transform.FindChild("BtnPass").GetComponent<Button>();
        m_btnAgree.onClick += ClickAgree;
        m_btnAgree.label.text = TLanguage.GetContent(240343);
        m_btnIgnore = transform.FindChild("BtnIgnore").GetComponent<Button>();
        m_btnIgnore.onClick += ClickIgnore;
        m_btnIgnore.label.text = TLanguage.GetContent(240344);
        m_btnHead = transform.FindChild("IconHead").GetComponent<Button>();
        m_btnHead.onClick += ClickHead;
        // 星级
        m_goStarImg = transform.FindChild("GoGrade/GoStarImg").gameObject;
        m_goStarBgImg = transform.FindChild("GoGrade/GoStarBgImg").gameObject;
        m_goStarMore = transform.FindChild("GoGrade/GoStarMore").gameObject;
        m_spGradeIcon = transform.FindChild("GoGrade/ImgGradeIcon").GetComponent<UISprite>();
        m_lblStarNum = transform.FindChild("GoGrade/GoStarMore/StarNum").GetComponent<UILabel>();
        m_lblGrade = transform.FindChild("GoGrade/LblGrade").GetComponent<UILabel>();

        // Children StarFg0..StarFg6 and StarBg0..StarBg6 must exist, or FindChild gives null and
        // reading .gameObject throws.
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            m_starList.Add(transform.FindChild("GoGrade/GoStarImg/StarFg" + i).gameObject);
            m_starBgList.Add(transform.FindChild("GoGrade/GoStarBgImg/StarBg" + i).gameObject);
        }
    }

    private void ClickAgree(GameObject go)
    {
        // Accept sends 1 and ignore sends 2, each with the applicant's pid taken from curData.
        Singleton<FamilyControl>.Instance.RequestFamilyApplyReq(curData.pid, 1);
    }

    private void ClickIgnore(GameObject go)
    {
        Singleton<FamilyControl>.Instance.RequestFamilyApplyReq(curData.pid, 2);
    }

    private void ClickHead(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid, true);
    }

    public void SetActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void SetData(FamilyPlayerData data)
    {
        curData = data;
        m_lblName.text = data.name;
        // Picks one of three placeholder sprites from the pid: pid 10 gives 10 % 3 + 1 = 2, so
        // "friendhead2".
        m_spHead.spriteName = "friendhead" + (data.pid % 3 + 1).ToString();
        SetSex(data.sex);
        UpdateGrade();
        UpdateApplyTime();
    }

    /// <summary>
    /// 更新头像图片
    /// </summary>
    /// <param name="url"></param>
    public void UpdateHead(string url)
    {
        if (m_texHead == null)
            return;
        // An empty or null url clears the texture and brings the sprite head back.
        if (string.IsNullOrEmpty(url))
        {
            m_texHead.mainTexture = null;
            NGUITools.SetActive(m_texHead, false);
            NGUITools.SetActive(m_spHead, true);
        }
        else
            AssetManager.Instance.LoadHead(url, delegate (UnityEngine.Object obj)
            {
                // The load is asynchronous. The texture is applied only if it loaded,
                // FamilyNoticeView is still open and the texture widget still exists; otherwise
                // the sprite head stays.
                Texture2D tex2D = obj as Texture2D;
                if (tex2D != null
                    && Singleton<FamilyNoticeView>.Instance.isOpened
                    && m_texHead != null)
                {
                    NGUITools.SetActive(m_texHead, true);
                    m_texHead.mainTexture = tex2D;
                    NGUITools.SetActive(m_spHead, false);
                }
            });
    }


    /// <summary>
    /// 设置性别
    /// </summary>
    /// <param name="sex"></param>
    public void SetSex(int sex)
    {
        // Any value other than 1, including 0, shows the girl icon.
        if (sex == 1)
            m_spSex.spriteName = "icon_boy";
        else
            m_spSex.spriteName = "icon_girl";
    }

    /// <summary>
    /// 更新VIP名字
    /// </summary>
    public void SetName()
    {
        if (m_lblName == null)
            return;
        // Reads curData, so SetData must have run first.
        Singleton<PersonCenterModule>.Instance.SetVIPName(curData.pid, m_lblName, 1);
    }

    /// <summary>
    /// 设置军衔等级
    /// </summary>
    private void UpdateGrade()
    {
        int allStar = curData.allStar;

        int gradeStar = TGrade.GetGradeStar(allStar);
        m_lblGrade.text = TGrade.GetGradeName(allStar);
        m_spGradeIcon.spriteName = PersonCenterModule.GetGradeIcon(allStar);
        // Example: gradeStar 9 hides both star rows and shows "9" in the label, while gradeStar 3
        // shows only StarFg0..StarFg2.
        if (gradeStar > MAX_STARSHOW)
        {
            m_goStarImg.SetActive(false);
            m_goStarBgImg.SetActive(false);
            m_goStarMore.SetActive(true);
            m_lblStarNum.text = gradeStar.ToString();
        }
        else
        {
            m_goStarImg.SetActive(true);
            m_goStarBgImg.SetActive(true);
            m_goStarMore.SetActive(false);
            for (int i = 0; i < MAX_STARSHOW; i++)
            {
                //进度星级
                m_starList[i].SetActive(gradeStar > i);
            }
            //背景星级
            UpdateShowStarBg(TGrade.GetGradeMaxStar(allStar));
        }
    }

    /// <summary>
    /// 更新显示星级背景
    /// </summary>
    /// <param name="showStar"></param>
    private void UpdateShowStarBg(int showStar)
    {
        // The background count is one less than the grade's maximum. A maximum of 5 becomes 4, so
        // StarBg0..StarBg3 show and the rest hide; a maximum of 1 or less hides them all.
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
    /// 设置申请时间
    /// </summary>
    private void UpdateApplyTime()
    {
        // Ages under 60 keep time at 1 and use the same text as the next branch.
        int time = 1;
        if (curData.time < 60)
        {
            m_lblTime.text = TLanguage.GetContent(240339, time);
        }
        else if (curData.time < 3600)
        {
            // Integer division truncates: 150 gives 2 here, and 7200 in the next branch gives 2.
            time = curData.time / 60;
            m_lblTime.text = TLanguage.GetContent(240339, time);
        }
        else if (curData.time < 86400)
        {
            time = curData.time / 3600;
            m_lblTime.text = TLanguage.GetContent(240340, time);
        }
        else if (curData.time < 2592000)
        {
            time = curData.time / 86400;
            m_lblTime.text = TLanguage.GetContent(240341, time);
        }
        else
        {
            time = curData.time / 2592000;
            m_lblTime.text = TLanguage.GetContent(240342, time);
        }
    }
}
