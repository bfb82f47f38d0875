/*
 * Popup with three tabbed panels, each shown alone by its tab button, plus close, save-image and
 * redeem-code buttons. Init localises every label and wires the handlers. It then either
 * rearranges the tabs for the SDKConst.PLATFORM_MEIZUDJ platform or loads the image texture
 * through LoadWechatTex. Opening clears the LoginView mark, closing calls
 * LoginModel.UpdateWechatVersion, and the save button writes the loaded texture to persistent
 * storage as a JPG.
 */
using Com.Data;
using System.IO;
using UnityEngine;
using Com.SDK;
using DORVOZA.Common;

public class WeChatView : BaseView<WeChatView>
{
    public override string prefabName
    {
        get
        {
            return "WeChatView";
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
    private Button m_btnSave;
    private Button m_btnExchange;
    private Button m_btnWechat;
    private Button m_btnCamp;
    private Button m_btnTieba;
    private Button m_btnEnterCamp;

    private GameObject m_goWechat;
    private GameObject m_goCamp;
    private GameObject m_goTieba;

    private UITexture m_texWechatQc;
    
    protected override void Init()
    {
        m_btnClose = FindComponent<Button>("BtnClose");
        m_btnSave = FindComponent<Button>("BtnSave");
        m_btnExchange = FindComponent<Button>("BtnExchange");
        m_btnWechat = FindComponent<Button>("BtnWechat");
        m_btnCamp = FindComponent<Button>("BtnCamp");
        m_btnEnterCamp = FindComponent<Button>("BtnEnterCamp");
        m_btnTieba = FindComponent<Button>("BtnTieba");
        m_texWechatQc = FindComponent<UITexture>("WechatViewTex");

        m_btnClose.label.text = TLanguage.GetContent(240044);
        m_btnSave.label.text = TLanguage.GetContent(240021);
        m_btnExchange.label.text = TLanguage.GetContent(240096);
        m_btnWechat.label.text = TLanguage.GetContent(240261);
        m_btnCamp.label.text = TLanguage.GetContent(240262);
        m_btnEnterCamp.label.text = TLanguage.GetContent(240263);
        m_btnTieba.label.text = TLanguage.GetContent(240467);

        FindComponent<UILabel>("WechatViewTitle").text = TLanguage.GetContent(240035);
        FindComponent<UILabel>("WechatViewDesc").text = TLanguage.GetContent(240036);
        FindComponent<UILabel>("WechatViewDesc1").text = TLanguage.GetContent(240037);
        FindComponent<UILabel>("CampDesc").text = TLanguage.GetContent(240264);
        FindComponent<UILabel>("TiebaDesc").text = TLanguage.GetContent(240468);

        m_goWechat = FindTransform("GoWechat").gameObject;
        m_goCamp = FindTransform("GoCamp").gameObject;
        m_goTieba = FindTransform("GoTieba").gameObject;

        m_btnClose.onClick = OnClickClose;
        m_btnSave.onClick = OnClickSave;
        m_btnExchange.onClick = OnClickExchange;
        m_btnWechat.onClick = OnClickWechat;
        m_btnCamp.onClick = OnClickCamp;
        m_btnEnterCamp.onClick = OnClickEnterCamp;
        m_btnTieba.onClick = OnClickTieba;

        // 媒体质动平台只显示营地
        if (SDKConst.PLATFORM_MEIZUDJ == SDKManager.fnRawPlatformId)
        {
            // On that platform the first tab's button and panel are hidden and the second panel is
            // shown. The texture is not loaded at all.
            m_btnWechat.SetActive(false);
            m_goWechat.SetActive(false);
            m_goCamp.SetActive(true);
            m_goTieba.SetActive(false);

            // 营地挪到微信的位置，贴吧挪到营地的位置
            Vector3 pos1 = m_btnCamp.transform.localPosition;
            // Positions shift left: the second tab takes the first tab's slot, and the third takes
            // the second's old slot, saved in pos1 before it is overwritten.
            m_btnCamp.transform.localPosition = m_btnWechat.transform.localPosition;
            m_btnTieba.transform.localPosition = pos1;

            // Marks tab index 1 as pressed so the tab bar matches the panel shown.
            FindComponent<TwoStatusTabBtnList>("GoTab").SetCurrentDownButton(1);
        }
        else
        {
            LoadWechatTex();
        }
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        // Passing false clears the mark on LoginView once this view has been opened.
        Singleton<LoginView>.Instance.UpdateWechatMark(false);
    }

    private void OnClickClose(GameObject go)
    {
        CloseView();
        // Runs on each close through this button, after the view is closed.
        Singleton<LoginModel>.Instance.UpdateWechatVersion();
    }

    private void OnClickSave(GameObject go)
    {
        // The cast yields null when no texture has loaded or it is not a Texture2D, and the save
        // is then skipped.
        Texture2D tex = m_texWechatQc.mainTexture as Texture2D;

        if (tex == null)
        {
            return;
        }

        // The filename is fixed, so each save overwrites the previous file. The full path is shown
        // in the success notice.
        string destFilePath = Application.persistentDataPath + "/ccdzz_wechat.jpg";
        byte[] bytes = tex.EncodeToJPG();
        try
        {
            File.WriteAllBytes(destFilePath, bytes);
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240028, destFilePath), 2f);
        }
        catch (System.Exception e)
        {
            // Write failures are logged and reported to the player instead of propagating.
            OutLog.Important("Save ccdzz_wechat.jpg err:" + e.Message, false);
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240029), 2f);
        }
    }

    private void OnClickExchange(GameObject go)
    {
        Singleton<RedeemCodeView>.Instance.OpenView();
    }

    private void OnClickWechat(GameObject go)
    {
        // The tab handlers keep exactly one of the three panels active.
        m_goWechat.SetActive(true);
        m_goCamp.SetActive(false);
        m_goTieba.SetActive(false);
    }

    private void OnClickCamp(GameObject go)
    {
        m_goWechat.SetActive(false);
        m_goCamp.SetActive(true);
        m_goTieba.SetActive(false);
    }

    private void OnClickEnterCamp(GameObject go)
    {
    }

    private void OnClickTieba(GameObject go)
    {
        m_goWechat.SetActive(false);
        m_goCamp.SetActive(false);
        m_goTieba.SetActive(true);
    }

    // 加载微信图片
    public void LoadWechatTex()
    {
        // Loads nothing unless the view is both opened and loaded, so an early call does nothing
        // and the method can be called again later.
        if (!isOpened)
        {
            return;
        }

        if (!isLoaded)
        {
            return;
        }

        const string path = "AssetBundle/Image/ccdzz_wechat.png";
        try
        {
            // With asset bundles, the texture arrives through a callback and is assigned whenever
            // loading completes. Otherwise ResManager returns it synchronously, and the as-cast
            // gives null when the result is not a Texture.
            if (AppStart.UseAssetbundle)
            {
                AssetManager.Instance.LoadAsset<Texture>(path,
                    (tex) =>
                    {
                        m_texWechatQc.mainTexture = tex;
                    });
            }
            else
            {
                Texture tex = ResManager.Instance.Load(path, typeof(Texture)) as Texture;
                m_texWechatQc.mainTexture = tex;
            }
        }
        catch (System.Exception e)
        {
            // Exceptions thrown during the load are logged and leave the texture unchanged.
            OutLog.Error(this, "LoadWechatTex ERROR:" + e.Message); 
        }
    }
}
