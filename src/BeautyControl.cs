/*
 * Sends the contest requests of command group 34 and handles their replies. Every Send method
 * opens the waiting view before writing its request. Every reply handler except 3406 closes it,
 * then turns the result code into BeautyModel updates, view refreshes or a two-second notice.
 * Reply 3406 comes without a request and is either shown at once or stored in the model for later.
 */
using System.IO;
using System.Collections.Generic;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class BeautyControl : BaseControl<BeautyControl>
{
	protected override void NetListener ()
	{
		base.NetListener ();
		this.InitCmdAttributes ();
	}

	public void Send3400_RequestBeautyMsg_3400(byte sex)
	{
		Singleton<WaitingView>.Instance.OpenView(0, null);
		BeautyModule_34.Send_3400(new MemoryStream(),  sex);
	}

	[ListenCmd(3400)]
	private void Rece3400_RequestBeautyMsg_3400(INetData data)
	{
		RequestBeautyMsg_3400 msg = new RequestBeautyMsg_3400(data);
		OutLog.Debug(this, msg);
		Singleton<WaitingView>.Instance.CloseView();
		// Results 0 and 3 both carry full data, and 3 also marks voting as ended. Results 1 and 2
		// show their own text and close the contest view. Any other code only closes the waiting
		// view.
		if(msg.sc_result == 0 || msg.sc_result == 3)
		{
			Singleton<BeautyModel>.Instance.state = msg.sc_state;
			Singleton<BeautyModel>.Instance.flower = msg.sc_flowers;
			Singleton<BeautyModel>.Instance.bouquet = msg.sc_bouquet;
			Singleton<BeautyModel>.Instance.flowerReceive = msg.sc_recv_flowers;
			Singleton<BeautyModel>.Instance.isEndVote = msg.sc_result == 3;
			// Each server entry becomes a BeautyData, and the whole list is handed to the contest
			// view.
			List<PBeautyInfo> beauty = msg.sc_beauty;
			List<BeautyData> vos = new List<BeautyData>();
			for(int i = 0; i < beauty.Count; i++)
				vos.Add(new BeautyData(beauty[i]));
			Singleton<BeautyView>.Instance.UpdateView(vos);
		}
		else if(msg.sc_result == 1)
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241135), 2);
			Singleton<BeautyView>.Instance.CloseView();
		}
		else if(msg.sc_result == 2)
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241136), 2);
			Singleton<BeautyView>.Instance.CloseView();
		}
	}

	public void Send3401_BeautySignUpMsg()
	{
		Singleton<WaitingView>.Instance.OpenView(0, null);
		BeautyModule_34.Send_3401(new MemoryStream());
	}

	[ListenCmd(3401)]
	private void Rece3401_BeautySignUpMsg(INetData data)
	{
		BeautySignUpMsg_3401 msg = new BeautySignUpMsg_3401(data);
		OutLog.Debug(this, msg);
		Singleton<WaitingView>.Instance.CloseView();
		// On success the sign-up view closes and the contest view opens, with InitSignView run in
		// its open callback. Codes 1 to 4 each show their own text, and any other value shows
		// nothing.
		if(msg.sc_result == 0)
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241137), 2);
			Singleton<BeautySignView>.Instance.CloseView();
			Singleton<BeautyView>.Instance.OpenView(0, delegate
			{
				Singleton<BeautyView>.Instance.InitSignView();
			});
		}
		else if(msg.sc_result == 1)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241138), 2);
		else if(msg.sc_result == 2)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241139), 2);
		else if(msg.sc_result == 3)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241140), 2);
		else if(msg.sc_result == 4)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241141), 2);
	}

	public void Send3402_SearchBeautyMsg(ulong pid)
	{
		Singleton<WaitingView>.Instance.OpenView(0, null);
		BeautyModule_34.Send_3402(new MemoryStream(), pid);
	}
	
	[ListenCmd(3402)]
	private void Rece3402_SearchBeautyMsg(INetData data)
	{
		SearchBeautyMsg_3402 msg = new SearchBeautyMsg_3402(data);
		OutLog.Debug(this, msg);
		Singleton<WaitingView>.Instance.CloseView();
		// Success passes the found entry to the search view. Every failure shows a text (1 to 3
		// specific, anything else generic) and then passes null to the search view.
		if(msg.sc_result == 0)
		{
			Singleton<BeautySearchView>.Instance.UpdateItem(new BeautyData(msg.sc_beauty));
		}
		else
		{
			if(msg.sc_result == 1)
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241142), 2);
			else if(msg.sc_result == 2)
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241143), 2);
			else if(msg.sc_result == 3)
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241144), 2);
			else
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241145), 2);
			Singleton<BeautySearchView>.Instance.UpdateItem(null);
		}
	}

	public void Send3403_BuyFlowersMsg(byte type, uint num)
	{
		Singleton<WaitingView>.Instance.OpenView(0, null);
		BeautyModule_34.Send_3403(new MemoryStream(),  type, num);
	}
	
	[ListenCmd(3403)]
	private void Rece3403_BuyFlowersMsg(INetData data)
	{
		BuyFlowersMsg_3403 msg = new BuyFlowersMsg_3403(data);
		OutLog.Debug(this, msg);
		Singleton<WaitingView>.Instance.CloseView();
		// The model adds msg.num to the bought type. Any nonzero result opens the recharge prompt
		// rather than a message.
		if(msg.sc_result == 0)
		{
			Singleton<BeautyModel>.Instance.UpdateFlowerInfo(msg.flower_type, (int)msg.num);
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241146), 2);
		}
		else
		{
			Singleton<MallModel>.Instance.OpenRechargeConfirmView(null);
		}
	}

	public void Send3404_SendFlowersMsg(ulong pid, byte type, uint num)
	{
		Singleton<WaitingView>.Instance.OpenView(0, null);
		BeautyModule_34.Send_3404(new MemoryStream(),  pid, type, num);
	}
	
	[ListenCmd(3404)]
	private void Rece3404_SendFlowersMsg(INetData data)
	{
		SendFlowersMsg_3404 msg = new SendFlowersMsg_3404(data);
		OutLog.Debug(this, msg);
		Singleton<WaitingView>.Instance.CloseView();
		if(msg.sc_result == 0)
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241148), 2);
			// The recipient's total is replaced by the server's count, and the sender's own stock
			// drops by the same num: sending 5 with 12 in stock passes -5 and leaves 7.
			Singleton<BeautyModel>.Instance.UpdateFlowers(msg.pid, msg.sc_flowers); 
			Singleton<BeautyModel>.Instance.UpdateFlowerInfo(msg.flower_type, (int)msg.num * -1);
		}
		else if(msg.sc_result == 1)
		{
			// Result 1 shows a confirm dialog whose OK calls FlowerBuyView.OpenSendView, passing
			// whether the failed type was 1.
			Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(241149), ConfirmBtnType.OK, delegate {
				Singleton<FlowerBuyView>.Instance.OpenSendView(msg.flower_type == 1);
			}, ConfirmBtnType.Cancel);
		}
		else if(msg.sc_result == 2)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241150), 2);
		else if(msg.sc_result == 3)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241151), 2);
		else if(msg.sc_result == 4)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241152), 2);
		else if(msg.sc_result == 5)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241153), 2);
		else
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241154), 2);
	}

	public void Send3405_MyBeautyRankMsg(byte index, byte num)
	{
		Singleton<WaitingView>.Instance.OpenView(0, null);
		BeautyModule_34.Send_3405(new MemoryStream(),  index, num);
	}
	
	[ListenCmd(3405)]
	private void Rece3405_MyBeautyRankMsg(INetData data)
	{
		MyBeautyRankMsg_3405 msg = new MyBeautyRankMsg_3405(data);
		OutLog.Debug(this, msg);
		Singleton<WaitingView>.Instance.CloseView();
		// Each page is appended to the model's fans list, which is not cleared here, so repeated
		// requests accumulate entries.
		List<BeautyData> pids = Singleton<BeautyModel>.Instance.fansListVo;
		foreach(PBeautyInfo info in msg.sc_beauty)
		{
			pids.Add(new BeautyData(info));
		}
		Singleton<BeautyModel>.Instance.flowerReceive = msg.sc_recv_flowers;
		// sc_total becomes fansCount, and the fans view redraws from the model.
		Singleton<BeautyModel>.Instance.fansCount = msg.sc_total;
		Singleton<BeautyFansView>.Instance.UpdateView();
	}

	[ListenCmd(3406)]
	private void Rece3406_PreNoticeMsg(INetData data)
	{
		// No waiting view is involved here. With the contest view open, the notice view opens now;
		// otherwise the values wait in the model until OpenNoticeView.
		PreNoticeMsg_3406 msg = new PreNoticeMsg_3406(data);
		OutLog.Debug(this, msg);
		if(Singleton<BeautyView>.Instance.isOpened)
			Singleton<BeautyNoticeView>.Instance.OpenView(0, delegate {
				Singleton<BeautyNoticeView>.Instance.SetData(msg.sc_result, msg.sc_rank, 
				msg.sc_recv_flowers, msg.sc_transform_flowers); 
			});
		else
			Singleton<BeautyModel>.Instance.SetNotice(msg.sc_result, msg.sc_rank, 
			msg.sc_recv_flowers, msg.sc_transform_flowers);
	}
}
