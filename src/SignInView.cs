/*
 * Builds a popup whose labels come from TLanguage ids, with three buttons: close, open
 * RedeemCodeView, and SDKManager.open4399BoxSign. Init does all the wiring and also fills numbered
 * reward slots from the World.cfg.gameboxIcon string. The click handlers only hand off to other
 * views or the SDK.
 */
using Com.Data;
using UnityEngine;
using Com.SDK;
using Com.Game;
using DORVOZA.Common;

public class SignInView : BaseView<SignInView>
{
    public override string prefabName
    {
        get
        {
            return "SignInView";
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
            return true;
        }
    }

    public override bool isMutexUI
    {
        get
        {
            return true;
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
            return ViewLayer.UI2;
        }
    }    

    private Button m_btnClose;
    private Button m_btnExchange;
    private Button m_btnBoxSign;

    protected override void Init()
    {
        m_btnClose = FindComponent<Button>("BtnClose");
        m_btnExchange = FindComponent<Button>("BtnExchange");
        m_btnBoxSign = FindComponent<Button>("BtnBoxSign");

        m_btnClose.label.text = TLanguage.GetContent(240044);
        m_btnExchange.label.text = TLanguage.GetContent(240096);

        m_btnClose.onClick = OnClickClose;
        m_btnExchange.onClick = OnClickExchange;
        m_btnBoxSign.onClick = OnClickBoxSign;
        m_btnBoxSign.label.text = TLanguage.GetContent(240711);

        FindComponent<UILabel>("signTitle").text = TLanguage.GetContent(240438);
        FindComponent<UILabel>("signTips").text = TLanguage.GetContent(240472);

        // 领取奖励的item设置
        string[] items = World.cfg.gameboxIcon.Split(new char[] { ':', ',' });
        // The config is split on both ':' and ',', so tokens alternate sprite name and count. For
        // example "a:2,b:5" gives [a,2,b,5], and the loop fills slot 0 with sprite a and "x2",
        // then slot 1 with b and "x5". An odd token count makes items[i + 1] run past the array.
        // Each slot index reached needs ItemNum, ItemDay and ItemIcon widgets in the prefab.
        int n = 0;
        for (int i = 0; i < items.Length; i += 2, ++n)
        {
            FindComponent<UILabel>("ItemNum" + n).text = "x" + items[i + 1];
            // Day labels use consecutive text ids, so slot n reads id 240439 + n.
            FindComponent<UILabel>("ItemDay" + n).text = TLanguage.GetContent(240439 + n);
            FindComponent<UISprite>("ItemIcon" + n).spriteName = items[i];
        }
    }

    private void OnClickClose(GameObject go)
    {
        CloseView();
    }

    private void OnClickExchange(GameObject go)
    {
        Singleton<RedeemCodeView>.Instance.OpenView();
    }

    private void OnClickBoxSign(GameObject go)
    {
        SDKManager.open4399BoxSign();
    }
}
