/*
 * Holds the beauty contest state shared by BeautyControl and the contest views: flower and bouquet
 * stocks, received flowers, fan and rank lists, a pending result notice and a queue of banner
 * notices. Request methods pass straight to BeautyControl, whose reply handlers write back into
 * these fields. It also checks whether the contest window is open and tracks a chat-share cooldown
 * stored in SettingCfg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using Com.Net;
using Com.Data;
using DORVOZA.Common;

public class BeautyModel : BaseModel<BeautyModel>
{
    public bool isEndVote = false;
    public int curTab = 0;
    public byte state = 0;
    public uint flower = 0;
    public uint bouquet = 0;
    public uint flowerReceive = 0;
    public uint fansCount = 0;
	//传奇相关
	public bool noticeTag = false;
	/// <summary>
	/// These values are stored by SetNotice while the contest view is closed and shown by
	/// OpenNoticeView; noticeTag marks that one is waiting.
	/// </summary>
	private byte voteResult = 0;
	private ushort voteRank = 0;
	private uint voteFlowers = 0;
	private uint transFlowers = 0;
	//传奇相关
    public Queue<TopNoticeData> topNoticeQueue = new Queue<TopNoticeData>();
    public bool IsBeautyOpen()
    {
        DateTime dtBegin = DateTime.Parse(TGlobalParam.GetString("beauty_contest_pre_begin"));
        DateTime dtEnd = DateTime.Parse(TGlobalParam.GetString("beauty_contest_rank_end"));
        // serverTick is divided by 1000 to compare in seconds, and both bounds are exclusive.
        return World.serverTick / 1000 > CommonUtils.GetSecondByDateTime(dtBegin) && World.serverTick / 1000 < CommonUtils.GetSecondByDateTime(dtEnd);
    }
    public List<BeautyData> fansListVo = new List<BeautyData>();
    public List<BeautyData> rankListVo = new List<BeautyData>();

    public void GetBeautyInfo(byte sex)
    {
        Singleton<BeautyControl>.Instance.Send3400_RequestBeautyMsg_3400(sex);
    }
    public void BeautySignUp()
    {
        Singleton<BeautyControl>.Instance.Send3401_BeautySignUpMsg();
    }

    public void UpdateRank(ReqRankMsg_1300 data)
    {
        ushort endNum = Singleton<RankControl>.Instance.end_num;
        ushort firstNum = Singleton<RankControl>.Instance.first_num;
        // New rows are appended to rankListVo, which is not cleared here, before both views
        // refresh.
        List<BeautyData> list = rankListVo;
        BeautyData mine = new BeautyData(data.sc_mine);
        for (int i = 0; i < data.sc_rank.Count; i++)
        {
            PRankingItem item = data.sc_rank[i];
            BeautyData vo = new BeautyData(item);
            list.Add(vo);
        }
        endNum = (ushort)(firstNum + data.sc_rank.Count - 1);
        firstNum = (ushort)(endNum + 1);
        Singleton<BeautyView>.Instance.UpdateMyRank(mine);
        Singleton<BeautyView>.Instance.UpdateList(list);
    }

    public void UpdateFlowerInfo(byte type, int flowers)
    {
        // Type 0 changes flower and any other type changes bouquet. flowers may be negative; the
        // sum is taken as a long before the cast back to uint.
        if (type == 0)
            Singleton<BeautyModel>.Instance.flower = (uint)(Singleton<BeautyModel>.Instance.flower + flowers);
        else
            Singleton<BeautyModel>.Instance.bouquet = (uint)(Singleton<BeautyModel>.Instance.bouquet + flowers);
        Singleton<BeautyView>.Instance.UpdateFlowerInfo();
        Singleton<BeautySearchView>.Instance.UpdateFlowerInfo();
    }

    public void UpdateFlowers(ulong pid, uint flowers)
    {
        Singleton<BeautyView>.Instance.UpdateFlowers(pid, flowers);
        Singleton<BeautySearchView>.Instance.UpdateFlowers(pid, flowers);
    }

    public void BeautySearch(ulong pid)
    {
        Singleton<BeautyControl>.Instance.Send3402_SearchBeautyMsg(pid);
    }

    public void BuyFlower(bool tag, uint num)
    { 
        // tag true asks for type 0, which UpdateFlowerInfo counts in flower; false asks for type
        // 1, counted in bouquet.
        byte type = 1;
        if (tag) type = 0;
        Singleton<BeautyControl>.Instance.Send3403_BuyFlowersMsg(type,num);
    }

    public void SendFlower(ulong pid, byte type, uint num)
    {
        Singleton<BeautyControl>.Instance.Send3404_SendFlowersMsg(pid, type, num);
    }

    public void GetFansRank(byte index, byte num)
    {
        Singleton<BeautyControl>.Instance.Send3405_MyBeautyRankMsg(index, num);
    }
	//传奇相关
	public void SetNotice(byte result, ushort rank, uint voteCount, uint transCount) 
	{
		noticeTag = true;
		voteResult = result;
		voteRank = rank;
		voteFlowers = voteCount;
		transFlowers = transCount;
	}

	public void OpenNoticeView()
	{
		noticeTag = false;
		Singleton<BeautyNoticeView>.Instance.OpenView(0, delegate ()
        {
            Singleton<BeautyNoticeView>.Instance.SetData(voteResult,voteRank,voteFlowers,transFlowers);
        });
    }
    //传奇相关
    public void ShowTopNotice(string contend,int type=0)
    {
        TopNoticeData vo = new TopNoticeData();
        vo.contend = contend;
        vo.type = type;
        topNoticeQueue.Enqueue(vo);
        // Only a notice arriving while the banner view is closed opens it; the rest wait in the
        // queue that the view drains.
        if(Singleton<BeautyFxView>.Instance.isOpened == false)
            Singleton<BeautyFxView>.Instance.OpenView();
    }

    public bool CheckChatShareCD()
    {
        // An empty cache counts as no earlier share: the current second is stored and sharing is
        // allowed. A non-empty value is never rewritten here.
        if (SettingCfg.cacheChatShareTime == "")
        {
            SettingCfg.cacheChatShareTime = (World.serverTick / 1000).ToString();
            return true;
        }
        else
        {
            ulong cdTime = 0;
            ulong currTime = World.serverTick / 1000;
            if (ulong.TryParse(SettingCfg.cacheChatShareTime, out cdTime))
            {
                // The cooldown parameter is in minutes: with 5 and a stored 1000, sharing is
                // allowed from second 1300.
                return currTime >= cdTime + (ulong)TGlobalParam.GetInt("beauty_sendcard_cd")*60;
            }
            else
            {
                OutLog.Error(null, "Last Share Time Parse Error : " + SettingCfg.cacheChatShareTime);
                // An unparsable stored value blocks sharing.
                return false;
            }
        }
    }
    public ulong GetChatShareRemainTime()
    {

        if (SettingCfg.cacheChatShareTime == "")
            return 0;
        else
        {
            ulong time = 0;
            ulong cdTime = 0;
            ulong currTime = World.serverTick / 1000;
            // With stored 1000, a 5-minute cooldown and now 1100, this gives 200. At 1400 the
            // ulong subtraction wraps to a huge value, which the check below turns into 0. A parse
            // failure leaves time at 0.
            if (ulong.TryParse(SettingCfg.cacheChatShareTime, out cdTime))
                time = cdTime + (ulong)(TGlobalParam.GetInt("beauty_sendcard_cd") * 60) - currTime;
            else
                OutLog.Error(null, "Remain Share Time Parse Error : " + SettingCfg.cacheChatShareTime);
            if (time < 0 || time > 1000000)
                return 0;
            else
                return time;
        }
    }
}
