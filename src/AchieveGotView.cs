/*
 * Shows a top-layer popup for an achievement the player has just earned, with its icon, stage
 * text, total score and the points added. UpdateView fills it from one AchievementGotData, using
 * the table row for names and images. The close button works as a "next" button. While the model's
 * fightAchieveGot queue still holds entries, it shows the next one and replays the entrance
 * tweens. The popup closes only once the queue is empty.
 */
using Com.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class AchieveGotView : BaseView<AchieveGotView>
{
    #region 变量命名
    /// <summary>
    /// Both tweens sit on the view's root object and are replayed for every queued achievement.
    /// </summary>
    private TweenAlpha twAlpha;
    private TweenScale twScale;

    private UISprite spHead;
    private UISprite bgHead;

    private UILabel lblName;
    private UILabel lblScore;
    private UILabel lblAddScore;
    private UILabel lblDesc;
    private UILabel lblDescTip;
    private Button btnClose;
    #endregion

    public override string prefabName
    {
        get { return "AchievementGotView"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUI; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override bool isFullUI
    {
        get { return true; }
    }

    public override bool isNeedShowBg
    {
        get { return false; }
    }

    public override bool isHideFxWhenOpen
    {
        // Overriding this keeps the base getter from logging an error, which it does for TopUI
        // views that leave it at the default.
        get { return true; }
    }

    protected override void Init()
    {
        twAlpha = transform.GetComponent<TweenAlpha>();
        twScale = transform.GetComponent<TweenScale>();

        lblName = FindComponent<UILabel>("LblName");
        lblScore = FindComponent<UILabel>("LblScore");
        lblAddScore = FindComponent<UILabel>("LblAddScore");
        lblDesc = FindComponent<UILabel>("LblDesc");
        lblDescTip = FindComponent<UILabel>("LblDescTip");
        spHead = FindComponent<UISprite>("SpHead");
        bgHead = FindComponent<UISprite>("BgHead");
        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = ClickbtnClose;
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }

    public void UpdateView(AchievementGotData data)
    {
        OutLog.Debug(null , "OUTLOG DEBUG 更新获得成就界面: " + data.id + " 界面是否打开:" +isOpened);
        if (!isOpened || data == null) return;
        TAchievement tData = TData<TAchievement>.GetData(data.id);
        if (tData == null)
        {
            OutLog.Error(null , "error AchievementDetail id:" + data.id);
            return;
        }
        lblName.text = tData.name;
        lblDesc.text = tData.achievement_desc;
        // Stage text and background are indexed directly by the earned level.
        lblDescTip.text = tData.stage_desc[data.level];
        spHead.spriteName = tData.image;
        bgHead.spriteName = Singleton<AchievementModel>.Instance.GetBgByLevel(data.level);
        // Shows the total score and the increase separately, for example "120" and " +20".
        lblScore.text = data.score.ToString();
        lblAddScore.text = " +" +data.addScore;
    }

    private void ClickbtnClose(GameObject go)
    {
        // The model fills this queue, and each click consumes one entry.
        Queue<AchievementGotData> dataQueue = Singleton<AchievementModel>.Instance.fightAchieveGot;
        if (dataQueue.Count > 0)
        {
            UpdateView(dataQueue.Dequeue());
            // Rewinding first makes the fade and scale replay from their start for each new entry,
            // not from where the last run ended.
            twAlpha.ResetToBeginning();
            twScale.ResetToBeginning();
            twAlpha.PlayForward();
            twScale.PlayForward();
        }
        else
        {
            // The view closes only when no earned achievement is left to show.
            CloseView();
        }
    }
    public override void Destory()
    {
        base.Destory();
    }
}
