/*
 * Presents stamps received from others one at a time. On open it copies every pending entry out of
 * StampModel.gainStamps and clears the model's table at once, so later arrivals start a new batch.
 * UpdateView shows the entry at currentIndex, and the confirm button steps through the entries
 * until the last, then closes the view. Clicking the background closes at once and drops any
 * entries not yet shown.
 */
using Com.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;
using Com.Game.Behavior.Model;

/// <summary>
/// 印章获取视图，获得印章时显示，反复确认后消失
/// </summary>
public class StampGainView : BaseView<StampGainView>
{
    UITexture stampIcon;
    UILabel lblStampName;
    UILabel lblStampSender;
    UILabel lblStampContent;
    Button ViewMask;
    Button btnNext;

    /// <summary>
    /// Local copy of the batch in display order. ClearView empties it and resets currentIndex when
    /// the view closes.
    /// </summary>
    List<StampGainData> gainList = new List<StampGainData>();
    int currentIndex = 0;

    public override string prefabName
    {
        get
        {
            return "StampGainView";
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
            return false;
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
        stampIcon = this.FindComponent<UITexture>("StampIcon");
        lblStampName = this.FindComponent<UILabel>("LblStampName");
        lblStampSender = this.FindComponent<UILabel>("LblStampSender");
        lblStampContent = this.FindComponent<UILabel>("LblStampContent");
        ViewMask = this.FindComponent<Button>("Bg");
        btnNext = this.FindComponent<Button>("BtnOK");
        ViewMask.onClick = OnClickClose;
        btnNext.onClick = OnClickNext;
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        Dictionary<uint, StampGainData> dataList = Singleton<StampModel>.Instance.gainStamps;
        foreach (var item in dataList)
            gainList.Add(item.Value);
        Singleton<StampModel>.Instance.ClearGainStamp();
        UpdateView();
    }
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }
    void UpdateView()
    {
        StampGainData data = gainList[currentIndex];
        if (data.count > 1)
            lblStampName.text = TStamp.GetData((int)data.stampID).name + "X" + data.count;
        else lblStampName.text = TStamp.GetData((int)data.stampID).name;
        // With asset bundles the icon is set in a callback when loading finishes; otherwise it
        // loads at once from the resources path built from the config picture name.
        if (AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAsset<Texture>(TStamp.GetData((int)data.stampID).piture, (tex) => { stampIcon.mainTexture = tex; });
        }
        else
        {
            var tem = (ResManager.Instance.Load(string.Format("AssetBundle/Image/stamp/{0}", TStamp.GetData((int)data.stampID).piture), typeof(UnityEngine.Texture))) as Texture;
            stampIcon.mainTexture = tem;
        }
        lblStampSender.text = string.Format(TLanguage.GetContent(240650), data.name);
        lblStampContent.text = data.content;

        // On the last entry the button switches to a different language text.
        if (currentIndex + 1 >= gainList.Count)
            btnNext.label.text = TLanguage.GetContent(240651);
    }
    void ClearView()
    {
        currentIndex = 0;
        gainList.Clear();
    }
    void OnClickNext(GameObject go)
    {
        currentIndex++;
        // Stepping past the last entry closes the view through the same path as the background
        // click.
        if (currentIndex < gainList.Count)
            UpdateView();
        else OnClickClose(null);
    }
    void OnClickClose(GameObject go)
    {
        ClearView();
        CloseView();
    }
}
