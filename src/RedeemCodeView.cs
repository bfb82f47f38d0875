/*
 * Runs a popup where the player types a code and submits it over HTTP in one of two modes. SetType
 * chooses mode 0 or 1 together with its button, title and placeholder texts; opening the view
 * resets to mode 0, so mode 1 needs SetType(1) after opening. On exchange the input is checked, a
 * waiting view is shown, and two request URLs with the same query but different base addresses are
 * built and passed to HttpUtils.GetHttpByWWW, which calls back with a response string or an error
 * code. The response is parsed as JSON and mapped to a localized notice shown for two seconds.
 */
using Com.Data;
using Com.SDK;
using LitJson;
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class RedeemCodeView : BaseView<RedeemCodeView>
{
    /// <summary>
    /// Mode 0 or 1 as set by SetType; picks both the URL template and the response parsing in
    /// ClickBtnExchange.
    /// </summary>
    private int m_type;

    private Button m_btnExchange;
    private Button m_btnClose;

    private UILabel m_lblTitle;
    private UIInput m_inputDesc;

    private static Action<string> bli;

    #region Base

    public override string prefabName
    {
        get { return "RedeemCodeView"; }
    }

    public override bool isFullUI
    {
        get { return false; }
    }

    public override bool isNeedShowBg
    {
        get { return true; }
    }


    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    /// <summary>
    /// A click outside the popup closes it.
    /// </summary>
    public override bool isClickEmptyClose
    {
        get { return true; }
    }

    protected override void Init()
    {
        m_btnClose = this.FindComponent<Button>("BtnClose");
        m_btnClose.onClick += ClickClose;
        m_btnClose.label.text = TLanguage.GetContent(240044);

        m_btnExchange = this.FindComponent<Button>("BtnExchange");
        m_btnExchange.onClick += ClickBtnExchange;

        m_lblTitle = FindComponent<UILabel>("LblText");
        m_inputDesc = FindComponent<UIInput>("InputDesc");
        // Placeholder text; ClickBtnExchange treats input equal to this mode-0 text as empty.
        m_inputDesc.defaultText = TLanguage.GetContent(240097);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        SetType(0);//默认礼包兑换
    }
   
    #endregion



    #region Action

    private void ClickClose(GameObject go)
    {
        CloseView();
    }

    private void ClickBtnExchange(GameObject go)
    {
        // Empty input, or input equal to the mode-0 placeholder text, returns silently with no
        // notice and no request.
        if (string.IsNullOrEmpty(m_inputDesc.value) || m_inputDesc.value == TLanguage.GetContent(240097))
        {
            return;
        }
        // Only ASCII letters and digits pass, e.g. "AB12" is sent while "AB-12" or "AB 12" shows a
        // two-second notice instead.
        if (!IsNumOrEnch(m_inputDesc.value))
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240110), 2.0f);
            return;
        }

        // The waiting view opened here is closed by both the success and the error callback.
        WaitingView.Instance.OpenView();
        // url and urlBgp carry the same query with different base addresses; both go to
        // GetHttpByWWW.
        string url = "";
        string urlBgp = "";
        if (m_type == 1) //存钻兑换码
        {
            url = "{0}?client_id={1}&server_id={2}&role_id={3}&role_name={4}&uid={5}&user_name={6}&fnpid={7}&server_name=xxsj&fcode={8}&platform_type={9}&device_id={10}&app_version={11}&time={12}";
            urlBgp = url;
            // DateTime.Now.Second puts only the seconds of the current minute, 0–59, into time.
            url = string.Format(url, new object[]{HttpUtils.FCODE_URLX
                                                    ,SDKManager.FnGameId
                                                    ,LoginModel.Instance.serverId
                                                    ,World.pid
                                                    ,WWW.EscapeURL(LoginModel.Instance.userName)
                                                    ,LoginModel.Instance.suid
                                                    ,WWW.EscapeURL(LoginModel.Instance.userName)
                                                    ,SDKManager.fnPlatformId
                                                    ,m_inputDesc.value
                                                    ,2
                                                    ,PhoneUtil.deviceID
                                                    ,ClientUpdate.streamingAssetVersion
                                                    ,DateTime.Now.Second
			});

            urlBgp = string.Format(urlBgp, new object[]{HttpUtils.FCODE_URLX_BGP
                                                    ,SDKManager.FnGameId
                                                    ,LoginModel.Instance.serverId
                                                    ,World.pid
                                                    ,WWW.EscapeURL(LoginModel.Instance.userName)
                                                    ,LoginModel.Instance.suid
                                                    ,WWW.EscapeURL(LoginModel.Instance.userName)
                                                    ,SDKManager.fnPlatformId
                                                    ,m_inputDesc.value
                                                    ,2
                                                    ,PhoneUtil.deviceID
                                                    ,ClientUpdate.streamingAssetVersion
                                                    ,DateTime.Now.Second
            });
        }
        else
        {
            // Mode-0 template with 8 placeholders, filled twice in the same way with different
            // base addresses.
            url = "{0}?game=xxsj&platform={1}&server={2}&role_id={3}&role_name={4}&account_name={5}&code={6}&device=android&time={7}";
            urlBgp = url;
            url = string.Format(url, new object[]{HttpUtils.EXCHANGE_URLX,
                                                SDKManager.fnPlatformId,
                                                LoginModel.Instance.serverId,
                                                World.pid,
                                                WWW.EscapeURL(LoginModel.Instance.userName),
                                                LoginModel.Instance.suid,
                                                m_inputDesc.value,
                                                DateTime.Now.Second
            });
            urlBgp = string.Format(urlBgp, new object[]{HttpUtils.EXCHANGE_URLX_BGP,
                                                SDKManager.fnPlatformId,
                                                LoginModel.Instance.serverId,
                                                World.pid,
                                                WWW.EscapeURL(LoginModel.Instance.userName),
                                                LoginModel.Instance.suid,
                                                m_inputDesc.value,
                                                DateTime.Now.Second
            });
        }
        // The first callback receives the response string, the second an error code.
        HttpUtils.GetHttpByWWW(url,urlBgp, resp =>
        {
            // The raw response is logged with the mode before parsing.
            OutLog.Important("ClickBtnExchange type:" + m_type + ", resp:" + resp);
            // The waiting view is closed before the response is parsed.
            WaitingView.Instance.CloseView();
            JsonData respData = JsonMapper.ToObject(resp);
            int code;
            if (m_type == 1) //存钻兑换
            {
                // Mode 1: code 1 is success; otherwise the "error" field picks one of three
                // notices for 0, -1 and -2, and any other value shows nothing.
                code = int.Parse(respData["code"].ToString());
                if (code == 1)
                {
                    NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240134), 2.0f);
                }
                else
                {
                    int error = int.Parse(respData["error"].ToString());
                    if (error == 0)
                    {
                        NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240135), 2.0f);
                    }
                    else if (error == -1)
                    {
                        NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240136), 2.0f);
                    }
                    else if (error == -2)
                    {
                        NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240137), 2.0f);
                    }
                }
            }
            else
            {
                //code返回1表示请求成功 0表示请求失败
                code = int.Parse(respData["code"].ToString());
                if (code == 1)
                {
                    // Mode 0 with code 1: ret picks the notice; several ret values share a
                    // message.
                    switch (int.Parse(respData["ret"].ToString()))
                    {
                        // ret 0 shows no notice.
                        case 0:
                            break;
                        case -1://fail
                        case -2://参数检查失败
                        case -6://其他内部错误
                        case -7://fail
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240095), 2.0f);
                            break;
                        case -3://无效领取码
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240093), 2.0f);
                            break;
                        case -4://已领取
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240094), 2.0f);
                            break;
                        case -5://cd中，需等待X秒
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240111), 2.0f);
                            break;
                        case -8://对不起，该兑换码已过期
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240143), 2.0f);
                            break;
                        case -9://每次兑换只能兑换一次
                        case -10://参数检查失败
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240144), 2.0f);
                            break;
                        case -11://该装备不可用
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240112), 2.0f);
                            break;
                        // Unknown ret values fall back to the generic failure text, the same one
                        // shown when code is not 1 and on request failure.
                        default:
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240095), 2.0f);
                            break;
                    }
                }
                else
                {
                    NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240095), 2.0f);
                }
            }
        }, errodCode =>
        {
            // Request failure closes the waiting view, shows the generic failure text and logs the
            // error code.
            WaitingView.Instance.CloseView();
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240095), 2.0f);
            OutLog.Important("ClickBtnExchange fail, err:" + errodCode);
        });

    }

    private bool IsNumOrEnch(string str)
    {
        // Anchored at both ends with +, so an empty string fails and every character must be a
        // letter or digit.
        string pattern = @"^[A-Za-z0-9]+$";
        Regex re = new Regex(pattern);
        return re.IsMatch(str);
    }

    /// <summary>
    /// 设置输入界面类型 传入type为0 兑换码兑换礼包 传入type为1兑换存钻
    /// </summary>
    /// <param name="type"></param>
    public void SetType(int type)
    {
        // Any value other than 1 falls through to mode 0, e.g. SetType(2) behaves like SetType(0).
        if (type == 1)
        {
            m_btnExchange.label.text = TLanguage.GetContent(240138);
            m_lblTitle.text = TLanguage.GetContent(240139);
            m_inputDesc.defaultText = TLanguage.GetContent(240140);
            m_type = 1;
        }
        else
        { 
            m_btnExchange.label.text = TLanguage.GetContent(240098);
            m_lblTitle.text = TLanguage.GetContent(240096);
            m_inputDesc.defaultText = TLanguage.GetContent(240097);
            m_type = 0;
        }
    }
    
    #endregion


}
