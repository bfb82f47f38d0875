/*
 * Runs the share screen, which on open requests balloon counts through ShareControl, invite
 * progress from ChestModel and a share URL from the SDK, and shows a waiting view. The answers
 * return through public methods: SetShareData fills the link and QR texture and closes the waiting
 * view, UpdateBallonNumber shows the counts and UpdateFriendInvite the invite progress. The
 * buttons copy or share the URL, save the QR image as a JPG, and claim or explain the invite
 * reward box. On iOS phones an extra panel links to the comment screen and the app store.
 */
using System;
using UnityEngine;
using Com.Data;
using Com.SDK;
using DORVOZA.Common;

/// <summary>
/// 分享界面
/// </summary>
public class ShareView : BaseView<ShareView>
{
    public override string prefabName { get { return "ShareView"; } }
    public override bool isFullUI { get { return true; } }
    public override bool isNeedShowBg { get { return true; } }
    public override bool isMutexUI { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }

    private Button m_btnClose;
    private Button m_btnCopy;
    private Button m_btnSave;
    private Button m_btnShare;

    private UILabel m_lblLink;
    private UILabel m_lblGetDesc;
    private UILabel m_lblBallToday;
    private UILabel m_lblBallAll;
    private UILabel m_lblRoleName;
    private UILabel m_lblPersonDesc;

    private UITexture m_texShareQc;
    private UITexture m_texShareBg;
    private UITexture m_texShareIcon;//蛋仔头像

    /// <summary>
    /// Filled by SetShareData; copy and share do nothing while shareUrl is empty.
    /// </summary>
    public string shareTitle;
    public string shareDesc;
    public string shareUrl;
    public string shareIconUrl;
    private GameObject m_goIosShare;
    private Button m_btnCommentDesc;
    private Button m_btnGoComment;

    private Button m_btnBox;
    private UISlider m_sliderFriend;

    GameObject m_goRewardTip;
    UILabel m_lblTipDesc;
    UILabel m_lblBallNum;
    UISprite m_spRewardIcon;

    Button m_btnKnow;
    private GameObject m_goBoxLight;

    protected override void Init()
    {
        m_btnClose = FindComponent<Button>("BtnClose");
        m_btnCopy = FindComponent<Button>("BtnCopy");
        m_btnSave = FindComponent<Button>("BtnSave");
        m_btnShare = FindComponent<Button>("BtnShare");

        m_lblLink = FindComponent<UILabel>("LblShareLink");
        m_lblGetDesc = FindComponent<UILabel>("LblGetDesc");
        m_lblBallToday = FindComponent<UILabel>("LblBallToday");
        m_lblBallAll = FindComponent<UILabel>("LblBallAll");
        m_lblRoleName = FindComponent<UILabel>("LblRoleName");
        m_lblPersonDesc = FindComponent<UILabel>("LblPersonDesc");

        m_texShareQc = FindComponent<UITexture>("ShareQcTex");
        m_texShareBg = FindComponent<UITexture>("ShareTex");
        m_texShareIcon = FindComponent<UITexture>("ShareHeadImg");

        m_goIosShare = FindTransform("GoIosShare").gameObject;
        m_btnCommentDesc = FindComponent<Button>("BtnCommentDesc");
        m_btnGoComment = FindComponent<Button>("BtnGoComment");
        // The review panel is shown only on iOS phones.
        m_goIosShare.SetActive(World.isIosPhone);

        m_btnBox = FindComponent<Button>("BtnBox");
        m_sliderFriend = FindComponent<UISlider>("GoFLSlider");

        m_goRewardTip = FindTransform("GoRewardTip").gameObject;
        m_lblBallNum = FindComponent<UILabel>("LblBallNum");
        m_lblTipDesc = FindComponent<UILabel>("LblTipDesc");
        m_spRewardIcon = FindComponent<UISprite>("RewardIcon");
        m_btnKnow = FindComponent<Button>("BtnTipKnow");

        m_goBoxLight = FindTransform("boxLight").gameObject;

        m_btnClose.onClick = OnClickClose;
        m_btnCopy.onClick = OnClickCopy;
        m_btnSave.onClick = OnClickSave;
        m_btnShare.onClick = OnClickShare;

        m_btnCommentDesc.onClick = OnClickCommentDesc;
        m_btnGoComment.onClick = OnClickGoComment;

        m_btnBox.onClick = OnClickBox;
        m_btnKnow.onClick = OnClickKnow;
        
        m_btnCopy.label.text = TLanguage.GetContent(240019);//复制
        m_btnSave.label.text = TLanguage.GetContent(240021);//保存
        m_btnShare.label.text = TLanguage.GetContent(240020);//分享
        m_lblPersonDesc.text = TLanguage.GetContent(240027);
        FindComponent<UILabel>("LblGetTitle").text = TLanguage.GetContent(240025);//奖励
        m_lblGetDesc.text = TLanguage.GetContent(240026);
        m_btnGoComment.label.text = TLanguage.GetContent(240449);
        FindComponent<UILabel>("LblIosShareDesc").text = TLanguage.GetContent(240448);
        m_btnKnow.label.text = TLanguage.GetContent(240215);
        FindComponent<UILabel>("lblFriendDesc").text = TLanguage.GetContent(240470); 
        // Saves the logo file that OnClickShare later passes by
        // PersonCenterModule.LOGO_LOCAL_PATH.
        Singleton<PersonCenterModule>.Instance.SaveLogoToLocal();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        Singleton<ShareControl>.Instance.Send_1514_ShareBallon();      //请求球球数量
        // Closed by SetShareData once the share data arrives.
        Singleton<WaitingView>.Instance.OpenView(0f);
        
        Singleton<ChestModel>.Instance.ReqGetInviteInfo();             //请求分享信息
        SDKManager.getShareUrl(Singleton<LoginModel>.Instance.suid, Singleton<LoginModel>.Instance.pid, Singleton<PersonCenterModule>.Instance.GetRoleName(), "1", 
            Singleton<LoginModel>.Instance.serverId, Singleton<LoginModel>.Instance.serverName, "");
        m_lblRoleName.text = Singleton<PersonCenterModule>.Instance.GetRoleName();
    }

    #region 按钮响应
    void OnClickClose(GameObject go)
    {
        CloseView();
    }

    void OnClickCopy(GameObject go)
    {
        if (string.IsNullOrEmpty(shareUrl))
            return;
        PhoneUtil.CopyTextToPhone(shareUrl);
    }

    /// <summary>
    /// Writes the QR texture as a JPG to persistentDataPath, overwriting any earlier file of that
    /// name; a write error is logged and reported to the player instead of thrown. Nothing happens
    /// if the texture is missing or not a Texture2D.
    /// </summary>
    void OnClickSave(GameObject go)
    {
        Texture2D t2d = m_texShareQc.mainTexture as Texture2D;

        if (t2d == null)
            return;

        string filePath = Application.persistentDataPath + "/ccdzz_myshare.jpg";
        byte[] bytes = t2d.EncodeToJPG();
        try {
            System.IO.File.WriteAllBytes(filePath, bytes);
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240028, filePath), 2f);
        } catch (System.Exception ex)
        {
            OutLog.Important("Save ccdzz_myshare.jpg err:" + ex.Message);
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240029), 2f);
        }
    }

    void OnClickShare(GameObject go)
    {
        if (string.IsNullOrEmpty(shareUrl))
            return;

        // Records a share log entry before handing off to the SDK.
        Singleton<LoginModel>.Instance.SetShareLogData(3, 0);
                                     
        SDKManager.sdkShare(shareTitle, shareDesc, shareUrl, PersonCenterModule.LOGO_LOCAL_PATH);
    }

    void OnClickCommentDesc(GameObject go)
    {
        Singleton<ShareCommentView>.Instance.OpenView();
    }

    void OnClickGoComment(GameObject go)
    {
        SDKManager.openAppStore();
    }

    /// <summary>
    /// At the max invite level the box does nothing; when canGetReward is 1 it claims the reward,
    /// otherwise it shows how many invites are still needed.
    /// </summary>
    void OnClickBox(GameObject go)
    {
        if (Singleton<ChestModel>.Instance.IsInviteMax())
            return;
        if (Singleton<ChestModel>.Instance.canGetReward == 1)
            Singleton<ChestModel>.Instance.ReqGetInviteReward();
        else
            ShowInviteRewardTip();
    }

    void OnClickKnow(GameObject go)
    {
        m_goRewardTip.SetActive(false);
        // Requests invite info again after the tip is dismissed.
        Singleton<ChestModel>.Instance.ReqGetInviteInfo();
    }

    #endregion
    #region 外部调用
    /// <summary>
    /// Stores the strings even while the view is closed, so copy and share can use them later; the
    /// link label, QR texture and waiting view are only touched once the view is opened and loaded.
    /// </summary>
    public void SetShareData(string url, string title, string desc, string iconUrl, string qrData)
    {
        shareTitle = title;
        shareDesc = desc;
        shareUrl = url;
        shareIconUrl = iconUrl;

        if (!isOpened || !isLoaded)
            return;

        if (m_lblLink == null)
            return;

        // qrData must be Base64 image bytes; Convert.FromBase64String throws on null or malformed
        // input.
        byte[] data = Convert.FromBase64String(qrData);

        m_lblLink.text = url;
        // LoadImage replaces the 256x256 placeholder size with the decoded image's size.
        Texture2D tex = new Texture2D(256, 256);
        tex.LoadImage(data);
        m_texShareQc.mainTexture = tex;

        Singleton<WaitingView>.Instance.CloseView();
    }

    public void UpdateFriendInvite()
    {
        if (!isOpened || !isLoaded)
            return;

        // Progress is measured against need_count in the TFriendInvite row of the current invite
        // level.
        TFriendInvite levelData = TData<TFriendInvite>.GetData((int)Singleton<ChestModel>.Instance.inviteLevel);

        if (Singleton<ChestModel>.Instance.IsInviteMax())
            NGUITools.SetActive(m_btnBox.highLight, true);
        else
            NGUITools.SetActive(m_btnBox.highLight, false);

        // The ratio is clamped to 1 for the slider, but the label keeps the raw numbers: 7 invites
        // of 5 needed give a full slider and "7/5".
        float value = (float)Singleton<ChestModel>.Instance.inviteNum / levelData.need_count;
        m_sliderFriend.value = value > 1 ? 1 : value;
        m_sliderFriend.label.text = Singleton<ChestModel>.Instance.inviteNum + "/" + levelData.need_count;
        // The glow marks a reward that can be claimed.
        if (1 == Singleton<ChestModel>.Instance.canGetReward)
        {
            m_goBoxLight.SetActive(true);
        }
        else
        {
            m_goBoxLight.SetActive(false);
        }
    }

    #endregion
    /// <summary>
    /// Shows the invites still needed for the current level, never below zero: need 5 and have 3
    /// gives 2, need 5 and have 6 gives 0.
    /// </summary>
    public void ShowInviteRewardTip()
    {
        m_goRewardTip.SetActive(true);

        var data = TData<TFriendInvite>.GetData((int)Singleton<ChestModel>.Instance.inviteLevel);
        int remainingPerson = data.need_count - (int)Singleton<ChestModel>.Instance.inviteNum;
        remainingPerson = remainingPerson > 0 ? remainingPerson : 0;
        m_lblTipDesc.text = TLanguage.GetContent(240465, remainingPerson);
        
        UpdateReward(data);
    }

    /// <summary>
    /// Turns the highlight on at once, then shows the claimed-reward tip for the given level after
    /// a TimerHeap delay of 500.
    /// </summary>
    public void ShowGetRewardTip(int level)
    {
        if (!isOpened || !isLoaded)
            return;

        NGUITools.SetActive(m_btnBox.highLight, true);

        var data = TData<TFriendInvite>.GetData(level);

        TimerHeap.AddTimer(500, 0, () =>
        {
            m_goRewardTip.SetActive(true);
            m_lblTipDesc.text = TLanguage.GetContent(240466);
            UpdateReward(data);
        });
    }

    /// <summary>
    /// Balloons take priority: a positive ball_reward shows that count with the balloon sprite,
    /// otherwise candy_reward shows with the candy sprite, even when it is zero.
    /// </summary>
    public void UpdateReward(TFriendInvite data)
    {
        if (data.ball_reward > 0)
        {
            m_lblBallNum.text = data.ball_reward.ToString();
            m_spRewardIcon.spriteName = "panel-qiqiu";
        }
        else
        {
            m_lblBallNum.text = data.candy_reward.ToString();
            m_spRewardIcon.spriteName = "icon-tangguo";
        }
    }
    #region 其他界面显示
    public void MakeQrCodeTex()
    {
	}

    /// <summary>
    /// Called from ShareControl's 1514 reply; shows today's and this month's counts against the
    /// global params dailylimit_share and monthlimit_share.
    /// </summary>
    public void UpdateBallonNumber()
    {
        m_lblBallToday.text = string.Format(TLanguage.GetContent(240023), Singleton<ChestModel>.Instance.TodayGetBalls, TGlobalParam.GetInt("dailylimit_share"));
        m_lblBallAll.text = string.Format(TLanguage.GetContent(240785), Singleton<ChestModel>.Instance.MonthGetBalls, TGlobalParam.GetInt("monthlimit_share"));

    }
    #endregion
}
