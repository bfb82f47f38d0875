/*
 * Small popup where the team password is changed. Sure sends request 2405 with the input text
 * exactly as typed, including an empty string. The popup does not close itself after sending.
 */
using UnityEngine;
using Com.Game;
using Com.Net;
using Com.Data;
using Com.Game.Data;
using DORVOZA.Common;

public class CorpsPwdChangeView : BaseView<CorpsPwdChangeView>
{
    UILabel lbPwd;
    UIInput ipPwd;

    public override string prefabName
    {
        get
        {
            return "CorpsPwdChangeView";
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
    protected override void Init()
    {
        base.Init();
        ipPwd = this.FindComponent<UIInput>("Input");
        lbPwd = this.FindComponent<UILabel>("LbPwd");

        this.FindComponent<Button>("BtnClose").onClick = (go) => { CloseView(); };        

        this.FindComponent<Button>("BtnSure").onClick = OnClickSure;

        this.FindComponent<UILabel>("lb").text = TLanguage.GetContent(241067);
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
    }
    public override void Destory()
    {
        base.Destory();
    }

    /// <summary>
    /// The value is sent without checks. Any length or content limits are left to the receiver of
    /// request 2405.
    /// </summary>
    void OnClickSure(GameObject go)
    {
        Singleton<CorpsControl>.Instance.Send2405_ChangePwd(ipPwd.value);
    }
}
