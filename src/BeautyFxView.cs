/*
 * Plays a sliding banner for the top notices queued in BeautyModel, optionally with an effect
 * object and its camera. Opening drains the queue one notice at a time. Each notice slides in, and
 * a single timer slides it back out and then shows the next one. The view closes once the queue is
 * empty.
 */
using UnityEngine;
using DORVOZA.Common;

public class BeautyFxView : BaseView <BeautyFxView>
{
	private TweenPosition msgBox;
	private UILabel lblMsg;
	
	private GameObject goFx;
	private GameObject camera_fx;
	private uint closeTimerId = 0;
	
	public override string prefabName { get {return "BeautyFxView";} }
	public override ViewLayer layerType { get { return ViewLayer.TopUI; } }
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override bool isFullUI { get { return false; } }
	public override bool isCloseMainUI { get { return false; } }
	public override bool isHideFxWhenOpen { get { return false; } }
	public override bool isNeedShowBg { get { return false; } }
	public override bool isDestory { get { return false; } }
	public override bool isShowInBattle { get { return true; } }
	
	protected override void Init ()
	{
		this.msgBox = this.FindComponent<TweenPosition> ("MsgBox");
		this.lblMsg = this.FindComponent<UILabel>("LblMsg");
		this.goFx = this.FindTransform("Fx").gameObject;
		this.camera_fx = this.FindTransform("camera_fx").gameObject;
		goFx.SetActive(false);
		camera_fx.SetActive(false);
	}
	
	protected override void HanderAfterOpenView ()
	{
		base.HanderAfterOpenView ();
		// If opened with nothing queued, it closes again at once.
		if(Singleton<BeautyModel>.Instance.topNoticeQueue.Count > 0)
			TopNotice();
		else
			CloseView();
	}
	
	protected override void HanderBeforeCloseView ()
	{
		base.HanderBeforeCloseView ();
		TimerHeap.DelTimer(closeTimerId);
		this.msgBox.gameObject.transform.localPosition = this.msgBox.from;
	}

	void TopNotice()
	{
		TopNoticeData data = Singleton<BeautyModel>.Instance.topNoticeQueue.Dequeue();
		// Only type 1 shows the effect, and in battle it also needs the BeautyFx setting switch
		// on.
		if(data.type == 1)
		{
			if(World.isInBattle)
			{
				bool isPlayFx = SettingCfg.GetSwitchState("BeautyFx");
				goFx.SetActive(isPlayFx);
				camera_fx.SetActive(isPlayFx);
			}
			else
			{
				goFx.SetActive(true);
				camera_fx.SetActive(true);
			}
		}
		else
		{
			goFx.SetActive(false);
			camera_fx.SetActive(false);
		}
		PlayEffect(data.contend);
	}
	
	void PlayEffect(string str)
	{
		lblMsg.text = str;
		this.msgBox.gameObject.transform.localPosition = this.msgBox.from;
		this.msgBox.PlayForward();
		// Removing the old timer first keeps one timer per view. isEnd is a fresh local for each
		// notice, so the first run of the callback reverses the box and a later run moves on.
		TimerHeap.DelTimer(closeTimerId);
		bool isEnd = false;
		closeTimerId = TimerHeap.AddTimer(4000, 1000, delegate {
			if(!isEnd)
			{
				isEnd = true;
				this.msgBox.PlayReverse();
			}
			else
			{
				if(Singleton<BeautyModel>.Instance.topNoticeQueue.Count > 0)
					TopNotice();
				else
					CloseView();
			}
		});
	}

	public override void CloseView (float duration = 0)
	{
		base.CloseView (duration);
		// Effects are hidden on every close, including closes made from the timer.
		goFx.SetActive(false);
		camera_fx.SetActive(false);
	}
}
