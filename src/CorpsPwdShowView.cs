/*
 * Popup that shows the current team password from CorpsModel.TeamInfo. It lets the user copy the
 * password or switch to the change-password popup. The password is read again each time the popup
 * opens.
 */
using UnityEngine;
using Com.Game;
using Com.Net;
using Com.Data;
using Com.Game.Data;
using DORVOZA.Common;

public class CorpsPwdShowView : BaseView<CorpsPwdShowView>
{
    UILabel lbPwd;

    public override string prefabName
    {
        get
        {
            return "CorpsPwdShowView";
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
        lbPwd = this.FindComponent<UILabel>("LbPwd");               

        this.FindComponent<Button>("BtnClose").onClick = (go) => CloseView();
        // Copies the raw password, even when it is empty, and not the placeholder text shown in
        // the label.
        this.FindComponent<Button>("BtnCopy").onClick = delegate(GameObject go1)
        {
            PhoneUtil.CopyTextToPhone(Singleton<CorpsModel>.Instance.TeamInfo.sc_team_password);
        };
        // Opens the change popup before closing this one, so the user goes straight from one popup
        // to the other.
        this.FindComponent<Button>("BtnChange").onClick = delegate(GameObject go2)
        {
            Singleton<CorpsPwdChangeView>.Instance.OpenView();
            CloseView();
        };

        this.FindComponent<Button>("BtnClose").label.text = TLanguage.GetContent(240044);
        this.FindComponent<Button>("BtnCopy").label.text = TLanguage.GetContent(241065);
        this.FindComponent<Button>("BtnChange").label.text = TLanguage.GetContent(241066);
        this.FindComponent<UILabel>("lb").text = TLanguage.GetContent(241046);
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Shows placeholder text 241124 when the team has no password.
        if (string.IsNullOrEmpty(Singleton<CorpsModel>.Instance.TeamInfo.sc_team_password))
            lbPwd.text = TLanguage.GetContent(241124);
        else
            lbPwd.text = Singleton<CorpsModel>.Instance.TeamInfo.sc_team_password;
    }

    public override void Destory()
    {
        base.Destory();
    }

}
