/*
 * Shows one treasure chest in detail and plays the one-by-one reveal of the rewards it has
 * granted. OpenView defers UpdateView until the view is open. UpdateView picks which panels show
 * from the chest state, starts a countdown for a chest being opened, and lays out pooled reward
 * rows. For a chest whose rewards are not yet shown, UpdateReward runs two staggered repeating
 * timers over the model's reward list. One timer shows the front reward and flies its icon to the
 * matching row; the other marks that row and removes the entry. The open and close buttons stop
 * every reward timer before acting.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class TreasurePicView : BaseView<TreasurePicView>
{
    /// <summary>
    /// Handle of the one-second countdown for an opening chest; UpdateView deletes it before adding
    /// a new one, so repeated updates never leave two countdowns ticking.
    /// </summary>
    private uint timerID = 0;
    /// <summary>
    /// These handles hold the reveal, hide, scroll and icon-flight timers; UpdateReward,
    /// ClickBtnOpen and ClickBtnClose delete all five together.
    /// </summary>
    private uint timerRID = 0;
    private uint timerRTwID = 0;
    private uint timerSID = 0;
    private uint timerTPID = 0;
    private uint timerTP1ID = 0;
    //奖励滚动
    private int rewardShowGap = 2000;
    /// <summary>
    /// Each reveal cycle repeats every rewardShowGap ms; the hide step starts rewardShowTime ms
    /// after the show step, so with 3 rewards the shows fire at 0, 2000 and 4000 ms and the
    /// removals at 1000, 3000 and 5000 ms.
    /// </summary>
    private uint rewardShowTime = 1000;
    /// <summary>
    /// Pool of reward rows kept across UpdateView calls; surplus rows are hidden rather than
    /// destroyed.
    /// </summary>
    private List<PicRewardItem> listPicReward = new List<PicRewardItem>();

    /// <summary>
    /// Ratio of the game's logical screen size to the real pixel size, computed once at
    /// construction; GetItemRelativePos uses it to turn pixel offsets into UI units, e.g. 1280 over
    /// 1920 gives 0.667, so 300 px becomes 200 units.
    /// </summary>
    private float screenRateX = (float)World.screenWidth / (float)Screen.width;
    private float screenRateY = (float)World.screenHeight / (float)Screen.height;

    /// <summary>
    /// Last chest passed to UpdateView; both click handlers read its state, and ClickBtnClose may
    /// write it back.
    /// </summary>
    public TreasureData m_data;

    private GameObject goIntroduct;
    private GameObject goInfo;
    private Transform infoFx;
    private GameObject goTime;
    private GameObject goOpening;
    private GameObject goRewardInfo;
    private GameObject goRewardItem;
    private GameObject goRewardCount;
    private GameObject goOpenTip;
    private GameObject goRewardFX;
    private GameObject goRewardFX1;
    private GameObject goRewardItemFX;
    private TweenAlphas twRewardInfo;
    private TweenPosition tpRewardItem;
    private GameObject itemClone;
    private UIScrollBar scrollBar;
    private UIScrollView scrollView;
    private UISprite spRewardBg;
    private UISprite spRewardFg;
    private GameObject goTPReward;
    private UISprite spTPReward;
    private UITexture texInfoFg;
    private UILabel lblRewardCount;
    private UILabel lblRewardName;
    private UILabel lblIntroName;
    private UILabel lblIntroLevel;
    private UILabel lblTimeReamin;
    private UILabel lblItemCount;
    private UILabel lblOpenTip;
    private UILabel lblOpenCount;
    private Button btnOpen;
    private Button btnClose;
    private Camera cameraFx;
    private Camera cameraFx1;

    public override string prefabName
    {
        get
        {
            return "TreasurePicView";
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

    /// <summary>
    /// Binds widgets by name, wires the two buttons, hides both effect cameras and subscribes
    /// SetPicFx to Hide_Fx_View; Destory removes that subscription.
    /// </summary>
    protected override void Init()
    {
        goRewardCount = FindTransform("GoRewardCount").gameObject;
        goIntroduct = FindTransform("Introduct").gameObject;
        goInfo = FindTransform("Info").gameObject;
        infoFx = FindTransform("InfoFx");
        goTime = FindTransform("Time").gameObject;
        goOpening = FindTransform("Opening").gameObject;
        goRewardInfo = FindTransform("GoRewardInfo").gameObject;
        goRewardItem = FindTransform("RewardItem").gameObject;
        goRewardFX = FindTransform("RewardFX").gameObject;
        goRewardFX1 = FindTransform("RewardFX1").gameObject;
        goRewardItemFX = FindTransform("RewardItemFx").gameObject;
        twRewardInfo = FindComponent<TweenAlphas>("GoRewardInfo");
        tpRewardItem = FindComponent<TweenPosition>("GoRewardTP");
        //将gameobject幅本设于全局变量以便后面的建立互动.
        itemClone = FindTransform("PicRewardItem").gameObject;
        // The template stays hidden so only its clones appear as reward rows.
        itemClone.SetActive(false);
        goOpenTip = FindTransform("GoOpenTip").gameObject;
        scrollBar = FindComponent<UIScrollBar>("PicRewardListBar");
        scrollView = FindComponent<UIScrollView>("PicRewardList");
        spRewardBg = FindComponent<UISprite>("RewardBg");
        spRewardFg = FindComponent<UISprite>("RewardFg");
        goTPReward = FindTransform("GoRewardTP").gameObject;
        spTPReward = FindComponent<UISprite>("RewardTPFg");
        texInfoFg = FindComponent<UITexture>("InfoFg");
        lblRewardCount = FindComponent<UILabel>("RewardItemCount");
        lblRewardName = FindComponent<UILabel>("RewardItemName");
        lblIntroName = FindComponent<UILabel>("IntroductName");
        lblIntroLevel = FindComponent<UILabel>("IntroductLevel");
        lblTimeReamin = FindComponent<UILabel>("TimeRemain");
        lblItemCount = FindComponent<UILabel>("RewardCount");
        lblOpenTip = FindComponent<UILabel>("LblOpenTip");
        lblOpenTip.text = TLanguage.GetContent(240912);
        lblOpenCount = FindComponent<UILabel>("LblOpenCount");
        btnOpen = FindComponent<Button>("BtnOpen");
        btnOpen.onClick = ClickBtnOpen;
        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = ClickBtnClose;
        cameraFx = FindComponent<Camera>("camera_fx");
        cameraFx1 = FindComponent<Camera>("camera_fx1");
        cameraFx.gameObject.SetActive(false);
        cameraFx1.gameObject.SetActive(false);

        // Moves the reward effects to the UIModel layer, the same layer that
        // EffectManager.PlayEffect is given for chest effects below.
        UIUtils.SetLayer(goRewardFX, ViewLayer.UIModel);
        UIUtils.SetLayer(goRewardFX1, ViewLayer.UIModel);
        UIUtils.SetLayer(goRewardItemFX, ViewLayer.UIModel);

        EventDispatcher.AddEventListener<bool>(GameEvent.Hide_Fx_View, SetPicFx);
    }

    /// <summary>
    /// UpdateView returns at once unless isOpened is true, so the update runs as the open callback
    /// instead of right away.
    /// </summary>
    public void OpenView(TreasureData data)
    {
        OpenView(0, () => {
            UpdateView(data);
        });
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // A chest that is opening, or one at or past the stored count, shows its effect instead of
        // its picture; SetPicFx(false) hides the texture and enables cameraFx1.
        if (m_data != null && (m_data.state == (int)TreasureState.Opening || m_data.index >= Singleton<TreasureModel>.Instance.TreasureCount))
            SetPicFx(false);
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }

    public override void Destory()
    {
        base.Destory();
        listPicReward.Clear();
        EventDispatcher.RemoveEventListener<bool>(GameEvent.Hide_Fx_View, SetPicFx);
    }

    public void UpdateView(TreasureData data)
    {
        if (!isOpened || data == null)
            return;
        m_data = data;
        // A chest whose index is at or past the model's stored count is display-only; UpdateBtnTip
        // and HanderAfterOpenView repeat the same test.
        bool isMax = data.index >= Singleton<TreasureModel>.Instance.TreasureCount;
        goRewardInfo.SetActive(data.state == (int)TreasureState.NotOpenReward);
        goRewardCount.SetActive(data.state == (int)TreasureState.NotOpenReward);
        goIntroduct.SetActive(data.state != (int)TreasureState.NotOpenReward);
        goInfo.SetActive(true);
        // The timer shows for an unopened chest while no other chest is opening, or for the
        // opening chest itself, and only with time left on a non-display chest.
        goTime.SetActive((data.state == (int)TreasureState.NotOpen && !Singleton<TreasureModel>.Instance.isOpening || data.state == (int)TreasureState.Opening)
            && data.remainSec > 0 && !isMax);
        goOpening.SetActive(data.state == (int)TreasureState.NotOpen && Singleton<TreasureModel>.Instance.isOpening);
        btnOpen.SetActive(true);

        TTreasure tdata = TData<TTreasure>.GetData(data.id);
        // With asset bundles the picture loads asynchronously and is set in the callback;
        // otherwise it loads at once from the resource path.
        if (AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAsset<Texture>(tdata.img_name, (tex) => { texInfoFg.mainTexture = tex; });
        }
        else
        {
            Texture texture = ResManager.Instance.Load(string.Format("AssetBundle/Image/treasure/{0}", tdata.img_name), typeof(Texture)) as Texture;
            texInfoFg.mainTexture = texture;
        }
        // Shows how many rewards remain in the model list; the reveal loop lowers this as it
        // removes entries.
        lblItemCount.text = Singleton<TreasureModel>.Instance.TreasureRewardList.Count.ToString();
        lblIntroName.text = tdata.name;
        lblIntroLevel.text = TLanguage.GetContent(240896, tdata.map_level);

        UpdateBtnTip(data);
        UpdateReward(data.state);

        TimerHeap.DelTimer(timerID);
        // The countdown ticks this local copy; data.remainSec itself is not changed here.
        int remainSec = (int)data.remainSec;
        if (data.state == (int)TreasureState.Opening)
        {
            cameraFx1.gameObject.SetActive(true);
            EffectManager.Instance.PlayEffect(data.fxId, infoFx, Vector3.zero, ViewLayer.UIModel, null);
            // First tick at 0 ms, then every 1000 ms; with 125 s left the first tick shows 124 s
            // and ceil(124/60) = 3 minutes.
            timerID = TimerHeap.AddTimer(0, 1000, () =>
            {
                remainSec--;
                if (data.remainSec <= 0 || data.state != (int)TreasureState.Opening)
                {
                    TimerHeap.DelTimer(timerID);
                }
                else
                {
                    lblOpenCount.text = Mathf.Ceil(remainSec / 60f).ToString();
                    lblTimeReamin.text = Singleton<TreasureModel>.Instance.GetRemainSec(remainSec, false);
                }
            });
        }
        else
        {
            // States other than opening show a fixed remaining time with no countdown.
            lblTimeReamin.text = Singleton<TreasureModel>.Instance.GetRemainSec(remainSec, false);
        }

        // While opening, the effect under infoFx replaces the static picture.
        NGUITools.SetActive(texInfoFg, data.state != (int)TreasureState.Opening);
        infoFx.gameObject.SetActive(data.state == (int)TreasureState.Opening);

        //最后一个宝箱不保存数据,在设置时直接设为显示数据
        if (data.index >= Singleton<TreasureModel>.Instance.TreasureCount)
        {
            cameraFx1.gameObject.SetActive(true);
            NGUITools.SetActive(texInfoFg, false);
            infoFx.gameObject.SetActive(true);
            EffectManager.Instance.PlayEffect(data.fxId, infoFx, Vector3.zero, ViewLayer.UIModel, null);
        }

        // Seed rows for the layout loop: the first real row positions itself against this seed
        // with the first-row flag set to true.
        PicRewardItem lastpItem = new PicRewardItem(itemClone);//clone出第一条item
        PicRewardItem thisItem = new PicRewardItem(itemClone);
        // Each entry gives a [type, quality] pair, which selects the items shown in one row.
        List<int[]> listPItmes = TTreasure.GetTListByID(data.id);
        for (int i = 0; i < listPItmes.Count; i++)
        {
            lastpItem = thisItem;
            List<TItems> items = TItems.GetItemsByTypeAndQuality(listPItmes[i][0], listPItmes[i][1]);
            // Existing pooled rows are reused by position, and new ones are created only when the
            // list grows.
            if (i < listPicReward.Count)
            {
                thisItem = listPicReward[i];
            }
            else
            {
                thisItem = new PicRewardItem(itemClone);
                listPicReward.Add(thisItem);
            }
            thisItem.SetData(items);
            thisItem.SetPosByLastItem(lastpItem, i == 0);
            thisItem.SetActive(true);
        }

        // Rows left over from a chest with more reward groups are hidden.
        for (int i = listPItmes.Count; i < listPicReward.Count; i++)
        {
            listPicReward[i].SetActive(false);
        }
        // Row positions may have changed, so the scroll view goes back to its start.
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Sets the open button's sprite, label and tip from the chest state; a display-only chest uses
    /// the opening-chest tip text and its rounded-up minutes.
    /// </summary>
    private void UpdateBtnTip(TreasureData data)
    {
        byte state = data.state;
        bool isMax = data.index >= Singleton<TreasureModel>.Instance.TreasureCount;
        if (state == (int)TreasureState.Opened)
            btnOpen.background.spriteName = "panel-xunbaojieshu";
        else
            btnOpen.background.spriteName = "panel-lijixunbao";
        goOpenTip.SetActive(state == (int)TreasureState.Opening || isMax && state == (int)TreasureState.NotOpen);
        if (isMax)
        {
            lblOpenTip.text = TLanguage.GetContent(240915);
            // Minutes rounded up, e.g. 61 s gives 2; for an opening chest, the countdown in
            // UpdateView overwrites this each second.
            lblOpenCount.text = Mathf.Ceil(data.remainSec / 60f).ToString();
        }

        // Order matters: tip-showing cases get an empty label first, then Opened, then
        // NotOpenReward. Any other state is unopened, and its label depends on whether another
        // chest is opening.
        if (isMax && state == (int)TreasureState.NotOpen || state == (int)TreasureState.Opening)
            btnOpen.label.text = "";
        else if (state == (int)TreasureState.Opened)
            btnOpen.label.text = TLanguage.GetContent(240913);
        else if (state == (int)TreasureState.NotOpenReward)
            btnOpen.label.text = TLanguage.GetContent(240914);
        else
            if (Singleton<TreasureModel>.Instance.isOpening)
            btnOpen.label.text = TLanguage.GetContent(240915);
        else
            btnOpen.label.text = TLanguage.GetContent(240916);
    }

    /// <summary>
    /// Reveal loop, only for a chest whose rewards are not yet shown. Works on the model list itself
    /// so revealed rewards leave it and the skip path applies only the rest.
    /// </summary>
    private void UpdateReward(byte state)
    {
        //显示翻牌
        if (state != (int)TreasureState.NotOpenReward)
            return;
        List<TreasurePicItem> rList = Singleton<TreasureModel>.Instance.TreasureRewardList;

        // All reveal timers are cleared before a new cycle starts, so re-entering never runs two
        // loops over the same list.
        TimerHeap.DelTimer(timerRID);
        TimerHeap.DelTimer(timerSID);
        TimerHeap.DelTimer(timerTPID);
        TimerHeap.DelTimer(timerTP1ID);
        TimerHeap.DelTimer(timerRTwID);
        cameraFx.gameObject.SetActive(state == (int)TreasureState.NotOpenReward);
        // Show step, from 0 ms: restarts the particles, resets the flying icon, fades in the info
        // panel for rList[0], and starts the scroll and flight in UpdateScrollItem. It stops once
        // the list is empty or the view is closed.
        timerRID = TimerHeap.AddTimer(0, rewardShowGap, () =>
        {
            if (!isOpened || rList.Count == 0)
            {
                TimerHeap.DelTimer(timerRID);
            }
            else
            {
                goRewardFX1.SetActive(true);
                goTPReward.transform.localPosition = Vector3.zero;
                twRewardInfo.PlayForward();
                TItems itemData = TData<TItems>.GetData((int)rList[0].item_id);
                spRewardFg.spriteName = itemData.imgName;
                spTPReward.spriteName = itemData.imgName;
                lblRewardCount.text = "+" + rList[0].item_num;
                lblRewardName.text = itemData.name;
                UpdateScrollItem(itemData);
            }
        });
        // Hide step, rewardShowTime later: marks the reward on its row, removes it from the list
        // and turns the particles off. On the last reward it swaps the reward panel for the intro
        // and hides the button.
        timerRTwID = TimerHeap.AddTimer(rewardShowTime, rewardShowGap, () =>
        {
            if (!isOpened || rList.Count == 0)
            {
                TimerHeap.DelTimer(timerRTwID);
            }
            else
            {
                UpdatePicReward(rList[0]);
                twRewardInfo.PlayReverse();
                rList.RemoveAt(0);
                goRewardFX.SetActive(false);//设置false是为了可以播放下一次粒子
                goRewardFX1.SetActive(false);
                lblItemCount.text = rList.Count.ToString();
                if (rList.Count == 0)
                {
                    btnOpen.SetActive(false);
                    goRewardInfo.SetActive(false);
                    goIntroduct.SetActive(true);
                }
            }
        });
    }

    /// <summary>
    /// Scrolls the list to the row holding this item, flies the reward icon to it, then plays the
    /// item's effect. If no row holds the item, index stays 0, showIndex is -1 and nothing flies.
    /// </summary>
    private void UpdateScrollItem(TItems data)
    {
        float amoveValue = 0;
        int index = 0, showIndex = 0;
        // Height spans from the first row to the last row plus 150; the target divided by it gives
        // a scroll-bar fraction.
        float height = listPicReward[listPicReward.Count - 1].transform.localPosition.y - listPicReward[0].transform.localPosition.y + 150;

        for (int i = 0; i < listPicReward.Count; i++)
        {
            showIndex = listPicReward[i].GetItemIndex(data);
            if (showIndex >= 0)
            {
                index = i;
                break;
            }
        }
        Vector3 transPos = listPicReward[index].transform.localPosition;
        amoveValue = transPos.y - listPicReward[0].transform.localPosition.y + 75;
        int count = 0, gapCount = 100;
        // The fraction still to scroll is split into 100 steps at 5 ms each (1000/100/2 in
        // unsigned maths); e.g. a target of 0.5 from 0.2 adds 0.003 per step.
        float dValue = amoveValue / height - scrollBar.value;
        float value = dValue / gapCount;
        timerSID = TimerHeap.AddTimer(0, (int)(rewardShowTime / gapCount/2), () =>
        {
            if (count > gapCount)
            {
                TimerHeap.DelTimer(timerSID);
            }
            else
            {
                scrollBar.value += value;
                count++;
            }
        });

        // At 500 ms the icon tweens from the reward sprite to the matching slot, using the offset
        // from GetItemRelativePos.
        timerTPID = TimerHeap.AddTimer(rewardShowTime / 2, 0, () =>
        {
            if (!isOpened || !isLoaded || showIndex < 0)
                return;
            goRewardFX.SetActive(true);
            tpRewardItem.ResetToBeginning();
            tpRewardItem.to = GetItemRelativePos(listPicReward[index].listShowItems[showIndex]);
            tpRewardItem.PlayForward();
        });
        // 500 ms after the flight starts, the slot it targeted plays its own effect.
        timerTP1ID = TimerHeap.AddTimer(rewardShowTime / 2 + 500, 0, () =>
        {
            if (!isOpened || !isLoaded || showIndex < 0)
                return;
            listPicReward[index].listShowItems[showIndex].PlayEffect(true);
        });
    }

    /// <summary>
    /// Projects both sprites to screen pixels through the UI camera, subtracts them and scales by
    /// screenRate. The result is the slot's offset from the reward sprite, in UI units.
    /// </summary>
    private Vector3 GetItemRelativePos(PicRewardShowItem item)
    {
        Vector3 vecI = World.cameraUI2.WorldToScreenPoint(item.GetItemSprite().transform.position);
        Vector3 vecP = World.cameraUI2.WorldToScreenPoint(spRewardFg.transform.position);
        float rpx = vecI.x - vecP.x;
        float rpy = vecI.y - vecP.y;
        return new Vector3(rpx * screenRateX, rpy * screenRateY, 0);
    }

    /// <summary>
    /// Offers the reward to each row in turn until one accepts it, so at most one row records it.
    /// </summary>
    private void UpdatePicReward(TreasurePicItem data)
    {
        bool isFlag = false;
        for (int i = 0; i < listPicReward.Count; i++)
        {
            isFlag = listPicReward[i].SetReward(data);
            if (isFlag)
                break;
        }
    }

    /// <summary>
    /// true shows the static picture and turns off the effect camera; false does the reverse. It
    /// does nothing until the view is open and loaded.
    /// </summary>
    public void SetPicFx(bool isHide = true)
    {
        if (!isOpened || !isLoaded)
            return;
        //如果下面隐藏，现实特效请把这放到上面
        NGUITools.SetActive(texInfoFg, isHide);
        cameraFx1.gameObject.SetActive(!isHide);
    }

    /// <summary>
    /// Stops every reveal timer first. In the reward state, it applies all remaining rewards at
    /// once and clears the list. Otherwise it asks the model to open the chest, forcing it when
    /// another chest is opening and this state is numerically below Opened.
    /// </summary>
    private void ClickBtnOpen(GameObject go)
    {
        TimerHeap.DelTimer(timerRID);
        TimerHeap.DelTimer(timerSID);
        TimerHeap.DelTimer(timerTPID);
        TimerHeap.DelTimer(timerTP1ID);
        TimerHeap.DelTimer(timerRTwID);
        if (m_data.state == (int)TreasureState.NotOpenReward)
        {
            List<TreasurePicItem> list = Singleton<TreasureModel>.Instance.TreasureRewardList;
            for (int i = 0; i < list.Count; i++)
            {
                UpdatePicReward(list[i]);
            }
            list.Clear();
            btnOpen.SetActive(false);
            goRewardInfo.SetActive(false);
            goRewardCount.SetActive(false);
            goIntroduct.SetActive(true);
        }
        else
        {
            bool isForce = Singleton<TreasureModel>.Instance.isOpening && m_data.state < (int)TreasureState.Opened;
            Singleton<TreasureModel>.Instance.OpenChest(m_data, isForce);
        }
    }

    /// <summary>
    /// Refreshes the list view's exp popup and stops all reveal timers. A chest left mid-reveal is
    /// reset to NotOpen on this data object, so opening it again with the same object does not
    /// restart the reveal.
    /// </summary>
    private void ClickBtnClose(GameObject go)
    {
        Singleton<TreasureView>.Instance.UpdateExp();
        TimerHeap.DelTimer(timerRID);
        TimerHeap.DelTimer(timerSID);
        TimerHeap.DelTimer(timerTPID);
        TimerHeap.DelTimer(timerTP1ID);
        TimerHeap.DelTimer(timerRTwID);
        if (m_data.state == (int)TreasureState.NotOpenReward)
            m_data.state = (int)TreasureState.NotOpen;
        CloseView();
    }
}
