/*
 * Runs the gift shop panel and the gift announcement rows on the watch screen. The constructor
 * finds the controls, clones the second announcement row under WatchUIView's GoGift, builds six
 * shop buttons from TWatchGift ids 1 to 6, subscribes to command 3000 and the leave-scene event,
 * and loads the special gift ids once into the static specGifts. A successful buy reply adds a
 * giftDatas entry or raises its count, and UpdateItems draws the entries into the rows. Update,
 * called from BarrageSender, expires entries after ShowGiftTime seconds, each removal sending the
 * counted total through Send1816_SendBuyGiftMsg; it also refreshes balances and cycles gift images
 * while the panel is visible. OnDestory removes both listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

/// <summary>
/// One announcement row; SetData always shows the local user's name and head, the gift's first
/// image and the count.
/// </summary>
public class WatchGiftItem:UserItemView
{
    HeadItem headItem;

    public WatchGiftItem(GameObject go)
    {
        Init(go.transform);
    }


    public void SetActive(bool active)
    {
        transform.gameObject.SetActive(active);
    }


    public void SetData(int giftId, int num)
    {
        GetComponentWithCache<UILabel>("LbName").text = Singleton<LoginModel>.Instance.userName;
        GetComponentWithCache<UILabel>("LbNum").text = num.ToString();
        SetRealHead(World.pid, "HeadFg", "PcHeadTex");
        GetComponentWithCache<UISprite>("spGift").spriteName = TData<TWatchGift>.GetData(giftId).images[0];

        SetActive(true);
    }
}

/// <summary>
/// One announcement entry: gift id, count gathered so far, and Time.time of the last buy.
/// </summary>
class  WatchGiftData
{
    public int id;
    public int num;
    public float time;
}

/// <summary>
/// Image-cycling state for one shop button: the sprite, its image list and the current index.
/// </summary>
class GiftSpriteImages
{
    public UISprite sprite;
    public List<string> images;
    public int index;
}

public  class WatchGiftView
{
    /// <summary>
    /// MaxShowGift must stay 2: the item array, InitGiftItem's two rows and RemoveOldItem's compare
    /// of indices 0 and 1 all assume it.
    /// </summary>
    const int ItemNum = 6;
    const int ItemHeight = 140;
    const int ItemWidth = 200;
    const int MaxShowGift = 2;
    const int ShowGiftTime = 5;
    const float ImageChangeTime = 0.5f;
    public const int LeaveBuyKey = 240841;



    GameObject go;
    List<WatchGiftData> giftDatas = new List<WatchGiftData>();
    GameObject goGift;

	WatchGiftItem[] item = new WatchGiftItem[MaxShowGift];

    UILabel lbLeaves;

    UILabel lbSugger;

    Button btnClose;

    Button btnAddLeave;

    List<GiftSpriteImages> spriteImages = new List<GiftSpriteImages>();
    float imageChangeTime;

    /// <summary>
    /// Static, so the first constructed view fills it and later instances reuse it.
    /// </summary>
    static List<int> specGifts;
    
    public WatchGiftView(GameObject go)
    {
        this.go = go;
        go.SetActive(false);

        lbSugger = go.transform.FindChild("LbNum0").GetComponent<UILabel>();
        lbLeaves = go.transform.FindChild("LbNum1").GetComponent<UILabel>();
        btnClose = go.transform.FindChild("BtnClose").GetComponent<Button>();
        btnClose.onClick = (GameObject go1) =>
            {
                CloseView();
            };

        btnAddLeave = go.transform.FindChild("BtnAddLeave").GetComponent<Button>();
        // The recharge button is shown only when the mall is open.
        btnAddLeave.SetActive(World.IsOpenMall());
        btnAddLeave.onClick = (GameObject go2) =>
            {
                Singleton<MallModel>.Instance.OpenRechargeView();
            };

        // Requires the WatchUIView singleton to exist, and goGift must be set before InitGiftItem
        // runs.
        goGift = Singleton<WatchUIView>.Instance.transform.FindChild("BottomRight/WatchUI/GoGift").gameObject;

        InitGiftItem();

        InitItems();
        InitCmd();

        if (specGifts == null)
        {
            specGifts = new List<int>();
            List<string> li = TGlobalParam.GetList("redbag_gift_id");
            for (int i = 0; i < li.Count; i++)
            {
                // int.Parse throws on any entry that is not a number.
                specGifts.Add(int.Parse(li[i]));
            }
        }
    }


    public void Update()
    {
        // Walks backwards because RemoveItem shifts later entries down. This runs even while the
        // panel is hidden, so announcements expire either way.
        for (int i = giftDatas.Count - 1; i >= 0 ; i--)
        {
            if (Time.time - giftDatas[i].time > ShowGiftTime) RemoveItem(i);
        }

        if (!go.activeInHierarchy) return;
        lbLeaves.text = World.myInfo.goldLeaves.ToString();
        lbSugger.text = Singleton<ChestModel>.Instance.CandyNum.ToString();
        // Subtracting the interval instead of resetting keeps the overshoot: 0.55 becomes 0.05, so
        // swaps stay close to every 0.5 seconds.
        imageChangeTime += World.logicFrameTime;
        if (imageChangeTime > ImageChangeTime)
        {
            for (int i = 0; i < spriteImages.Count; i++)
                {
                    spriteImages[i].index++;
                    if (spriteImages[i].index >= spriteImages[i].images.Count) spriteImages[i].index = 0;
                    spriteImages[i].sprite.spriteName = spriteImages[i].images[spriteImages[i].index];
                }
            imageChangeTime -= ImageChangeTime;
        }
    }

    private void InitItems()
    {
        GameObject item = go.transform.FindChild("BtnGiftItem").gameObject;
        item.SetActive(false);

        for (int i = 0; i < ItemNum; i++)
        {
            // Copied per iteration so each button's lambda keeps its own id and data.
            int id = i + 1;
            TWatchGift data = TData<TWatchGift>.GetData(id);
            GameObject obj = UnityEngine.Object.Instantiate(item, item.transform.position, item.transform.rotation) as GameObject;
            obj.transform.parent = item.transform.parent;
            // Three columns: i % 3 picks the column and i / 3 the row, so i = 4 sits at x + 200, y
            // - 140.
            obj.transform.localPosition = new Vector3(item.transform.localPosition.x + i % 3 * ItemWidth, item.transform.localPosition.y-i/3* ItemHeight);
            obj.SetActive(true);
            obj.transform.localScale = Vector3.one;

            obj.transform.FindChild("LbNum").GetComponent<UILabel>().text = data.number.ToString();
            string spType = "icon-tangguo";
            if (data.type == 2) spType = "icon-jinyezi";
            obj.transform.FindChild("spType").GetComponent<UISprite>().spriteName = spType;
            obj.transform.FindChild("spGift").GetComponent<UISprite>().spriteName = data.images[0];
            obj.GetComponent<Button>().onClick = (GameObject go1) =>
            {
                ClickBuy(id, data);
            };
            GiftSpriteImages spImages = new GiftSpriteImages();
            spImages.sprite = obj.transform.FindChild("spGift").GetComponent<UISprite>();
            spImages.index = 0;
            spImages.images = data.images;
            spriteImages.Add(spImages);
        }
    }

    private void ClickBuy(int id, TWatchGift data)
    {
        // Type 1 gifts are bought at once; other types first need enough goldLeaves, then a
        // confirm dialog whose dontShowAgainKey can let ConfirmView skip it later.
        if (data.type == 1)
        {
            BuyGift(id);
        }
        else
        {
            if (World.myInfo.goldLeaves < data.number)
            {
                ShowNotEnoughGold();
            }
            else
            {
                ConfirmViewParam param = new ConfirmViewParam(TLanguage.GetContent(LeaveBuyKey, data.number,data.name), true);
                param.sureAction = (() =>
                {
                    BuyGift(id);
                });
                param.dontShowAgainKey = LeaveBuyKey.ToString();
                param.dontShowAgainText=TLanguage.GetContent(240843);
                Singleton<ConfirmView>.Instance.Show(param);
            }
        }
    }

    private  void BuyGift(int id)
    {
        Singleton<WatchController>.Instance.Send3000_BuyGift(id);
    }

    private void ShowNotEnoughGold()
    {
        Singleton<MallModel>.Instance.OpenRechargeConfirmView();
    }

    #region 事件

    private void InitCmd()
    {
        CmdEventDispatcher.AddCmdListener(3000, OnBuyGift);
        EventDispatcher.AddEventListener(GameEvent.Myself_Leave_Scene, CloseShowGift);
        
    }

    public void OnDestory()
    {
        CmdEventDispatcher.RemoveCmdListener(3000, OnBuyGift);
        EventDispatcher.RemoveEventListener(GameEvent.Myself_Leave_Scene, CloseShowGift);
    }
    #endregion

    #region 显示送体

    private void InitGiftItem()
    {
        GameObject gift = goGift.transform.FindChild("GoItem0").gameObject;
        item[0] = new WatchGiftItem(gift);

        GameObject gift1 = UnityEngine.Object.Instantiate(gift, gift.transform.position, gift.transform.rotation) as GameObject;
        gift1.transform.parent = gift.transform.parent;
        gift1.transform.localScale = Vector3.one;
        // The cloned second row sits 75 units below the first.
        gift1.transform.localPosition = new Vector3(gift.transform.localPosition.x, gift.transform.localPosition.y-75f);
        item[1] = new WatchGiftItem(gift1);

        item[0].SetActive(false);
        item[1].SetActive(false);

    }

    private void OnBuyGift()
    {
        int id = (int)Singleton<WatchController>.Instance.BuyGiftMsg.gift_id;

        // On a non-zero result, type 1 gifts show a notice and other types open the recharge
        // confirm; only result 0 adds an announcement.
        if (Singleton<WatchController>.Instance.BuyGiftMsg.sc_result != 0)
        {
            uint type=TData<TWatchGift>.GetData(id).type;
            if (type == 1)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240329), 2);
            }
            else
            {
                ShowNotEnoughGold();
            }
        }
        else
            AddGift((int)Singleton<WatchController>.Instance.BuyGiftMsg.gift_id);
    }

    private void CloseView()
    {
        go.SetActive(false);
    }

    public void ChangeShowState()
    {
        go.SetActive(!go.activeSelf);

    }

    public void SetActive(bool acitve)
    {
        go.SetActive(acitve);
    }

    public bool IsActive
    {
        get { return go.activeSelf; }
    }
    /// <summary>
    /// 添加送礼记录
    /// </summary>
    private void AddGift(int giftId)
    {
        int index = GetGiftDataIndex(giftId);
        if (index < 0)
        {
            index = AddGiftItem(giftId);
        }
        else
        {
            AddGiftNum(index);
        }
        // The timestamp is refreshed for both new and counted-up entries, so repeated buys keep a
        // row visible.
        giftDatas[index].time = Time.time;
    }

    /// <summary>
    /// 直接添加一个新礼物
    /// </summary>
    private int AddGiftItem(int giftId)
    {
        // At two entries the older one is removed first, so the new entry always ends up last.
        if (giftDatas.Count >= MaxShowGift)
        {
            RemoveOldItem();
        }
        WatchGiftData data = new WatchGiftData();
        data.id = giftId;
        data.num = 1;
        giftDatas.Add(data);
        int index =  giftDatas.Count - 1;
        UpdateItems();
        return index ;

    }

    /// <summary>
    /// 添加礼物数量
    /// </summary>
    private void AddGiftNum(int index)
    {
        giftDatas[index].num++;
        UpdateItems();
    }

    /// <summary>
    /// 获得礼物Id索引
    /// </summary>
    /// <returns>小于零表示没找到</returns>
    private int GetGiftDataIndex(int giftId)
    {
        for (int i = 0;i < giftDatas.Count;i ++)
        {
            // Returning -1 for a special gift makes AddGift create a new row each time, which can
            // push another entry out.
            if (giftDatas[i].id == giftId)
            {
                //大红包要单独提示，不用累积数
                if (IsSpecialGift(giftId)) return -1;
                return i;
            }
               
        }
        return -1;
    }

    /// <summary>
    /// 是否大红包
    /// </summary>
    private bool IsSpecialGift(int id)
    {
        return specGifts.IndexOf(id)>= 0;
    }


    /// <summary>
    /// 移除最老的礼物
    /// </summary>
    private int RemoveOldItem()
    {
        int index = 0;
        // The tie goes to index 0; only indices 0 and 1 are compared, which holds because this
        // runs only when the count has reached MaxShowGift.
        if (giftDatas[1].time < giftDatas[0].time) index = 1;
       
        RemoveItem(index);
        return index;
    }

    private void RemoveItem(int index)
    {
        // Both expiry and eviction report the gift id and its total count before the entry is
        // dropped.
        Singleton<WatchController>.Instance.Send1816_SendBuyGiftMsg(giftDatas[index].id, giftDatas[index].num);
        giftDatas.RemoveAt(index);
        UpdateItems();
    }

    /// <summary>
    /// 直接更新所有界面内容
    /// </summary>
    private void UpdateItems()
    {
        for (int i = 0; i < MaxShowGift; i++)
        {
            // Rows follow list order, and rows beyond the entry count are hidden.
            if (i < giftDatas.Count) item[i].SetData(giftDatas[i].id, giftDatas[i].num);
            else item[i].SetActive(false);
        }
    }

    private void CloseShowGift()
    {
        // Leaving the scene drops the entries without the report that RemoveItem sends.
        giftDatas.Clear();
        UpdateItems();
    }

    #endregion
}
