/*
 * Keeps achievement state and opens the list, detail and unlock views. Unlock popups that arrive
 * in battle wait in a queue and are shown one per CheckFightAchieveGot call, which runs on the
 * login view event. It also maps levels to background sprites and derives the worn achievement's
 * level from its progress.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class AchievementModel : BaseModel<AchievementModel>
{
	public bool isMyAchievement = false;

	public int achieveScore = 0;			// 成就总点数
	public int achieveRate = 0;				// 成就排名

	public int curAchieve = 0;
	public int curAchieveLevel = 0;

	//成就获得运战斗中等待提示队列
	public Queue<AchievementGotData> fightAchieveGot = new Queue<AchievementGotData>();

	public Dictionary<int,AchievementData> dicAchieveGot = new Dictionary<int, AchievementData>();

	public AchievementModel()
	{
		// Each time the login view opens, one queued battle unlock is shown.
		EventDispatcher.AddEventListener(GameEvent.UI_Open_LoginView, () =>
		                                 {
			CheckFightAchieveGot();
		});
	}

	public void OpenAchieveView(ulong pid)
	{
		// Tiles read this flag to decide on the wear button, so it is set before the request goes
		// out.
		this.isMyAchievement = pid == World.pid;
		Singleton<AchievementView>.Instance.OpenView(0, () =>
		{
			Singleton<AchievementControl>.Instance.Send3500_RequestAchievementMsg(pid);
		});
	}

	public void OpenAchieveInfoView(int aid)
	{	
		Singleton<AchieveDetailView>.Instance.OpenView(0, () =>
		{
			Singleton<AchieveDetailView>.Instance.UpdateView(aid);
			
		});
	}

	public void CheckFightAchieveGot()
	{	
		// Takes at most one queued entry per call, and none while the popup is already open.
		if(this.fightAchieveGot.Count <= 0 || Singleton<AchieveGotView> .Instance.isOpened)
		   return;
		this.OpenAchieveGotView (this.fightAchieveGot.Dequeue ());
	}

	public void OpenAchieveGotView(AchievementGotData data)
	{	
		OutLog.Debug(null,"OUTLOG DEBUG 收到成就信息: " + data.id + " 是否在战斗中:" + World.isInBattle );
		if(World.isInBattle)
		{
			this.fightAchieveGot.Enqueue (data);
		} else {
			Singleton<AchieveGotView> .Instance.OpenView(0, () =>
		    {
				Singleton<AchieveGotView>.Instance.UpdateView(data);
			});
		}

	}

	public string GetBgByLevel(int level)
	{
		string bg = "";
		switch(level)
		{
			case 1:bg = "icon-tong";break;
			case 2:bg = "icon-yin";break;
			case 3:bg = "icon-jin";break;
			// Level 0 and any value other than 2 or 3 share the level-1 sprite.
			default:
				bg = "icon-tong";
				break;
		}

		return bg;
	}

	public int GetCurAchieveLevel()
	{	
		if(curAchieve == 0)
			return 0;

		TAchievement t = TData<TAchievement>.GetData (curAchieve);
		if(t == null)
		{
			OutLog.Error(null,"error GetCurAchieveLevel id:" + curAchieve);
			return 0;
		}

		// Throws if the worn id has no entry in dicAchieveGot. achieve[1..3] act as thresholds:
		// with 10, 20 and 30, num 25 gives 2 through the loop, num 30 gives 3 and num 9 gives 0.
		int num = this.dicAchieveGot[curAchieve].achieve_num;
		int lv = 0;
		if(num < t.achieve[1])
		   return 0;
		else if(num >= t.achieve[3])
			return 3;
		else
		{	
			for(int i = 1; i < 3; i++)
			{
				if(num >= t.achieve[i] && num < t.achieve[i+1])
				   lv = i;
			}

			return lv;
		}
	}

	public void WearAchieveItem(int aid)
	{
		Singleton<AchievementControl>.Instance.Send3501_handlerAchievementMsg((uint)aid);
	}
}
