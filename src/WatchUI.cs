/*
 * Drives the spectator overlay. It switches between the spectator view and the player's own view,
 * and sizes a background behind the viewer count labels. It also turns incoming chat, preset
 * barrage and gift messages into display text for both views. Counts are read from WatchManager,
 * and the labels only change when UpdateWatchNum is called.
 */
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class WatchUI
{
	private UILabel lbWatchNum;
	private UILabel lbWatchMeNum;
	private UISprite bg;
	
	public WatchUI(Transform transWatchNum)
    {

		lbWatchNum = transWatchNum.FindChild("lblWatchNum").GetComponent<UILabel>();
		lbWatchMeNum = transWatchNum.FindChild("lblWatchMeNum").GetComponent<UILabel>();
		bg = transWatchNum.FindChild("Background").GetComponent<UISprite>();
    }

	public void SetWatchActive(bool isWatch)
	{
		// Under World.IsDJVersion nothing is toggled; otherwise exactly one of the two views is
		// open after the call.
		if (World.IsDJVersion()) return;

		if (isWatch)
		{
			Singleton<WatchUIView>.Instance.OpenView();
			Singleton<WatchUIViewMine>.Instance.CloseView();
		}
		else
		{
			Singleton<WatchUIView>.Instance.CloseView();
			Singleton<WatchUIViewMine>.Instance.OpenView();
		}
	}
	
	public void UpdateWatchNum()
    {
		// Each shown count line adds 35 to the background height. Both counts give 70, one gives
		// 35, and none hides the background.
		int height = 0;

		if (Singleton<WatchManager>.Instance.WatchTotalNum != 0)
        {
			height += 35;
			lbWatchNum.text = Com.Data.TLanguage.GetContent(240253, Singleton<WatchManager>.Instance.WatchTotalNum);
		}else
			lbWatchNum.text = "";

		if (Singleton<WatchManager>.Instance.WatchSelfNum != 0)
        {
			lbWatchMeNum.text = Com.Data.TLanguage.GetContent(Com.Data.TUITheme.GetLanguageId(7), World.myself.name, Singleton<WatchManager>.Instance.WatchSelfNum);
			height += 35;
		}else
			lbWatchMeNum.text = "";

		bg.height = height;
		bg.gameObject.SetActive(height > 0);

		// The own barrage button is active only while WatchSelfNum is not 0.
		Singleton<WatchUIViewMine>.Instance.SetBtnMyBarrageActive(Singleton<WatchManager>.Instance.WatchSelfNum != 0);
	}

	public void UpdateMsg(string name, string msg, byte gender, ulong pid, byte type, int msgId)
	{
		//过滤的说话直接返回
		if (type != 3 && Singleton<WatchManager>.Instance.IsForbidden(pid))
			return;

		string showMsg = msg;
		string img = "";
		if (type == 2)
		{
			// Type 2 replaces the text with a preset barrage chosen by msgId. Type 3 builds gift
			// text from the sender, message and gift name, and uses the gift's first image. Other
			// types keep msg as received.
			showMsg = WatchManager.GetDefaultBarrage(msgId);
        }
		else if (type == 3)
		{
			showMsg = Com.Data.TLanguage.GetContent(240822, name, msg, TData<TWatchGift>.GetData(msgId).name);
			img = TData<TWatchGift>.GetData(msgId).images[0];
		}

		// newMsg joins the sender's name and the final text through a theme language entry. Both
		// views get it, and only WatchUIView also gets the name.
		string newMsg = Com.Data.TLanguage.GetContent(TUITheme.GetLanguageId(8), name, showMsg);

		Singleton<WatchUIView>.Instance.SetMsg(showMsg, img, newMsg, gender, pid, name);
		Singleton<WatchUIViewMine>.Instance.SetMsg(showMsg, img, newMsg, gender, pid);
	}


	 // 刷新弹幕
    public void Update()
	{
		// Only WatchUIView is updated here.
		Singleton<WatchUIView>.Instance.Update();
	}
}
