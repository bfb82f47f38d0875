/*
 * Shows the stamp exchange list. Each row is a StampExcItem cloned from a hidden template and
 * shows one config exchange entry, how many of its stamps the player holds, and either an exchange
 * button or an exchanged label. Opening the view asks StampModel for the exchange list. UpdateView
 * then lays out rows from the cached config and uses StampModel.exchangeStamps to decide which
 * entries are already exchanged. Rows are pooled and reused across refreshes, and a button click
 * goes back through StampModel.ExchangeStamp.
 */
using Com.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;
using Com.Game.Behavior.Model;

public class StampExcItem : ItemView
{
    Com.Data.TStampExchange tdata;
    UILabel lblStampType;
    UILabel lblStampCount;
    UILabel lblStampDesc;
    UILabel lblExchange;
    Button btnExchange;
    public StampExcItem(GameObject go)
    {
        // The clone sits under the template's parent at the template's position with unit scale,
        // so it joins the same list; SetPos later moves it to its row.
        transform = GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);

        lblStampType = this.FindComponent<UILabel>("LblStampType");
        lblStampCount = this.FindComponent<UILabel>("LblStampCount");
        lblStampDesc = this.FindComponent<UILabel>("LblStampDesc");
        lblExchange = this.FindComponent<UILabel>("LblExchange");
        btnExchange = this.FindComponent<Button>("BtnExchange");
        btnExchange.onClick = OnClickExchange;
    }
    public void SetPos(float x, float y)
    {
        transform.localPosition = new Vector2(x, y);
    }
    public void SetData(Com.Data.TStampExchange data)
    {
        tdata = data;
        // Need is the number of stamp ids the entry requires, and have is the model's count for
        // those ids, so an entry needing 5 with 3 held reads "3/5".
        List<int> typelist = Com.Data.TStampExchange.GetStampsByID(data.id);
        int havecount = Singleton<StampModel>.Instance.GetCurrentStampCount(typelist);
        int needcount = typelist.Count;
        lblStampType.text = data.name;
        lblStampCount.text = havecount + "/" + needcount;
        lblStampDesc.text = data.desc;
    }
    public void SetExchange(bool isExchanged)
    {
        // The exchanged label and the button are always shown as opposites.
        lblExchange.SetActive(isExchanged);
        btnExchange.SetActive(!isExchanged);
    }

    private void OnClickExchange(GameObject go) 
    {
        // The config id is sent as uint, the same form UpdateView compares against exchangeStamps.
        Singleton<StampModel>.Instance.ExchangeStamp((uint)tdata.id);
    }
}
/// <summary>
/// 印章兑换视图
/// </summary>
public class StampExcView : BaseView<StampExcView>
{
    Button btnClose;
    GameObject itemClone;
    UIScrollView scrollView;
    /// <summary>
    /// Config entries keyed by exchange id. They are filled from TStampExchange on the first
    /// UpdateView and emptied in Destory, so the next load reads config again.
    /// </summary>
    Dictionary<int, Com.Data.TStampExchange> excData = new Dictionary<int, Com.Data.TStampExchange>();
    /// <summary>
    /// Row pool; rows are added as needed and kept for later refreshes.
    /// </summary>
    List<StampExcItem> listExcItem = new List<StampExcItem>();

    int itemHeight = 65;
    float itemCloneX;
    float itemCloneY;
    public override string prefabName
    {
        get
        {
            return "StampExcView";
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
    public override bool isCloseMainUI
    {
        get
        {
            return false;
        }
    }
    protected override void Init()
    {
        btnClose = this.FindComponent<Button>("BtnClose");
        itemClone = FindTransform("StampExcItem").gameObject;
        scrollView = this.FindComponent<UIScrollView>("StampExcList");
        itemCloneX = itemClone.transform.localPosition.x;
        itemCloneY = itemClone.transform.localPosition.y;
        btnClose.onClick = OnClickClose;
        // The template is hidden so only its clones show; its recorded position is the origin for
        // row layout.
        itemClone.SetActive(false);
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Rows appear once StampControl receives reply 2513 and calls UpdateView.
        Singleton<StampModel>.Instance.GetExchangeStampList();
    }
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }

    public override void Destory()
    {
        base.Destory();
        listExcItem.Clear();
        excData.Clear();
    }

    public void UpdateView()
    {
        if (!isOpened || !isLoaded)
            return;
        if (excData.Count == 0)
        {
            excData = new Dictionary<int, Com.Data.TStampExchange>(TStampExchange.GetStampExcData());
        }
        List<uint> exceList = Singleton<StampModel>.Instance.exchangeStamps;


        StampExcItem item;
        int n = 0;
        // Reuses the nth pooled row, or creates one when the pool is short, so the pool only
        // grows.
        foreach (var excItem in excData)
        {
            if (n < listExcItem.Count)
            {
                item = listExcItem[n];
            }
            else
            {
                item = new StampExcItem(itemClone);
                listExcItem.Add(item);
            }
            item.SetData(excItem.Value);
            item.SetExchange(exceList.Contains((uint)excItem.Value.id));
            n++;
        }

        for (int i = 0; i < listExcItem.Count; i++)
        {
            // Each row sits itemHeight (65) below the previous one; row 2 is 130 below the
            // template.
            listExcItem[i].SetPos(itemCloneX, itemCloneY - i * itemHeight);
            listExcItem[i].SetActive(true);
        }

        // Resets the scroll view after layout so the list returns to its start position.
        scrollView.ResetPosition();
    }
    void OnClickClose(GameObject go)
    {
        CloseView();
    }
}
