/*
 * Runs a full-screen loading screen that shows a simulated progress percentage, scrolls two
 * foreground strips, and can switch to a confirm panel when the SDK login is lost. Update advances
 * the progress value each frame and holds it at 99% until LoadFinish starts a fast fill, which
 * closes the view when it reaches 100%. SdkLoginStats and ShowLoginOutUI put the view into its
 * confirm state, and both the confirm button and the SDK button lead back into login through
 * ClickSdkLogin. Three quick taps on the version button open HelperView. SetNotice shows a server
 * notice only if the client version passes a check.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
using Com.Game;
using DORVOZA.Common;

public class LoadingView : BaseView<LoadingView>
{
    /// <summary>
    /// Wrap width for the scrolling strips: fg1X goes back to 0 once it passes this value, and the
    /// second strip is placed this width, less 2, behind the first.
    /// </summary>
    private const int FG_LEN = 315;
    /// <summary>
    /// Displayed progress from 0 to 1. It grows by fixed steps in Update, so it does not measure
    /// real loading.
    /// </summary>
    private float loadingNum = 0f;
    private GameObject goLoading;
    private GameObject goConfirm;
    private UILabel lblConfirm;
    private Button btnConfirm;
    private UIPanel loadingMark;
    private UILabel loadingInfo;
    private UILabel loadingNotice;
    private Button loginSdkBtn;
    private Transform loadingFg1;
    private Transform loadingFg2;
    private float fg1X;
    /// <summary>
    /// Set by LoadFinish. It switches Update to the fast fill and triggers the close when progress
    /// reaches 1.
    /// </summary>
    private bool isShouldClose = false;
    private float closeDuration;
    /// <summary>
    /// Time added up while progress is held at 0.99 and LoadFinish has not been called.
    /// </summary>
    private float percent99Time;
    /// <summary>
    /// Makes sure each diagnostic code is uploaded at most once. Neither this flag nor isUpload1204
    /// is reset when the view reopens.
    /// </summary>
    private bool isSend99;
    /// <summary>
    /// Number of version-button taps counted inside the current reset window.
    /// </summary>
    private int clearVersionCount = 0;
    private UInt32 clearTimerId = 0;
    private UILabel lblVersion;             //版本号
    private Button btnVersion;              //版本号按钮
    private bool isUpload1204;
    public override string prefabName { get { return "LoadingView"; } }
    public override bool isFullUI { get { return true; } }
    public override bool isNeedShowBg { get { return true; } }
    public override bool isHideFxWhenOpen { get { return false; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }
    public override bool isDestory { get { return false; } }
    private bool _isLogin = false;//是不是已经登录
    public bool isLogin { get => _isLogin; set => _isLogin = value; }

    private bool _isStopLoading = false;
    /// <summary>
    /// When true, Update stops moving the progress bar but still carries out a pending close.
    /// </summary>
    public bool isStopLoading { get => _isStopLoading; set => _isStopLoading = value; }

    protected override void Init()
    {
        loadingInfo = FindComponent<UILabel>("loading_info2");
        loadingNotice = FindComponent<UILabel>("loading_notice");
        goLoading = FindTransform("Loading2").gameObject;
        loadingFg1 = FindTransform("loading_fg2_1");
        loadingFg2 = FindTransform("loading_fg2_2");
        loginSdkBtn = FindComponent<Button>("loginSdk_button");
        // The SDK button starts hidden. It and the confirm button both lead to ClickSdkLogin.
        loginSdkBtn.onClick += ClickSdkLogin;
        loginSdkBtn.SetActive(false);

        goConfirm = FindTransform("Confirm").gameObject;
        lblConfirm = FindComponent<UILabel>("LblConfirm");
        btnConfirm = FindComponent<Button>("BtnConfirm");

        /// <summary>
        /// 适配背景图片
        /// </summary>
        FindTransform("background_img").gameObject.SetActive(AppStart.ServerType != 5 && AppStart.ServerType != 7);
        // Only one of the two backgrounds is ever active: this one when ServerType is 5 or 7, and
        // the default one otherwise.
        FindTransform("background_img_tcs").gameObject.SetActive(AppStart.ServerType == 5 || AppStart.ServerType == 7);

        // Plain assignment replaces any existing handler, unlike the += used for the SDK button.
        btnConfirm.onClick = ClickSdkLogin;

        lblVersion = FindComponent<UILabel>("lblVersion");
        btnVersion = FindComponent<Button>("btnVersion");
        btnVersion.onClick = ClickBtnVersion;
    }

    protected override void HanderAfterOpenView()
    {
        // isDestory is false, so the view is kept after closing, and every open resets the
        // counters, progress and strip position left from the last run.
        base.HanderAfterOpenView();
        clearVersionCount = 0;
        loadingNum = 0;
        fg1X = 0f;
        percent99Time = 0f;
        isShouldClose = false;
        loadingInfo.text = "游戏资源正在加载：0%";
        UpdateVersion(ClientUpdate.LocalStreamVersion);
        // If the default UI object is still held, it is destroyed and unused assets are unloaded
        // so that its resources can be freed.
        if (ViewTree.defaultui != null)
        {
            Object.Destroy(ViewTree.defaultui);
            ViewTree.defaultui = null;
            Resources.UnloadUnusedAssets();
        }
        goLoading.SetActive(true);
        goConfirm.SetActive(false);
    }

    public override void AutoUpdateWhenTopClose()
    {
    }

    public override void CloseView(float duration = 0)
    {
        // Does nothing unless the view is open and loaded, so calls after the first close have no
        // effect.
        if (!isOpened || !isLoaded) return;
        percent99Time = 0;
        loadingNum = 0;
        loginSdkBtn.gameObject.SetActive(false);
        base.CloseView(duration);
    }

    public override void Update()
    {
        // While the view is closed or paused, nothing animates, but a close that is already armed
        // still runs with the stored duration.
        if (!isOpened || isStopLoading)
        {
            if (isShouldClose && isOpened)
            {
                CloseView(closeDuration);
            }
            return;
        }

        // After LoadFinish the value grows by 0.1 per frame, so from 0.99 it is clamped to 1 on
        // the next frame.
        if (isShouldClose)
        {
            loadingNum += 0.1f;
        }
        else
        {
            // Before LoadFinish the step gets smaller as progress grows. It is 0.004 below 0.4,
            // about 100 frames from 0. It is 0.002 up to 0.7, about 150 frames. After that it is
            // 0.0003, so going from 0.7 to 0.99 takes about 970 frames.
            if (loadingNum < 0.4f)
                loadingNum += 0.004f;
            else if (loadingNum > 0.7f)
                loadingNum += 0.0003f;
            else
                loadingNum += 0.002f;
        }

        loadingNum = loadingNum > 1f ? 1f : loadingNum;
        // Without LoadFinish the bar never passes 99%. Once it has been held there for more than 5
        // logicFrameTime units, code 1203 is uploaded with the map id if a map is set, or 1204 if
        // not. Neither is uploaded during full server maintenance.
        if (loadingNum >= 0.99f && !isShouldClose)
        {
            percent99Time += World.logicFrameTime;
            loadingNum = 0.99f;
            if (percent99Time > 5f)
            {
                if (!World.isAllServerMaintenance)
                {
                    if (SceneManager.Instance.mapId > 0)
                    {
                        if (!isSend99)
                        {
                            isSend99 = true;
                            OutLog.UploadErrorCode("1203", "mapId=" + SceneManager.Instance.mapId);
                        }
                    }
                    else
                    {
                        if (!isUpload1204)
                        {
                            isUpload1204 = true;
                            OutLog.UploadApmCode("1204", "");
                        }
                    }
                }
            }
        }
        // Moving 2.3625 per frame, the strip wraps at 315 after 134 frames. The second strip sits
        // at fg1X - 313, so the two overlap by 2 at the seam.
        fg1X += 2.3625f;
        if (fg1X > FG_LEN)
        {
            fg1X = 0;
        }
        loadingFg1.localPosition = new Vector3(fg1X, 0, 0);
        loadingFg2.localPosition = new Vector3(fg1X - FG_LEN + 2f, 0, 0);
        // The cast truncates, so 0.999 shows as 99%.
        loadingInfo.text = "游戏资源正在加载：" + (int)(loadingNum * 100) + "%";
        // isShouldClose is cleared before CloseView, so the close is started only once.
        if (loadingNum >= 1f)
        {
            if (isShouldClose)
            {
                isShouldClose = false;
                CloseView(closeDuration);
            }
        }
    }

    /// <summary>
    /// Call this when real loading is done. The fade duration is stored for CloseView. A call made
    /// while the view is not open is ignored.
    /// </summary>
    public void LoadFinish(float closeAplhaDuration = 0)
    {
        if (isOpened)
        {
            closeDuration = closeAplhaDuration;
            isShouldClose = true;
        }
    }

    /// <summary>
    /// Records the login state. A false result shows the confirm panel with the given text, or with
    /// the default logged-out message if the text is empty.
    /// </summary>
    public void SdkLoginStats(bool isSdkLogin, String text = "")
    {
        isLogin = isSdkLogin;
        if (!isSdkLogin)
        {
            ShowLoginOutUI(text);
        }
    }

    /// <summary>
    /// In the Windows editor the SDK is skipped: login is marked complete and server verification
    /// starts at once. On other platforms the SDK login starts instead. In both cases the view goes
    /// back to its loading state.
    /// </summary>
    private void ClickSdkLogin(GameObject obj)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Com.SDK.SDKManager.isLoginComplete = true;
            World.main.Start10_ServerVerify(0);
        }
        else
        {
            Com.SDK.SDKManager.SDKLogin();
        }

        goLoading.SetActive(true);
        loginSdkBtn.gameObject.SetActive(false);
        goConfirm.SetActive(false);

    }

    private void ShowLoginOutUI(String text = "")
    {
        // If the view is closed, it is opened first and the panels are switched in the open
        // callback. Otherwise they are switched at once.
        if (!isOpened || !isLoaded)
        {
            OpenView(0, () =>
            {
                goLoading.SetActive(false);
                goConfirm.SetActive(true);
                if (string.IsNullOrEmpty(text))
                {
                    lblConfirm.text = "账号已退出，请重新登录";
                }
                else
                {
                    lblConfirm.text = text;
                }
            });
        }
        else
        {
            goLoading.SetActive(false);
            goConfirm.SetActive(true);
            if (string.IsNullOrEmpty(text))
            {
                lblConfirm.text = "账号已退出，请重新登录";
            }
            else
            {
                lblConfirm.text = text;
            }
        }
    }

    public void UpdateConfirmText(String text)
    {
        lblConfirm.text = text;
    }

    private void ClickBtnVersion(GameObject go)
    {
        // Each tap cancels and restarts a 3000 timer that sets the count back to 0, so taps only
        // add up while each comes before the timer fires. Three such taps open HelperView, and a
        // longer pause starts the count over.
        TimerHeap.DelTimer(clearTimerId);
        clearTimerId = TimerHeap.AddTimer(3000, 0, () =>
        {
            clearVersionCount = 0;
        });
        clearVersionCount++;
        if (clearVersionCount >= 3)
        {
            Singleton<HelperView>.Instance.OpenView();
        }
    }

    public void UpdateVersion(String version)
    {
        if (lblVersion != null)
        {
            lblVersion.text = "当前版本：" + version;
        }
    }

    /// <summary>
    /// A notice of the form flag#version#text is shown only if the local Application.version passes
    /// the check chosen by flag. A string that does not split into exactly three parts is shown as
    /// it is, and null or empty clears the label.
    /// </summary>
    public void SetNotice(string notice)
    {
        if (loadingNotice != null)
        {
            if (string.IsNullOrEmpty(notice))
            {
                notice = "";
                loadingNotice.text = notice;
            }
            else
            {
                string[] temp = notice.Split('#');
                if (temp.Length == 3)
                {
                    int flag = int.Parse(temp[0]);
                    string serverVersion = temp[1];
                    string text = temp[2];
                    string localVersion = Application.version;
                    
                    // This uses the result of ParserVersion(local, server). Flag 1 keeps the
                    // notice when the result is not positive, 2 when it is zero, and 3 when it is
                    // not negative. If the notice is filtered out, or the flag is unknown, the
                    // label keeps its earlier text.
                    if (flag == 1)
                    {
                        //显示小于serverVersion版本的客户端
                        if (ClientUpdate.ParserVersion(localVersion, serverVersion) > 0)
                            return;
                    }
                    else if (flag == 2)
                    {
                        //显示等于serverVersion版本的客户端
                        if (ClientUpdate.ParserVersion(localVersion, serverVersion) != 0)
                            return;
                    }
                    else if (flag == 3)
                    {
                        //显示大于serverVersion版本的客户端
                        if (ClientUpdate.ParserVersion(localVersion, serverVersion) < 0)
                            return;
                    }
                    else
                    {
                        OutLog.Error(null, "unkown flag=" + flag);
                        return;
                    }
                    loadingNotice.text = text;
                }
                else
                {
                    loadingNotice.text = notice;
                }
            }
        }
    }
}
