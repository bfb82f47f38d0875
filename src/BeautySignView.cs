/*
 * Shows a popup, with a background, where the local player reviews their own profile before
 * signing up. On each open it fills the id from World.pid and the name, gender text, signature and
 * head from PersonCenterModule, then requests the player's VIP name. The garland is set when the
 * Receive_VIP_Name event fires. Commit asks for confirmation and calls BeautyModel.BeautySignUp
 * only when Sure is chosen. Revise sends the player to their person center instead.
 */
using UnityEngine;
using System;
using Com.Data;
using DORVOZA.Common;

public class BeautySignView : BaseView<BeautySignView>
{
    public override string prefabName
    {
        get
        {
            return "BeautySignView";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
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



    private UILabel lblId;
    private UILabel lblName;
    private UILabel lblSex;
    private UILabel lblSign;
    private UISprite spHead;
    private UITexture texHead;
    private HeadItem headItem;
    private UISprite spHeadGarland;
    private Button btnCommit;
    private Button btnRevise;
    private Button btnClose;

    protected override void Init()
    {

        lblId = FindComponent<UILabel>("LblPersonId");
        lblName = FindComponent<UILabel>("LblPersonName");
        lblSex = FindComponent<UILabel>("LblPersonSex");
        lblSign = FindComponent<UILabel>("LblPersonSign");
        spHead = FindComponent<UISprite>("MyHeadIcon");
        texHead = FindComponent<UITexture>("MyHeadTex");
        headItem = new HeadItem(spHead, texHead);
        spHeadGarland = FindComponent<UISprite>("MyHeadGarland");

        btnCommit = FindComponent<Button>("BtnCommit");
        btnRevise = FindComponent<Button>("BtnRevise");
        btnClose = FindComponent<Button>("BtnClose");

        btnCommit.onClick = ClickBtnCommit;
        btnRevise.onClick = ClickBtnRevise;
        btnClose.onClick = ClickBtnClose;
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    /// <summary>
    /// The fields are refilled on every open, not in Init, so edits made in the person center
    /// appear the next time this view opens.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        lblId.text = World.pid.ToString();
        lblName.text = Singleton<PersonCenterModule>.Instance.GetRoleName();
        // Any nonzero gender gets text 241161; only 0 gets 241162.
        if (Singleton<PersonCenterModule>.Instance.GetMyGender() != 0)
            lblSex.text = TLanguage.GetContent(241161);
        else
            lblSex.text = TLanguage.GetContent(241162);
        lblSign.text = Singleton<PersonCenterModule>.Instance.GetMySign();
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPid(World.pid);
        headItem.SetData(World.pid, Singleton<PersonCenterModule>.Instance.myPcData.headUrl);
    }

    public override void Destory()
    {
        base.Destory();
        // The VIP listener added in Init is removed here, after the base teardown.
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    private void UpdateVIPName()
    {
        Singleton<PersonCenterModule>.Instance.SetVIPGarland(World.pid, spHeadGarland);
    }

    private void ClickBtnCommit(GameObject go)
    {
        // Cancel passes a null callback, so dismissing the dialog does nothing and sign-up is sent
        // only from the Sure callback.
        Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(241163), ConfirmBtnType.Sure, delegate()
        {
            Singleton<BeautyModel>.Instance.BeautySignUp();
        }, ConfirmBtnType.Cancel, null, true);
    }
    private void ClickBtnRevise(GameObject go)
    {
        // Opens the player's own person center for editing, then closes this view.
        Singleton<PersonCenterModule>.Instance.OpenCenterView(World.pid);
        CloseView();
    }
    private void ClickBtnClose(GameObject go)
    {
        CloseView();
    }
}
