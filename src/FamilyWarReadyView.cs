/*
 * Shows a countdown before a fight is entered and then reveals an Enter button. On open it copies
 * FamilyWarModel.warReadyCdTime and starts a TimerHeap timer. When the count reaches zero, the
 * timer is deleted and the button appears. Clicking the button closes the view and then either
 * enters a Corps fight or re-enters the family war room, depending on FamilyWarModel.readyType.
 */
using Com.Data;
using UnityEngine;

public class FamilyWarReadyView : BaseView<FamilyWarReadyView>
{
    public override string prefabName { get { return "FamilyWarReadyView"; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return false; } }
    public override bool isMutexUI { get { return true; } }
    public override bool isNeedUpdateLastTopUIWhenClose { get { return false; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }
    public override bool isHideFxWhenOpen { get { return true; } }

    //倒计时
    private UILabel m_lblReadyTipCd;
    //进入战场按钮
    private Button m_btnEnter;

    /// <summary>
    /// Id of the countdown timer; it is uint.MaxValue until the first timer is added.
    /// </summary>
    private uint readyTimer = uint.MaxValue;
    private int readyCd = 0;

    protected override void Init()
    {
        m_lblReadyTipCd = FindComponent<UILabel>("LblReadyTipCd");
        m_btnEnter = FindComponent<Button>("BtnEnter");
        m_btnEnter.onClick = ClickEnter;

        m_btnEnter.label.text = TLanguage.GetContent(241097);
    }

    public override void Destory()
    {
        base.Destory();
        TimerHeap.DelTimer(readyTimer);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Drops the previous timer before a new one replaces its id, so reopening starts a fresh
        // count.
        TimerHeap.DelTimer(readyTimer);
        readyCd = FamilyWarModel.Instance.warReadyCdTime;
        readyTimer = TimerHeap.AddTimer(0, 1000, FightReadyTimer);
    }

    public void FightReadyTimer()
    {
        // Stops the timer once the view's object is gone.
        if (gameObject == null)
        {
            TimerHeap.DelTimer(readyTimer);
            return;
        }

        // With a count of 3, the ticks show 3, 2 and 1, and the fourth tick clears the label and
        // shows the button.
        if (readyCd > 0)
        {
            m_lblReadyTipCd.text = TLanguage.GetContent(240608, readyCd);
            readyCd--;
        }
        else
        {
            TimerHeap.DelTimer(readyTimer);
            m_lblReadyTipCd.text = "";
            m_btnEnter.SetActive(true);
        }
    }

    private void ClickEnter(GameObject go)
    {
        // The view closes before the enter request is sent.
        CloseView();
        if (FamilyWarModel.Instance.readyType == ReadyViewType.Corps)
            CompetitionControl.Instance.Send1109_EnterFight();
        else
            FamilyWarControl.Instance.ReEnterWarRoom();
    }
}
