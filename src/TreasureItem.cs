/*
 * Drives one treasure card in a three-column grid. SetDefault places the card and shows its empty
 * face. SetData fills the card from a TreasureData, choosing background, labels and icon from the
 * slot index and state. A slot whose index reaches TreasureModel.TreasureCount is the extra slot,
 * shown with an effect instead of a plain texture. In state 1 a countdown timer writes the seconds
 * left back into the data; at zero it sets state 2 and refreshes TreasureView and TreasurePicView.
 */
using UnityEngine;
using Com.Data;
using System;
using DORVOZA.Common;

public class TreasureItem : ItemView
{
    private float posX;
    private float posY;
    private int itemWidth = 325;
    private int itemHeight = 350;

    /// <summary>
    /// Set once the effect has been played on IconTransform, so repeated SetData calls do not start
    /// it again.
    /// </summary>
    private bool isInitFx = false;

    public TreasureData m_data;
    private GameObject goEmpty;
    private GameObject goInfo;
    private GameObject goOpenPay;
    private GameObject goOpenTime;
    private Transform IconTransform;
    private UILabel lblOpenTip;
    private UILabel lblOpenCount;
    private UITexture texIcon;
    private UISprite itemBg;
    private Button btnTreasure;
    private UISprite spTime;
    private UILabel lblName;
    private UILabel lblLevel;
    private UILabel lblTip;
    private UILabel lblTime;
    /// <summary>
    /// Starts as the model's timer id. SetData deletes whatever id this holds before adding a new
    /// timer, so this card runs one countdown at a time.
    /// </summary>
    private uint timerID = Singleton<TreasureModel>.Instance.TreasureTimerID;

    private Camera cameraFx;

    public TreasureItem(GameObject go)
    {
        transform = UnityEngine.Object.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        posX = transform.localPosition.x;
        posY = transform.localPosition.y;

        FillNameData(transform);
        goEmpty = FindTransform("GoEmpty").gameObject;
        goInfo = FindTransform("GoInfo").gameObject;
        goOpenPay = FindTransform("GoOpenPay").gameObject;
        goOpenTime = FindTransform("GoOpenTime").gameObject;
        IconTransform = FindTransform("ItemIcon");
        lblOpenTip = this.FindComponent<UILabel>("LblOpenTip");
        lblOpenCount = this.FindComponent<UILabel>("LblOpenCount");
        texIcon = this.FindComponent<UITexture>("TreasureIcon");
        itemBg = this.FindComponent<UISprite>("ItemBg");
        btnTreasure = transform.GetComponent<Button>();
        spTime = this.FindComponent<UISprite>("SpTime");
        lblName = this.FindComponent<UILabel>("LblName");
        lblLevel = this.FindComponent<UILabel>("LblLevel");
        lblTip = this.FindComponent<UILabel>("LblTip");
        lblTime = this.FindComponent<UILabel>("LblTime");
        cameraFx = Singleton<TreasureView>.Instance.cameraFx;

        UIUtils.SetLayer(IconTransform.gameObject, ViewLayer.UIModel);
    }

    public void SetData(TreasureData data)
    {
        goEmpty.SetActive(false);
        goInfo.SetActive(true);

        // Indexes are zero-based, so with TreasureCount 3 only index 3 or higher counts as the
        // extra slot.
        bool isPayOpen = data.index >= Singleton<TreasureModel>.Instance.TreasureCount;
        goOpenPay.SetActive(isPayOpen);
        goOpenTime.SetActive(!isPayOpen);

        m_data = data;

        TTreasure treasureToOpen = TData<TTreasure>.GetData(data.id);

        SetItemBg();
        SetItemFg(treasureToOpen.img_name);

        btnTreasure.onClick = OnClickTreasurePic;

        // The time label shows only while the state is 0 or 1 and seconds remain; the clock sprite
        // shows only in state 1.
        bool isRemain = (data.state == 0 || data.state == 1) && (data.remainSec != 0);
        NGUITools.SetActive(spTime, data.state == 1);
        NGUITools.SetActive(lblTime, isRemain);

        lblOpenTip.text = TLanguage.GetContent(240915);
        // Minutes are rounded up: 61 seconds show 2, and 0 seconds show 0.
        lblOpenCount.text = Mathf.Ceil(data.remainSec / 60f).ToString();

        lblName.text = treasureToOpen.name;
        int level = Singleton<TreasureModel>.Instance.TreasureLevel;
        lblLevel.text = TLanguage.GetContent(240896, data.level);
        lblTip.text = GetStateStr(data.state);

        TimerHeap.DelTimer(timerID);

        if (data.state == 1)
        {
            // The countdown works on a local copy and writes it back into data on each tick, so a
            // later SetData resumes from the current value.
            var remainSec = (int)data.remainSec;
            timerID = TimerHeap.AddTimer(0, 1000, () =>
            {
                // lblTime is a Unity object, so this is true once the card's objects are
                // destroyed; the timer then removes itself.
                if (lblTime == null)
                {
                    TimerHeap.DelTimer(timerID);
                    return;
                }
                remainSec--;
                // The countdown also ends early when something else has moved data.state away from
                // 1.
                if (remainSec <= 0 || data.state != 1)
                {
                    TimerHeap.DelTimer(timerID);
                    data.remainSec = 0;
                    data.state = 2;

                    Singleton<TreasureModel>.Instance.isOpening = false;
                    Singleton<TreasureView>.Instance.UpdateView();

                    // The picture view is refreshed only when it is showing the same slot as this
                    // card.
                    TreasureData targetData = Singleton<TreasurePicView>.Instance.m_data;
                    if (targetData != null)
                    {
                        if (data.index == targetData.index)
                            Singleton<TreasurePicView>.Instance.UpdateView(data);
                    }
                }
                else
                {
                    data.remainSec = (uint)remainSec;

                    lblTime.text = Singleton<TreasureModel>.Instance.GetRemainSec(remainSec, true);
                }
            });

            // In state 1 the plain texture is replaced by the treasure's effect, which is played
            // once per card.
            if (!isInitFx)
            {
                isInitFx = true;
                NGUITools.SetActive(texIcon, false);
                EffectManager.Instance.PlayEffect(data.fxId, IconTransform, Vector3.zero, ViewLayer.UIModel);
            }
        }
        else
        {
            // Outside state 1, regular slots show the texture. The effect object shows only for
            // the extra slot, and only while TreasurePicView is not open.
            NGUITools.SetActive(texIcon, data.index < Singleton<TreasureModel>.Instance.TreasureCount);
            IconTransform.gameObject.SetActive(data.index >= Singleton<TreasureModel>.Instance.TreasureCount && !Singleton<TreasurePicView>.Instance.isOpened);
            lblTime.text = Singleton<TreasureModel>.Instance.GetRemainSec((int)data.remainSec, true);
        }

        // 开启最后一个
        if (data.index >= Singleton<TreasureModel>.Instance.TreasureCount)
        {
            if (!isInitFx)
            {
                isInitFx = true;
                NGUITools.SetActive(texIcon, false);
                EffectManager.Instance.PlayEffect(data.fxId, IconTransform, Vector3.zero, ViewLayer.UIModel);
            }
        }
    }

    /// <summary>
    /// Does nothing before SetData has set m_data. A regular slot that is not in state 1 forces
    /// isShow to false, so only a counting slot or the extra slot shows the effect. The texture
    /// shows whenever the effect is hidden.
    /// </summary>
    public void SetFxItem(bool isShow)
    {
        if (m_data == null) return;
        if (m_data.index < Singleton<TreasureModel>.Instance.TreasureCount && m_data.state != 1)
            isShow = false;
            IconTransform.gameObject.SetActive(isShow);
        NGUITools.SetActive(texIcon, !isShow);
    }

    /// <summary>
    /// Maps the texture's position through the UI camera to screen space, then into cameraFx world
    /// space, so the effect sits over the texture.
    /// </summary>
    public void UpdateFxPos()
    {
        Vector3 vec = cameraFx.ScreenToWorldPoint(World.cameraUI2.WorldToScreenPoint(texIcon.transform.position));

        IconTransform.position = vec;
    }

    /// <summary>
    /// There are three cells per row from the template's origin. For example, index 4 gives row 1,
    /// column 1, so x moves 325 and y drops 350. Clearing onClick makes an empty card ignore
    /// clicks.
    /// </summary>
    public void SetDefault(int index)
    {
        goEmpty.SetActive(true);
        goInfo.SetActive(false);
        btnTreasure.onClick = null;

        int xParam = index / 3;
        int yParam = index % 3;
        transform.localPosition = new Vector2(posX + yParam * itemWidth, posY - xParam * itemHeight);

        Color color = new Color(62 / 255.0f, 112 / 255.0f, 150 / 255.0f);
        itemBg.spriteName = "panel-lanse";
        SetLabelColor(color);
    }

    /// <summary>
    /// The extra slot always uses the first style. Regular slots use the second style in state 1
    /// and the first in state 2. Any other state uses the same style as SetDefault.
    /// </summary>
    private void SetItemBg()
    {
        byte state = m_data.state;
        byte index = m_data.index;

        Color color1 = new Color(140 / 255.0f, 125 / 255.0f, 87 / 255.0f);
        Color color2 = new Color(49 / 255.0f, 145 / 255.0f, 91 / 255.0f);
        Color color3 = new Color(62 / 255.0f, 112 / 255.0f, 150 / 255.0f);
        if (index >= Singleton<TreasureModel>.Instance.TreasureCount)
        {
            itemBg.spriteName = "panel-huangse";
            SetLabelColor(color1);
        }
        else
        {
            if (state == 1)
            {
                itemBg.spriteName = "panel-lvse";
                SetLabelColor(color2);
            }
            else if (state == 2)
            {
                itemBg.spriteName = "panel-huangse";
                SetLabelColor(color1);
            }
            else
            {
                itemBg.spriteName = "panel-lanse";
                SetLabelColor(color3);
            }
        }
    }

    private void SetLabelColor(Color color)
    {
        lblName.color = color;
        lblLevel.color = color;
        lblOpenTip.color = color;
        lblOpenCount.color = color;
        lblTip.color = color;
        lblTime.color = color;
    }

    private void SetItemFg(string picPath)
    {
        if (AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAsset<Texture>(picPath, (tex)=>{
                texIcon.mainTexture = tex;
            });
        }
        else
        {
            Texture t = ResManager.Instance.Load(string.Format("AssetBundle/Image/treasure/{0}", picPath), typeof(Texture)) as Texture;
            texIcon.mainTexture = t;
        }
    }

    /// <summary>
    /// State 0 shows no text while the model's isOpening is set; every state above 2 shares one
    /// text.
    /// </summary>
    private string GetStateStr(byte state)
    {
        string str = "";
        if (state == 0)
        {
            if (!Singleton<TreasureModel>.Instance.isOpening)
                str = TLanguage.GetContent(240897);
            else
                str = "";
        }
        else if (state == 1)
            str = TLanguage.GetContent(240898);
        else if (state == 2)
            str = TLanguage.GetContent(240899);
        else
            str = TLanguage.GetContent(240900);

        return str;
    }

    /// <summary>
    /// TreasureView's effect items are switched on before the picture view opens with this card's
    /// data.
    /// </summary>
    void OnClickTreasurePic(GameObject go)
    {
        Singleton<TreasureView>.Instance.SetFxItems(true);
        Singleton<TreasurePicView>.Instance.OpenView(m_data);
    }
}
