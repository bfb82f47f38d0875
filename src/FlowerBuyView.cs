/*
 * Drives one popup used four ways, chosen by FlowerViewType: buying flowers, gifting flowers,
 * choosing which flower kind to gift, and buying chat horns. Each Open method stores the type, and
 * the target player id where relevant, before OpenView, because HanderAfterOpenView switches on
 * type to show the matching panels and texts. sendTag records which of the two flower kinds is
 * selected and is flipped by ClickBtnFlowerOn. It decides the cost setting, the gift count shown
 * and the request sent. The quantity comes from inputFlower and is checked on submit and again on
 * confirm, after which ClickSendOK sends the request to BeautyModel or ChestControl and closes the
 * view.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class FlowerBuyView : BaseView<FlowerBuyView>
{
    public override string prefabName { get { return "FlowerBuyView"; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return false; } }
    public override bool isHideFxWhenOpen { get { return true; } }

    /// <summary>
    /// Id of the player receiving the flowers in Gift and GiftSelect modes.
    /// </summary>
    private ulong giftId = 0;
    /// <summary>
    /// Flipped on each call to ClickBtnFlowerOn. When false, the cost uses
    /// beauty_contest_flower_cost_999 and the bouquet count is shown. When true, it uses
    /// beauty_contest_flower_cost_1 and the flower count.
    /// </summary>
    private bool sendTag = false;
    FlowerViewType type;

    private UIInput inputFlower;
    private UISprite spGiftIcon;
    private GameObject goCostInfo, goGiftInfo, goFlowerInfo, goHorn;
    private UILabel lblCostCount, lblSendTip, lblGiftCount;
    private UISprite flowerOnMark, flowerOnMark1, flowerOnMark2;
    private Button btnFlowerOn, btnFlowerOn1, btnFlowerOn2, btnSendOK, btnSendCancel;

    protected override void Init()
    {
        goCostInfo = FindTransform("CostInfo").gameObject;
        goGiftInfo = FindTransform("GiftInfo").gameObject;
        goFlowerInfo = FindTransform("FlowerInfo").gameObject;
        goHorn = FindTransform("GoHorn").gameObject;
        inputFlower = this.FindComponent<UIInput>("inputFlower");
        lblCostCount = this.FindComponent<UILabel>("LblCostConut");
        spGiftIcon = this.FindComponent<UISprite>("LabelGiftIcon");
        lblGiftCount = this.FindComponent<UILabel>("LblGiftCount");
        lblSendTip = this.FindComponent<UILabel>("LblSendTip");
        flowerOnMark = this.FindComponent<UISprite>("FlowerMark");
        flowerOnMark1 = this.FindComponent<UISprite>("Flower1Mark");
        flowerOnMark2 = this.FindComponent<UISprite>("Flower2Mark");
        btnFlowerOn = this.FindComponent<Button>("BtnFlowerOn");
        btnFlowerOn1 = this.FindComponent<Button>("BtnFlower1On");
        btnFlowerOn2 = this.FindComponent<Button>("BtnFlower2On");
        btnSendOK = this.FindComponent<Button>("BtnSendOK");
        btnSendCancel = this.FindComponent<Button>("BtnSendCancel");

        btnFlowerOn1.onClick = ClickBtnFlowerOn;
        btnFlowerOn2.onClick = ClickBtnFlowerOn;
        btnSendOK.onClick = ClickSendOK;
        btnSendCancel.onClick = ClickSendCancel;
        // Paired with the EventDelegate.Remove in Destory, which takes the handler off the input
        // again.
        EventDelegate.Add(inputFlower.onSubmit, onSubmit);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Gift mode shows only the single flower button and neither cost nor gift info. Horn mode
        // hides the flower panel and starts the quantity at 1.
        switch (type)
        {
            case FlowerViewType.Buy:
                goFlowerInfo.SetActive(true);
                goHorn.SetActive(false);
                btnFlowerOn.SetActive(false);
                btnFlowerOn1.SetActive(true);
                btnFlowerOn2.SetActive(true);
                lblSendTip.text = TLanguage.GetContent(241177);
                goCostInfo.SetActive(true);
                goGiftInfo.SetActive(false);
                btnSendOK.label.text = TLanguage.GetContent(241178);
                break;
            case FlowerViewType.Gift:
                goFlowerInfo.SetActive(true);
                goHorn.SetActive(false);
                btnFlowerOn.SetActive(true);
                btnFlowerOn1.SetActive(false);
                btnFlowerOn2.SetActive(false);
                lblSendTip.text = TLanguage.GetContent(241179);
                goCostInfo.SetActive(false);
                goGiftInfo.SetActive(false);
                btnSendOK.label.text = TLanguage.GetContent(241180);
                break;
            case FlowerViewType.Horn:
                goFlowerInfo.SetActive(false);
                goHorn.SetActive(true);
                lblSendTip.text = TLanguage.GetContent(241177);
                goCostInfo.SetActive(true);
                goGiftInfo.SetActive(false);
                btnSendOK.label.text = TLanguage.GetContent(241178);
                inputFlower.value = "1";
                UpdateCostCount(1);
                break;
            case FlowerViewType.GiftSelect:
                goFlowerInfo.SetActive(true);
                goHorn.SetActive(false);
                btnFlowerOn.SetActive(false);
                btnFlowerOn1.SetActive(true);
                btnFlowerOn2.SetActive(true);
                lblSendTip.text = TLanguage.GetContent(241179);
                goCostInfo.SetActive(false);
                goGiftInfo.SetActive(true);
                btnSendOK.label.text = TLanguage.GetContent(241180);
                break;
        }
    }
	
	public override void Destory ()
	{
        EventDelegate.Remove(inputFlower.onSubmit, onSubmit);
	}
	
	/// <summary>
	/// The callback sets sendTag to tag and then ClickBtnFlowerOn flips it, so the selection ends
	/// up as the opposite of tag. For example, OpenSendView(true) leaves sendTag false and shows
	/// the cost from beauty_contest_flower_cost_999.
	/// </summary>
	public void OpenSendView(bool tag)
	{
        type = FlowerViewType.Buy;
        OpenView(0, () =>
        {
            sendTag = tag;
            ClickBtnFlowerOn(null);
            UpdateCostCount(1);
        });
	}

    public void OpenGiftView(ulong pid)
    {
        giftId = pid;
        type = FlowerViewType.Gift;
        OpenView();
    }

    /// <summary>
    /// Starts from sendTag false, which ClickBtnFlowerOn flips to true, so this mode opens with the
    /// single-flower count and the panel-1meigui icon.
    /// </summary>
    public void OpenGiftSelectView(ulong pid)
    {
        giftId = pid;
        type = FlowerViewType.GiftSelect;
        OpenView(0,()=>{
                sendTag = false;
                ClickBtnFlowerOn(null);
                UpdateGiftCount();
            });        
    }

    public void OpenBuyHornView()
    {        
        type = FlowerViewType.Horn;
        OpenView();        
    }

    /// <summary>
    /// TryParse rejects empty text, signs, decimals and values beyond the uint range, and zero is
    /// rejected as well. In each of these cases a notice appears and the quantity resets to 1.
    /// </summary>
    private void onSubmit()
    {
        uint num = 0;
        if (!uint.TryParse(inputFlower.label.text, out num) || num == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241160),2);
            inputFlower.label.text = "1";
            inputFlower.value = "1";
            UpdateCostCount(1);
        }
        else
        {
            UpdateCostCount(num);
        }
    }

    /// <summary>
    /// The cost is the configured unit price times count; for example, count 3 with a unit price of
    /// 10 shows 30. Gift and GiftSelect modes leave the label untouched.
    /// </summary>
    private void UpdateCostCount(uint count)
    {
        if (type == FlowerViewType.Horn)
        {
            lblCostCount.text = (TGlobalParam.GetInt("chat_horn_cost") * count).ToString();
        }
        else if (type == FlowerViewType.Buy)
        {
            if (!sendTag)
                lblCostCount.text = (TGlobalParam.GetInt("beauty_contest_flower_cost_999") * count).ToString();
            else
                lblCostCount.text = (TGlobalParam.GetInt("beauty_contest_flower_cost_1") * count).ToString();
        }
    }

    private void UpdateGiftCount()
    {
        if (type != FlowerViewType.GiftSelect)
            return;

        if (!sendTag)
        {
            lblGiftCount.text = Singleton<BeautyModel>.Instance.bouquet.ToString();
            spGiftIcon.spriteName = "panel-999meigui";        
        }
        else
        {
            lblGiftCount.text = Singleton<BeautyModel>.Instance.flower.ToString();
            spGiftIcon.spriteName = "panel-1meigui";
        }
    }

    /// <summary>
    /// The marks reflect the state before the flip: with sendTag false, Flower2Mark is shown and
    /// sendTag then becomes true. Every switch resets the quantity to 1 and refreshes both the cost
    /// and the gift count.
    /// </summary>
    private void ClickBtnFlowerOn(GameObject go)
    {
        NGUITools.SetActive(flowerOnMark, true);
        NGUITools.SetActive(flowerOnMark1, sendTag);
        NGUITools.SetActive(flowerOnMark2, !sendTag);
        sendTag = !sendTag;
        inputFlower.label.text = "1";
        inputFlower.value = "1";
        UpdateCostCount(1);
        UpdateGiftCount();
    }

    private void ClickSendOK(GameObject go)
    {
        // Empty text gets its own notice. Non-numeric or zero text resets the quantity to 1, and
        // both cases leave the view open.
        if (inputFlower.label.text.Length <= 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241181), 2);
            return;
        }

        uint num = 1;
        if (!uint.TryParse(inputFlower.label.text, out num) || num == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241160), 2);
            inputFlower.label.text = "1";
            inputFlower.value = "1";
            UpdateCostCount(1);
            return;
        }

        switch (type)
        {
            case FlowerViewType.Buy:
                Singleton<BeautyModel>.Instance.BuyFlower(sendTag, num);
                break;
            // In GiftSelect mode, the second argument is 0 when sendTag is true and 1 when it is
            // false; Gift mode passes 0.
            case FlowerViewType.GiftSelect:
                if (sendTag)
                    Singleton<BeautyModel>.Instance.SendFlower(giftId, 0, num);
                else
                    Singleton<BeautyModel>.Instance.SendFlower(giftId, 1, num);
                break;
            case FlowerViewType.Gift:
                Singleton<BeautyModel>.Instance.SendFlower(giftId, 0, num);
                break;
            case FlowerViewType.Horn:
                Singleton<ChestControl>.Instance.BuyChatHorn(num);
                break;
        }

        // Reached only after a request was sent; invalid input returns earlier and keeps the view
        // open.
        CloseView();
    }

    private void ClickSendCancel(GameObject go)
    {
        CloseView();
    }
}
