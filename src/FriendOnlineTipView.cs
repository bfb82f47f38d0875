/*
 * Shows each queued friend-online name in turn as a sliding message at the top layer. The view
 * then closes once FriendModel's queue is empty.
 */
using UnityEngine;
using Com.Data;

public class FriendOnlineTipView : BaseView<FriendOnlineTipView> {
    public override string prefabName { get { return "FriendOnlineTipView"; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override bool isFullUI { get { return false; } }
    public override bool isCloseMainUI { get { return false; } }
    public override bool isNeedShowBg{ get { return false; } }
    public override bool isHideFxWhenOpen { get { return false; } }

    private TweenPosition msgBox;
    private UILabel lblMsg;

	protected override void Init()
    {
        msgBox = FindComponent<TweenPosition>("MsgBox");
        lblMsg = FindComponent<UILabel>("LblMsg");
    }

	protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        CheckOnline();
    }

    /// <summary>
    /// Stops the running timer and puts the box back at its start, so the next opening slides in
    /// again from the same place.
    /// </summary>
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        TimerHeap.DelTimer(closeTimerId);
        msgBox.gameObject.transform.localPosition = msgBox.from;
    }

    private uint closeTimerId = 0;
    /// <summary>
    /// Each name plays the box forward, then the timer's first run plays it back out and a later
    /// run calls CheckOnline again. That either shows the next name or closes the view. The old
    /// timer is deleted first, so only one chain runs at a time.
    /// </summary>
    public void CheckOnline()
    {
        if (FriendModel.Instance.gayOnline.Count > 0)
        {
            lblMsg.text = TLanguage.GetContent(241237, FriendModel.Instance.gayOnline.Dequeue());
            msgBox.gameObject.transform.localPosition = msgBox.from;
            msgBox.PlayForward();
            TimerHeap.DelTimer(closeTimerId);
            bool isEnd = false;
            closeTimerId = TimerHeap.AddTimer(4000, 1000, () =>
            {
                if (!isEnd)
                {
                    isEnd = true;
                    msgBox.PlayReverse();
                }
                else
                {
                    CheckOnline();
                }
                
            });
        }
        else CloseView();
    }
}
