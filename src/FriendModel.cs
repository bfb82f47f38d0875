/*
 * Holds the client's friend state. Server messages arrive through UpdateList, UpdateNearList,
 * UpdateFans, UpdateNum and UpdateGayList, and each pushes fresh data to FriendView when that view
 * is open. Friend lists arrive page by page: startIndex and hasAll track the paging, and Reset
 * must be called before paging a list again. The follow cache answers follow checks and is rebuilt
 * from type 1 lists. The gay list holds the friends marked in this group, is checked against a
 * table limit, and feeds the online-tip queue read by FriendOnlineTipView.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Com.Data;
using Com.Net;

public class FriendModel : BaseModel<FriendModel>
{
    /// <summary>
    /// The list currently shown; page 0 and nearby results replace it, and later pages append to
    /// it.
    /// </summary>
    private List<FriendData> tempFriends = new List<FriendData>();
    private List<FriendData> follows = new List<FriendData>();
    public List<ulong> gayList = new List<ulong>();
    public Queue<string> gayOnline = new Queue<string>();

    private int followNum;
    private int fansNum;
    private int eachNum;
    /// <summary>
    /// Index of the next page to request; UpdateList moves it forward after each page.
    /// </summary>
    public uint startIndex = 0;
    public bool hasAll = false;
    public uint pageNum = 15;
    public FriendSearchType curSearchOpenType = FriendSearchType.Friend;

    public List<FriendData> TempFriends { get { return tempFriends; } }

    public List<FriendData> GetFollows()
    {
        return follows;
    }

    /// <summary>
    /// Mutual friends and their count are worked out from the follow cache, not from the stored
    /// eachNum total.
    /// </summary>
    public List<FriendData> GetEach()
    {
        List<FriendData> each = new List<FriendData>();
        for (int i = 0; i < follows.Count; i++)
        {
            if (follows[i].IsEach) each.Add(follows[i]);
        }
        return each;
    }

    public int GetFansCount()
    {
        return fansNum;
    }
    public int GetFollowCount()
    {
        return follows.Count;
    }

    public int GetEachCount()
    {
        int num = 0;
        for (int i = 0; i < follows.Count; i++)
        {
            if (follows[i].IsEach) num++;
        }
        return num;
    }

    private FriendData GetFriendByPid(ulong pid)
    {
        if (follows == null) return null;
        for (int i = 0; i < follows.Count; i++)
        {
            if (pid == follows[i].Id)
            {
                return follows[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The caller supplies the data; nothing checks for duplicates, so adding the same id twice
    /// caches it twice.
    /// </summary>
    public void AddFollow(ulong pid, FriendData fd)
    {
        follows.Add(fd);
        PersonCenterModule.Instance.UpdateOtherViewFollow(pid, 1);
    }

    /// <summary>
    /// An id not in the cache is logged and ignored, and other views are not notified.
    /// </summary>
    public void DelFollow(ulong pid)
    {
        FriendData temp = GetFriendByPid(pid);
        if (temp == null)
        {
            OutLog.Error(this, "del follow.no such follow.id:" + pid);
            return;
        }
        follows.Remove(temp);
        PersonCenterModule.Instance.UpdateOtherViewFollow(pid,0);
    }

    public void UpdateFans(PlayerUpdateFriendMsg_1610 msg)
    {
        FriendData fd = GetFriendByPid(msg.sc_pid);
        if (fd == null)
        {
            OutLog.Error(this, "Update Fans error.Not follow:" + msg.sc_pid);
            return;
        }
        // Only sc_type 1 marks the friend as a fan; any other value clears the flag.
        fd.IsFans = msg.sc_type == 1;
    }

    public void UpdateNum(int followNum, int fansNum, int eachNum)
    {
        this.followNum = followNum;
        this.fansNum = fansNum;
        this.eachNum = eachNum;
        if (FriendView.Instance.isOpened)
            FriendView.Instance.OnGetNum();
    }

    public void UpdateList(RequestFriendListMsg_1614 msg)
    {
        if (msg.friend_type == 1) followNum = (int)msg.sc_total;
        else if (msg.friend_type == 2) fansNum = (int)msg.sc_total;
        else if (msg.friend_type == 3) eachNum = (int)msg.sc_total;

        // Index 0 starts a fresh list and clears the gay list, which is rebuilt from the IsGay
        // flags of the friends that arrive.
        if (msg.index == 0)
        {
            tempFriends = new List<FriendData>();
            gayList.Clear();
        }
        List<ulong> pids = new List<ulong>();
        for (int i = 0; i < msg.sc_friend_list.Count; i++)
        {
            FriendData fd = new FriendData(msg.sc_friend_list[i]);
            fd.isNear = false;
            tempFriends.Add(fd);
            pids.Add(fd.Id);
            if (fd.IsGay) gayList.Add(fd.Id);
        }

        // Type 1 lists also rebuild the follow cache from everything gathered so far, copied so
        // later pages do not change it in place.
        if (msg.friend_type == 1)
            follows = new List<FriendData>(tempFriends);

        if (FriendView.Instance.isOpened) FriendView.Instance.OnGetFriendList(tempFriends);

        // Paging: with a page size of 15 and a total of 20, page 0 sets startIndex to 15 and more
        // remain. A page at index 15 holding 5 entries sets startIndex to 20, and 5 < 15 sets
        // hasAll.
        startIndex = msg.index + msg.num;
        if (msg.num < pageNum || startIndex >= msg.sc_total) hasAll = true;

        PersonCenterModule.Instance.ReqVIPNameByPids(pids,false);
        //请求好友头像
        AssetManager.Instance.LoadHeadUrl(pids, (heads) =>
        {
            if (FriendView.Instance.isOpened)
                FriendView.Instance.UpdateHead(heads);
        });
    }

    public void UpdateNearList(PlayerGetNearbyListMsg_1320 msg)
    {
        tempFriends = new List<FriendData>();
        List<ulong> pids = new List<ulong>();
        for (int i = 0; i < msg.sc_players.Count; i++)
        {
            FriendData fd = new FriendData(msg.sc_players[i]);
            fd.isNear = true;
            tempFriends.Add(fd);
            pids.Add(fd.Id);
        }

        if (FriendView.Instance.isOpened)
        {
            FriendView.Instance.OnGetFriendList(tempFriends);
        }

        //请求好友头像
        AssetManager.Instance.LoadHeadUrl(pids, (heads) =>
        {
            if (FriendView.Instance.isOpened)
                FriendView.Instance.UpdateHead(heads);
        });
    }

    public void Reset()
    {
        startIndex = 0;
        hasAll = false;
    }

    /// <summary>
    /// Tab 3 asks for nearby players and ignores paging. The other tabs send nothing once hasAll is
    /// set.
    /// </summary>
    public void SendUpdateList(byte tab)
    {
        if (tab == 3)
        {
            PersonCenterModule.Instance.GetNearInvitePlayer();
        }else{
            if (hasAll) return;
            // Tabs 0 and 2 ask for type 0 in one request of up to 9999 entries instead of paging.
            if (tab == 2 || tab == 0)
            {
                FriendControl.Instance.Send1614_FriendListByPage(0, 0, 9999);
            }
            else FriendControl.Instance.Send1614_FriendListByPage(tab, startIndex, pageNum);
        }
    }

    public bool IsFollowInCache(ulong pid)
    {
        return GetFriendByPid(pid) != null;
    }

    public void OpenFriendSearchView(FriendSearchType type = FriendSearchType.Friend)
    {
        curSearchOpenType = type;
        SearchFriendView.Instance.OpenView();
    }
    #region 同性恋
    /// <summary>
    /// 检查GAY的数量是否超限
    /// </summary>
    public bool CheckGayIsMax(ulong pid)
    {
        int maxCount = TGlobalParam.GetInt("sfriend_num");
        // The limit applies only to ids not already in the list, so ClickAddGay can always remove
        // an id.
        if (!gayList.Contains(pid))
        {
            return gayList.Count >= maxCount;
        }
        else return false;
    }

    public void SetGayList(ulong pid)
    {
        if (gayList.Contains(pid))gayList.Remove(pid); else gayList.Add(pid);
        FriendView.Instance.UpdateGaySaveNum();
    }

    /// <summary>
    /// Keeps the passed list itself and updates the IsGay flag on each shown friend to match it.
    /// </summary>
    public void UpdateGayList(List<ulong> pids)
    {
        gayList = pids;
        for(int i=0;i<tempFriends.Count;i++)
        {
            tempFriends[i].IsGay = gayList.Contains(tempFriends[i].Id);
        }

        if (FriendView.Instance.isOpened) FriendView.Instance.UpdateFriendData();
    }

    public void UpdateGayOnline(string name)
    {
        // Names queue up while a tip is showing; the tip view takes them in order and closes
        // itself when the queue is empty.
        gayOnline.Enqueue(name);
        if (!FriendOnlineTipView.Instance.isOpened)
            FriendOnlineTipView.Instance.OpenView();
    }
    #endregion
}
