/*
 * Shows a confirmation dialog in one of two layouts: a single OK button, or a sure/cancel pair.
 * Every public entry ends in SetContent, which either skips the dialog because the caller's "don't
 * show again" key was stored earlier (running the sure action at once) or resets the text, mask
 * and checkbox for a new dialog. The click handlers read the stored callbacks, save the checkbox
 * choice under the current key, and close the view with closeDuration. The suppressed keys are
 * held in an in-memory dictionary on the view instance, and ConfirmViewParam bundles the same
 * arguments for Show.
 */
using System.Collections.Generic;
using System;
using Com.Data;
using UnityEngine;


public class ConfirmView : BaseView<ConfirmView>
{
    Button btnOk;
    Button btnSure;
    Button btnCancel;
    Button btnDontShowAgain;
    UISprite spMark;
    UILabel lblText;
    UIScrollView txtContainer;
    GameObject imgMask;
    UILabel lblShowAgain;
    /// <summary>
    /// Callbacks for the dialog being shown, overwritten by each Show call; ShowSure sets only
    /// actionSure, and its layout hides the cancel button.
    /// </summary>
    Action actionSure;
    Action actionCancel;
    /// <summary>
    /// Passed to OpenView when a relive dialog opens and to CloseView on every click; each click
    /// handler sets it back to 0 after closing.
    /// </summary>
    float closeDuration = 0f;//常规情况下0秒，复活情况下1秒

    #region BaseView override

    public override string prefabName
    {
        get
        {
            return "ConfirmView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isNeedShowBg
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 是否互斥界面
    /// </summary>
    public override bool isMutexUI
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// 是否永久存在
    /// </summary>
    public override bool isDestory
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 是否显示在战斗界面
    /// </summary>
    public override bool isShowInBattle
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// 窗口打开时，隐藏主界面按钮的特效
    /// </summary>
    public override bool isHideFxWhenOpen
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// 窗口关闭后，直接刷新主界面的顶端窗口
    /// </summary>
    public override bool isNeedUpdateLastTopUIWhenClose
    {
        get
        {
            return false;
        }
    }


    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUI;
        }
    }

    /// <summary>
    /// Looks up the prefab's child widgets by name and wires the four buttons; the mask starts
    /// hidden and SetContent shows it per dialog.
    /// </summary>
    protected override void Init()
    {
        btnOk = FindComponent<Button>("BtnOk");
        btnSure = FindComponent<Button>("BtnSure");
        btnCancel = FindComponent<Button>("BtnCancel");
        btnDontShowAgain = FindComponent<Button>("BtnShowAgain");
        spMark = FindComponent<UISprite>("ImgMark");
        NGUITools.SetActive(spMark, _isDontShowAgain);
        lblText = FindComponent<UILabel>("LblText");
        txtContainer = FindComponent<UIScrollView>("TextContainer");
        imgMask = FindTransform("imgMask").gameObject;
        imgMask.SetActive(false);
        lblShowAgain = FindComponent<UILabel>("lblShowAgain");

        btnOk.onClick += ClickBtnOk;
        btnSure.onClick += ClickBtnSure;
        btnCancel.onClick += ClickBtnCancel;
        btnDontShowAgain.onClick += ClickBtnDontShowAgain;


    }
    #endregion

    /// <summary>
    /// Resolves the text id to a string; when isDontShowAgain is set, the resolved text itself
    /// becomes the suppression key, so two dialogs with the same text share one remembered choice.
    /// </summary>
    public void ShowSure(int chineseId, ConfirmBtnType btn = ConfirmBtnType.Sure, Action sureAction = null, bool showMask = true, bool isDontShowAgain = false)
    {
        string content = TLanguage.GetContent(chineseId);
        ShowSure(content, btn, sureAction, showMask, isDontShowAgain ? content : "");
    }

    public void ShowSure(string content, ConfirmBtnType btn = ConfirmBtnType.Sure, Action sureAction = null, bool showMask = true, string dontShowAgainKey = "")
    {
        // A true result means the key is already suppressed: SetContent has already run sureAction
        // and the dialog is not opened.
        bool isReturn = SetContent(content, sureAction, showMask, dontShowAgainKey);
        if (isReturn) return;
        btnOk.SetActive(true);
        btnSure.SetActive(false);
        btnCancel.SetActive(false);
        btnOk.label.text = GetBtnText(btn);
        this.actionSure = sureAction;
        // Relive dialogs open with a 1 second duration and keep it in closeDuration so the OK
        // click closes with the same duration.
        if (btn == ConfirmBtnType.Relive)
        {
            closeDuration = 1f;
            OpenView(closeDuration);
        }
        else
        {
            OpenView(0);
        }
    }
    /// <summary>
    /// Overload chain: text id to string, then the bool flag to a key, then the string-key version
    /// that does the work.
    /// </summary>
    public void ShowSureCancel(int chineseId, ConfirmBtnType sureBtn = ConfirmBtnType.Sure, Action sureAction = null, ConfirmBtnType cancelBtn = ConfirmBtnType.Cancel, Action cancelAction = null, bool showMask = true, bool isDontShowAgain = false)
    {
        ShowSureCancel(TLanguage.GetContent(chineseId), sureBtn, sureAction, cancelBtn, cancelAction, showMask, isDontShowAgain);
    }

    public void ShowSureCancel(string content, ConfirmBtnType sureBtn, Action sureAction, ConfirmBtnType cancelBtn, Action cancelAction, bool showMask, bool isDontShowAgain)
    {
        // Turns the flag into a key exactly as the int ShowSure does: the content text, or an
        // empty string, which hides the checkbox.
        ShowSureCancel(content, sureBtn, sureAction, cancelBtn, cancelAction, showMask, isDontShowAgain ? content : "");
    }

    public void ShowSureCancel(string content, ConfirmBtnType sureBtn = ConfirmBtnType.Sure, Action sureAction = null, ConfirmBtnType cancelBtn = ConfirmBtnType.Cancel, Action cancelAction = null, bool showMask = true, string dontShowAgainKey = "")
    {
        bool isReturn = SetContent(content, sureAction, showMask, dontShowAgainKey);
        if (isReturn) return;
        btnOk.SetActive(false);
        btnSure.SetActive(true);
        btnCancel.SetActive(true);
        btnSure.label.text = GetBtnText(sureBtn);
        btnCancel.label.text = GetBtnText(cancelBtn);
        this.actionSure = sureAction;
        this.actionCancel = cancelAction;
        closeDuration = 0f;//窗口关闭方式:不会通过倒计时关闭窗口
        OpenView(0);
    }

    /// <summary>
    /// Routes on hasCancel. The checkbox label is written after the call because SetContent resets
    /// it to the default text; when the key is suppressed the dialog stays closed but the label is
    /// still written.
    /// </summary>
    public void Show(ConfirmViewParam confirmViewParam)
    {
        if (confirmViewParam.hasCancel)
            ShowSureCancel(confirmViewParam.content, confirmViewParam.sureBtn, confirmViewParam.sureAction, confirmViewParam.cancelBtn, confirmViewParam.cancelAction, confirmViewParam.showMask, confirmViewParam.dontShowAgainKey);
        else
            ShowSure(confirmViewParam.content, confirmViewParam.sureBtn, confirmViewParam.sureAction, confirmViewParam.showMask, confirmViewParam.dontShowAgainKey);
        lblShowAgain.text = confirmViewParam.dontShowAgainText;
    }
    #region DontShowAgain

    //"不再显示" 是否选中
    bool _isDontShowAgain = false;
    //当前"不再显示" key
    string _dontShowAgainKey = "";
    //"不再显示" content
    string _content = "";
    //存储选中"不再显示"的content
    Dictionary<string, bool> DicDontShowAgain = new Dictionary<string, bool>();


    /// <summary>
    /// Returns true when the dialog must not open: the key is non-empty and was stored earlier, and
    /// then only sureAction runs, never the cancel action. Otherwise it records the content and key
    /// for the click handlers, shows the checkbox only when a key is given, and resets the mark,
    /// its label and the body text.
    /// </summary>
    bool SetContent(string content, Action sureAction, bool showMask, string dontShowAgainKey)
    {
        bool flag_DontShowAgain = !string.IsNullOrEmpty(dontShowAgainKey);
        if (flag_DontShowAgain && DicDontShowAgain.ContainsKey(dontShowAgainKey))
        {
            if (sureAction != null) sureAction();
            return true;
        }
        _content = content;
        _dontShowAgainKey = dontShowAgainKey;
        btnDontShowAgain.SetActive(flag_DontShowAgain);
        imgMask.SetActive(showMask);

        // Each new dialog starts unchecked, so the choice must be ticked again every time.
        _isDontShowAgain = false;
        lblShowAgain.text = Com.Data.TLanguage.GetContent(240842);

        NGUITools.SetActive(spMark, _isDontShowAgain);
        lblText.text = content;
        return false;
    }

    /// <summary>
    /// Adds or removes a key; empty keys are ignored, so dialogs without a checkbox never store
    /// anything. Dictionary.Add throws if the key is already present; the click path reaches here
    /// only for keys that SetContent found absent when the dialog opened.
    /// </summary>
    public void SetDontShowAgain(string text, bool isDontShowAgain)
    {
        if (string.IsNullOrEmpty(text)) return;
        if (isDontShowAgain)
        {
            DicDontShowAgain.Add(text, isDontShowAgain);
        }
        else
        {
            if (DicDontShowAgain.ContainsKey(text))
                DicDontShowAgain.Remove(text);
        }
    }

    /// <summary>
    /// Same lookup SetContent uses, for callers that want to test suppression before showing
    /// anything.
    /// </summary>
    public bool IsDontShowAgain(string text)
    {
        return DicDontShowAgain.ContainsKey(text);
    }
    #endregion


    /// <summary>
    /// Maps a button type to a localized text id; Ok and Sure share one id. A value with no case
    /// leaves langId at 0, and the enum's own name is shown as the button text.
    /// </summary>
    string GetBtnText(ConfirmBtnType btn)
    {
        int langId = 0;
        switch (btn)
        {
            case ConfirmBtnType.Ok: langId = 230402; break;
            case ConfirmBtnType.Sure: langId = 230402; break;
            case ConfirmBtnType.Relive: langId = 230602; break;
            case ConfirmBtnType.Cancel: langId = 230403; break;
            case ConfirmBtnType.Continue: langId = 230405; break;
            case ConfirmBtnType.Share: langId = 240020; break;
            case ConfirmBtnType.NewGame: langId = 240083; break;
            case ConfirmBtnType.OldGame: langId = 240084; break;
            case ConfirmBtnType.Exit: langId = 240159; break;
            case ConfirmBtnType.ExitWatch: langId = 240252; break;
            case ConfirmBtnType.Restart: langId = 240724; break;
            case ConfirmBtnType.ExitTeam: langId = 240800; break;
            case ConfirmBtnType.Recharge: langId = 240802; break;
            case ConfirmBtnType.Download: langId = 240922; break;
            case ConfirmBtnType.ToSee: langId = 240941; break;
            case ConfirmBtnType.ContinuePlay: langId = 240942; break;
            case ConfirmBtnType.Delete: langId = 240520; break;
            case ConfirmBtnType.Buy: langId = 240861; break;
            case ConfirmBtnType.Know: langId = 240215; break;
        }
        if (langId > 0)
            return TLanguage.GetContent(langId);
        else
            return btn.ToString();
    }

    void ClickBtnOk(GameObject go)
    {
        // The action runs after the close and after the suppression choice is saved, so an action
        // that opens another ConfirmView keeps its own state.
        Action sure = actionSure;
        // Resets the scroll view's position before closing so the next dialog does not open at the
        // old scroll position.
        if (txtContainer != null) txtContainer.ResetPosition();
        SetDontShowAgain(_dontShowAgainKey, _isDontShowAgain);
        CloseView(closeDuration);
        // Cleared after closing so a later dialog that does not set it does not inherit a 1 second
        // relive duration.
        closeDuration = 0f;
        if (sure != null) sure();
    }
    /// <summary>
    /// Same sequence as ClickBtnOk for the two-button layout: capture the action, save the checkbox
    /// choice, close, then run the action.
    /// </summary>
    void ClickBtnSure(GameObject go)
    {
        Action sure = actionSure;
        if (txtContainer != null) txtContainer.ResetPosition();
        SetDontShowAgain(_dontShowAgainKey, _isDontShowAgain);
        CloseView(closeDuration);
        closeDuration = 0f;
        if (sure != null) sure();
    }
    /// <summary>
    /// Unlike the sure path, the cancel action runs before the close and the checkbox choice is not
    /// saved, so cancelling never suppresses later dialogs.
    /// </summary>
    void ClickBtnCancel(GameObject go)
    {
        if (actionCancel != null) actionCancel();
        txtContainer.ResetPosition();
        CloseView(closeDuration);
        closeDuration = 0f;
    }
    /// <summary>
    /// Only flips the in-memory flag and its mark; the key is stored only when an OK or sure click
    /// follows.
    /// </summary>
    void ClickBtnDontShowAgain(GameObject go)
    {
        _isDontShowAgain = !_isDontShowAgain;
        NGUITools.SetActive(spMark, _isDontShowAgain);

    }

}

/// <summary>
/// Argument bundle for ConfirmView.Show; fields not set by a constructor keep the same defaults as
/// the ShowSure and ShowSureCancel parameters, and dontShowAgainText is resolved when the object is
/// created.
/// </summary>
public class ConfirmViewParam
{
    public bool hasCancel;
    public string content;
    public ConfirmBtnType sureBtn = ConfirmBtnType.Sure;
    public Action sureAction = null;
    public ConfirmBtnType cancelBtn = ConfirmBtnType.Cancel;
    public Action cancelAction = null;
    public bool showMask = true;
    public string dontShowAgainKey = "";
    public string dontShowAgainText = Com.Data.TLanguage.GetContent(240842);

    public ConfirmViewParam(string content, bool hasCancel, Action sureAction = null)
    {
        this.content = content;
        this.hasCancel = hasCancel;
        this.sureAction = sureAction;
    }
    /// <summary>
    /// Resolves the text id at construction, so the content is the language string current at that
    /// moment.
    /// </summary>
    public ConfirmViewParam(int chineseId, bool hasCancel, Action sureAction = null)
    {
        this.content = Com.Data.TLanguage.GetContent(chineseId);
        this.hasCancel = hasCancel;
        this.sureAction = sureAction;
    }
}
