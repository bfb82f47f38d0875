/*
 * Runs a full-screen, backgrounded view that looks up a single player by numeric id. Submitting
 * the input parses it as a ulong: on failure it shows a two-second notice and clears the field; on
 * success it asks BeautyModel to search. Results come back through UpdateItem, which shows or
 * hides the single BeautyVoteItem and requests that player's VIP name. The Receive_VIP_Name event
 * then reaches UpdateVIPName. Flower and bouquet counts are read from BeautyModel each time the
 * view opens. The submit and event listeners added in Init are removed in Destory.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class BeautySearchView : BaseView<BeautySearchView>
{
    public override string prefabName
    {
        get
        {
            return "BeautySearchView";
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
            return true;
        }
    }

    public override bool isNeedShowBg
    {
        get
        {
            return true;
        }
    }

    private Button btnClose;
    private GameObject goItem;
    private UIInput inputID;
    private UILabel lblBouquet;
    private UILabel lblFlower;
    private Button btnFlower1;
    private Button btnFlower2;

    private BeautyVoteItem beautyItem;

    protected override void Init()
    {
        goItem = FindTransform("BeautyItem").gameObject;
        // The template is hidden here; UpdateItem later toggles the item with beautyItem.SetActive
        // depending on whether a result arrived.
        goItem.SetActive(false);
        beautyItem = new BeautyVoteItem(goItem);

        inputID = FindComponent<UIInput>("Input");
        lblBouquet = FindComponent<UILabel>("BouquetNum");
        lblFlower = FindComponent<UILabel>("FlowerNum");
        btnFlower1 = FindComponent<Button>("BtnFlower1");
        btnFlower2 = FindComponent<Button>("BtnFlower2");

        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = ClickClose;
        // Both flower buttons share one handler, which tells them apart by the clicked GameObject.
        btnFlower1.onClick = ClickBtnFlower;
        btnFlower2.onClick = ClickBtnFlower;
        EventDelegate.Add(inputID.onSubmit, new EventDelegate.Callback(onSubmit));
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        UpdateFlowerInfo();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }

    public override void Destory()
    {
        EventDelegate.Remove(inputID.onSubmit, new EventDelegate.Callback(onSubmit));
        base.Destory();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public void UpdateItem(BeautyData data)
    {
        // Updates that arrive while the view is closed or not yet loaded are dropped.
        if (isOpened == false || isLoaded == false)
            return;
        // A null result hides the item, so a failed search clears any previous hit.
        beautyItem.SetActive(data != null);
        if (data != null)
        {
            beautyItem.SetData(data);
            Singleton<PersonCenterModule>.Instance.ReqVIPNameByPid(data.id);
        }
    }

    private void UpdateVIPName()
    {
        beautyItem.SetVIPName();
    }

    private void onSubmit()
    {
        ulong pid = 0;
        // The label text is parsed rather than inputID.value. Text such as "12a" or a negative
        // number fails the parse, and then both the value and the label are cleared.
        if (!ulong.TryParse(inputID.label.text, out pid))
        {
		    Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241160),2f);
            inputID.value = "";
            inputID.label.text = "";
        }
        else
            Singleton<BeautyModel>.Instance.BeautySearch(pid);
    }

    public void UpdateFlowerInfo()
    {
        if (isOpened == false || isLoaded == false)
            return;
        lblBouquet.text =  Singleton<BeautyModel>.Instance.bouquet.ToString();
        lblFlower.text =  Singleton<BeautyModel>.Instance.flower.ToString();
    }

    public void UpdateFlowers(ulong pid, uint flowers)
    {
        // Only a flower change for the player currently shown is applied; changes for other pids
        // are ignored.
        if (isOpened == false || beautyItem.vdata == null)
            return;
        if (beautyItem.vdata.id == pid)
            beautyItem.SetFlowers(flowers);
    }

    private void ClickBtnFlower(GameObject go)
    {
        // OpenSendView receives true for the first flower button and false for the second.
        Singleton<FlowerBuyView>.Instance.OpenSendView(go == btnFlower1.gameObject);
    }
    private void ClickClose(GameObject go)
    {
        CloseView();
    }
}
