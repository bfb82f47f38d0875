/*
 * Holds the current live stats and the accumulated gift rank rows, and routes server replies. A
 * stats reply opens LiveMainView, and a rank page is added and passed to LiveMainView or
 * GiftRankView depending on its type.
 */
using System.Collections.Generic;
using Com.Net;

public class LiveModel : BaseModel<LiveModel>
{
    public LiveData liveData;
    public List<LiveRankData> rankData;
    public int totalRankCount = 0;
    public LiveModel()
    {
        liveData = new LiveData();
        rankData = new List<LiveRankData>();
    }

    public void OpenLiveView(System.UInt64 pid)
    {
        PersonCenterControl.Instance.GetLiveData(pid);
    }

    public void LiveDataHandle(LiveDataMsg_1322 msg)
    {
        liveData.SetData(msg);           
        LiveMainView.Instance.OpenView();
    }

    public void GetGiftRankListResp(PersonalRankMsg_1323 msg)
    {
        // Index 1 marks a first page and starts a fresh list, while later pages append.
        if (msg.index == 1)
            rankData.Clear();
        totalRankCount = msg.sc_total;
        // pids holds only this page's ids, while rankData carries every row so far.
        List<ulong> pids = new List<ulong>();
        for (int i = 0; i < msg.sc_rank.Count; ++i)
        {
            LiveRankData data = new LiveRankData();
            data.SetData(msg.sc_rank[i]);
            rankData.Add(data);
            pids.Add(data.pid);
        }
        // Other types are stored but not shown.
        if (msg.type == (int)LiveTab.Week || msg.type == (int)LiveTab.AllRank)        //本周和新人榜时
            LiveMainView.Instance.UpdateRankList(rankData, pids);
        else if (msg.type == (int)LiveTab.ReceiveGift)         //礼物榜
        {
            GiftRankView.Instance.UpdateRankList(rankData, pids);
        }
    }
}
