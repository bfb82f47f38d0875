/*
 * Draws one row of a friend list from a FriendData and turns the row's buttons into calls on the
 * friend, team and person-center controllers. The constructor binds every child widget by path
 * once; SetData then fills the row from the data. SetData switches between a generated default
 * head sprite and a downloaded head texture, draws the grade as stars or a number, and picks which
 * buttons to show for the list's current tab. The grade name and icon, the star counts and the
 * limit on the gay list come from the data tables.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;

/// <summary>
/// A plain object wrapped around an existing row GameObject; the row must already contain every
/// child path the constructor looks up.
/// </summary>
public class FriendItem : ItemView
{
    /// <summary>
    /// Number of star slots in the row, and the largest star count UpdateGrade draws as icons;
    /// above it the row shows a number.
    /// </summary>
    private const int MAX_STARSHOW = 7;
    private UILabel lbName;
    public FriendData friendData;
    private UISprite spSex;
    private UILabel lbLocation;
    private Transform m_trGrade;
    private GameObject m_goStarImg;
    private GameObject m_goStarBgImg;
    private GameObject m_goStarMore;
    private UISprite m_spGradeIcon;
    private UILabel m_lblStarNum;
    private UILabel m_lblGrade;

    private Button btnPlay;
    private Button btnAddFollow;
    private Button btnAddInvite;
    private Button btnPersonCenter;
    private Button btnDefriend;

    private UISprite spAddFollow;
    private UISprite spAddFollowHighLight;
    private UISprite spHead;
    private UITexture texHead;
    private UISprite spEach;
    private UISprite spOnline;
    private UISprite spOffline;
    private UISprite spGarland;
    private UISprite spNew;

    private List<GameObject> m_starList = new List<GameObject>();
    private List<GameObject> m_starBgList = new List<GameObject>();

    private Button btnAddGay;
    private GameObject goIsGay;
    private AddFollowButton addFollowButton;
    /// <summary>
    /// Looks up each child once so later updates only change properties; the head texture, garland
    /// and play button start hidden until data or a VIP lookup turns them on.
    /// </summary>
    public FriendItem(GameObject go)
    {
        transform = go.transform;

        FillNameData(transform);
        lbName = FindComponent<UILabel>("LbName");
        spSex = transform.FindChild("ImgSex").GetComponent<UISprite>();
        lbLocation = transform.FindChild("LbLocation").GetComponent<UILabel>();
        m_trGrade = transform.FindChild("GoGrade");
        m_goStarImg = m_trGrade.FindChild("GoStarImg").gameObject;
        m_goStarBgImg = m_trGrade.FindChild("GoStarBgImg").gameObject;
        m_goStarMore = m_trGrade.FindChild("GoStarMore").gameObject;
        m_spGradeIcon = m_trGrade.FindChild("ImgGradeIcon").GetComponent<UISprite>();
        m_lblStarNum = m_trGrade.FindChild("GoStarMore/StarNum").GetComponent<UILabel>();
        m_lblGrade = m_trGrade.FindChild("LblGrade").GetComponent<UILabel>();
        btnAddFollow = transform.FindChild("BtnRight/BtnAddFollow").GetComponent<Button>();
        btnAddInvite = transform.FindChild("BtnRight/BtnAddInvite").GetComponent<Button>();
        btnPersonCenter = transform.FindChild("BtnPersonCenter").GetComponent<Button>();
        spAddFollow = transform.FindChild("BtnRight/BtnAddFollow").FindChild("background").GetComponent<UISprite>();
        spAddFollowHighLight = transform.FindChild("BtnRight/BtnAddFollow").FindChild("highlight").GetComponent<UISprite>();
        btnPlay = transform.FindChild("BtnRight/BtnPlay").GetComponent<Button>();
        btnDefriend = transform.FindChild("BtnRight/BtnDefriend").GetComponent<Button>();
        // Id 0 is only a placeholder; SetData passes the real friend id before the follow button
        // is shown.
        addFollowButton = new AddFollowButton(btnAddFollow, 0);
        btnAddInvite.onClick += ClickAddInvite;
        btnPersonCenter.onClick += ClickPersonCenter;
        btnPlay.onClick += ClickPlay;
        // Assigned with = rather than +=, so it replaces any handler already on the button.
        btnDefriend.onClick = ClickDeFriend;
        btnDefriend.label.text = TLanguage.GetContent(240535);
        spHead = transform.FindChild("IconHead").FindChild("HeadFg").GetComponent<UISprite>();
        texHead = transform.FindChild("IconHead").FindChild("PcHeadTex").GetComponent<UITexture>();
        NGUITools.SetActive(texHead, false);

        btnPlay.SetActive(false);
        spEach = transform.Find("SpEach").GetComponent<UISprite>();
        spOnline = transform.Find("SpOnline").GetComponent<UISprite>();
        spOffline = transform.Find("SpOffline").GetComponent<UISprite>();
        spGarland = transform.Find("HeadGarland").GetComponent<UISprite>();
        NGUITools.SetActive(spGarland, false);
        spNew = transform.Find("ImgNew").GetComponent<UISprite>();

        btnAddGay = FindComponent<Button>("BtnAddGay");
        btnAddGay.onClick = ClickAddGay;

        goIsGay = FindTransform("ImgIsGay").gameObject;

        // Lists are filled in index order, so entry i is star slot i, the layout UpdateGrade and
        // UpdateShowStarBg index into.
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            m_starList.Add(transform.FindChild("GoGrade/GoStarImg/StarFg" + i).gameObject);
            m_starBgList.Add(transform.FindChild("GoGrade/GoStarBgImg/StarBg" + i).gameObject);
        }
    }

    public void SetData(FriendData friendData)
    {
        // A row given another player drops the previous player's head; a refresh of the same
        // player keeps the loaded one.
        bool isOtherPlayer = this.friendData == null || this.friendData.Id != friendData.Id;
        this.friendData = friendData;
        lbName.text = friendData.Name;
        SetSex(friendData.Sex);
        if (friendData.isNear)
            lbLocation.text = CommonUtils.GetDistanceContend(friendData.distance);
        else
            lbLocation.text = friendData.Location.ToString();
        // The default head cycles over three sprites by id: id 7 gives 7 % 3 + 1 = 2, so
        // "friendhead2".
        spHead.spriteName = "friendhead" + (friendData.Id % 3 + 1);
        if (isOtherPlayer)
        {
            NGUITools.SetActive(texHead, false);
            NGUITools.SetActive(spHead, true);
        }
        // UpdateHead loads only while the texture is hidden, so on a refresh of the same player
        // with a head already loaded nothing is requested again.
        UpdateHead(friendData.AvatarUrl);
        UpdateGrade();
        spEach.gameObject.SetActive(friendData.IsEach);
        spOnline.gameObject.SetActive(friendData.IsOnline);
        spOffline.gameObject.SetActive(!friendData.IsOnline);
        spNew.gameObject.SetActive(friendData.IsNew);

        UpdateIsGay();

        // The defriend tab shows only the defriend button; the other tabs show follow and, when
        // the friend is in a fight room, play.
        if(FriendView.Instance.Tab == FriendType.Defriend)
        {
            btnDefriend.SetActive(true);
            btnAddFollow.SetActive(false);
            btnPlay.SetActive(false);
        }
        else
        {
            btnDefriend.SetActive(false);
            btnAddFollow.SetActive(true);
            addFollowButton.SetId(friendData.Id);
            btnPlay.SetActive(!string.IsNullOrEmpty(friendData.FightRoom));
        }
        
    }

    /// <summary>
    /// Needs SetData to have run first; before that it does nothing.
    /// </summary>
    public void SetName()
    {
        if (friendData == null) return;
        PersonCenterModule.Instance.SetVIPName(friendData.Id, lbName, 1);
        PersonCenterModule.Instance.SetVIPGarland(friendData.Id,spGarland);
    }

    public void UpdateHead(string url)
    {
        // An active texture means a head is already shown, and an empty url has nothing to load;
        // either case keeps the current head.
        if (texHead == null || texHead.isActiveAndEnabled) return;
        if (url == null || url.Length == 0) return;
        AssetManager.Instance.LoadHead(url, (obj) =>
        {
            Texture2D texture = obj as Texture2D;
            // The load finishes later, so the view may have closed in the meantime; the sprite is
            // hidden only once a texture has actually arrived.
            if (texture != null
                && FriendView.Instance.isOpened
                && texHead != null
                )
            {
                NGUITools.SetActive(texHead, true);
                texHead.mainTexture = texture;
                NGUITools.SetActive(spHead, false);
            }
        });
    }
    /// <summary>
    /// Up to seven stars are drawn as icons: with 3 stars, slots 0 to 2 light. With 9 stars the
    /// icons are hidden and "9" is shown.
    /// </summary>
    private void UpdateGrade()
    {
        int score = (int)friendData.Score;
        int star = Com.Data.TGrade.GetGradeStar(score);
        m_lblGrade.text = Com.Data.TGrade.GetGradeName(score);
        m_spGradeIcon.spriteName = PersonCenterModule.GetGradeIcon(score);

        if (star > MAX_STARSHOW)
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

            for (int i = 0; i < MAX_STARSHOW; i++)
            {
                m_starList[i].SetActive(star > i);
            }

            UpdateShowStarBg(Com.Data.TGrade.GetGradeMaxStar(score));
        }
    }

    /// <summary>
    /// Lights background slots below showStar minus one: a grade maximum of 5 lights backgrounds 0
    /// to 3. A maximum of 0 or 1 lights none.
    /// </summary>
    private void UpdateShowStarBg(int showStar)
    {
        showStar--;
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            if (showStar > i)
                m_starBgList[i].SetActive(true);
            else
                m_starBgList[i].SetActive(false);
        }
    }

    public void SetSex(int sex)
    {
        // Only 1 selects the boy icon; every other value, 0 included, shows the girl icon.
        if (sex == 1)
            spSex.spriteName = "icon_boy";
        else
            spSex.spriteName = "icon_girl";
    }

    private void ClickAddInvite(GameObject go)
    {
        TeamControl.Instance.InviteTeamer(friendData.Id);
    }

    private void ClickPersonCenter(GameObject go)
    {
        PersonCenterModule.Instance.OpenCenterView(friendData.Id);
    }

    public void UpdateFollow()
    {
        if (friendData.IsFollow)
        {
            spAddFollow.spriteName = "button-yiguanzhu";
        }
        else
        {
            spAddFollow.spriteName = "button-guanzhu";
        }

        // The highlight copies the background sprite, so pressing the button does not change its
        // look.
        spAddFollowHighLight.spriteName = spAddFollow.spriteName;
    }

    /// <summary>
    /// While selection mode is on (isShow), the check button shows the friend's current IsGay state
    /// and the marker is hidden. Turning selection off brings the marker back through UpdateIsGay.
    /// </summary>
    public void UpdateGaySelect(bool isShow)
    {
        btnAddGay.SetActive(isShow);
        NGUITools.SetActive(btnAddGay.highLight, friendData.IsGay);
        if (friendData.IsGay) btnAddGay.background.spriteName = "panel-xuanzhong";
        else btnAddGay.background.spriteName = "panel-weixuanzhong";
        if (!isShow)UpdateIsGay(); else goIsGay.SetActive(false);
    }

    public void UpdateIsGay()
    {
        // The marker shows only on the Follow and Fans tabs, and only for friends flagged IsGay.
        goIsGay.SetActive((friendData.IsGay) && ((FriendView.Instance.Tab == FriendType.Follow || FriendView.Instance.Tab == FriendType.Fans)));
    }

    private void ClickPlay(GameObject go)
    {
        FriendControl.Instance.Send1609_EnterFriendRoom(friendData.Id, friendData.FightRoom, 0);
    }

    private void ClickDeFriend(GameObject go)
    {
        FriendControl.Instance.Send1620_DeleteDefriend(friendData.Id);
    }

    void ClickAddGay(GameObject go)
    {
        // The limit stops only additions: a friend already in the list can always be removed.
        if (FriendModel.Instance.CheckGayIsMax(friendData.Id))
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241240, TGlobalParam.GetInt("sfriend_num")), 2.0f);
            return;
        }
        // The background is set from the highlight's state before it flips, so both end up showing
        // the new choice. SetGayList then toggles the id the same way, keeping the row and the
        // list in step.
        if (!btnAddGay.highLight.gameObject.activeSelf)
            btnAddGay.background.spriteName = "panel-xuanzhong";
        else btnAddGay.background.spriteName = "panel-weixuanzhong";
        NGUITools.SetActive(btnAddGay.highLight, !btnAddGay.highLight.gameObject.activeSelf);
        FriendModel.Instance.SetGayList(friendData.Id);
    }
}
