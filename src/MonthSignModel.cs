/*
 * Holds the client-side state for monthly sign-in, the seven-day login and the come-back and
 * recall rewards, and turns server replies passed in by MonthSignControl into that state. The
 * views read the public fields and status methods after each update. The monthly date, signed days
 * and claimed boxes decide which days can be signed and which boxes can be claimed. Those results,
 * together with the two come-back flags, decide whether the entry mark on the LoginView is shown.
 */
using UnityEngine;
using Com.Data;
using Com.Net;
using System;
using System.Collections.Generic;
using DORVOZA.Common;

/// <summary>
/// One row of a come-back or recall reward list: id is the 1-based position in the server's state
/// list, type is 1 for come-back and 2 for recall, and status is the server's state value.
/// </summary>
public class ComeBackData
{
    public int id;
    public int type;
    public int status;
}


public class MonthSignModel : BaseModel<MonthSignModel>
{

    /// <summary>
    /// Used until the first sign-info reply; MonthSignInfo overwrites the date fields and
    /// daysCount.
    /// </summary>
    public int curYear = 2016;
    public int curMonth = 10;
    public int curDay = 25;
    public int daysCount = 30;
    public int continueSign = 0;
    /// <summary>
    /// alreadySignList holds the signed days of the current month, and getBoxList holds the ids of
    /// boxes already claimed.
    /// </summary>
    public List<int> alreadySignList;
    public List<int> getBoxList;
    public bool isShowBackView = false;
    public bool isShowWakeupView = false;
    public bool isShowBackMark = false;
    public bool isShowWakeupMark = false;
    /// <summary>
    /// Both lists are cleared and rebuilt on each matching reply, so callers should not keep
    /// references to their ComeBackData rows.
    /// </summary>
    public List<ComeBackData> backRewardList ;
    public List<ComeBackData> recallRewardList;
    public ulong recallPid = 0;
    public ulong curRecallNum = 0;

    public int curDayLoginNum = 0;
    public int curRealDay = 1;
    public DayLoginStatus curDayStatus = DayLoginStatus.CanSign;
    public DayLoginStatus curDayTimeStatus = DayLoginStatus.UnableSign;

	/// <summary>
	/// The lists start with days 1 through 21 marked signed and box 4 marked claimed, until
	/// MonthSignInfo replaces them with server data.
	/// </summary>
	public MonthSignModel () {
        alreadySignList = new List<int>();
        getBoxList = new List<int>();
        for (int i = 1; i < 22; i++)
        {
            alreadySignList.Add(i);
        }
        getBoxList.Add(4);
        backRewardList = new List<ComeBackData>();
        recallRewardList = new List<ComeBackData>();
	}

    public void OpenMonthSignView()
    {
        Singleton<MonthSignControl>.Instance.GetSignInfo();
    }

    public void MonthSignInfo(SignInfoMsg_2000 msg)
    {
        // sc_date must have at least three dot-separated integer fields in year, month, day order,
        // or the Split indexing or int.Parse throws.
        string date = msg.sc_date;
        List<string> dateList = new List<string>(date.Split('.'));
        curYear = int.Parse(dateList[0]);
        curMonth = int.Parse(dateList[1]);
        curDay = int.Parse(dateList[2]);
        continueSign = (int)msg.sc_continues_sign;
        // daysCount is derived from the parsed year and month, for example 30 for month 4.
        daysCount = DateTime.DaysInMonth(curYear, curMonth);

        alreadySignList.Clear();
        for (int i = 0; i < msg.sc_sign_dates.Count; i++)
        {
            alreadySignList.Add(msg.sc_sign_dates[i]);
        }

        getBoxList.Clear();
        for (int i = 0; i < msg.sc_sign_reward.Count; i++)
        {
            getBoxList.Add(msg.sc_sign_reward[i]);
        }


        // Refreshes the view if it is already open, or opens it otherwise.
        if (Singleton<MonthSignView>.Instance.isOpened)
            Singleton<MonthSignView>.Instance.UpdateView();
        else
            Singleton<MonthSignView>.Instance.OpenView();

        UpdateMonthSignEnterMark();
        Singleton<MonthSignView>.Instance.UpdateTabMark();
        // Closes the overlay opened by MonthSignControl.GetSignInfo, after the views have been
        // updated.
        Singleton<WaitingView>.Instance.CloseView(0);
    }

    /// <summary>
    /// Shows the mark if any one of three sources applies, checked in order: a claimable sign or
    /// box reward, the come-back mark, or the wake-up mark.
    /// </summary>
    public void UpdateMonthSignEnterMark()
    {
        if (IsHaveSignReward())
        {
            Singleton<LoginView>.Instance.UpdateMonthSignMark(true);
            return;
        }
        if (isShowBackMark)
        {
            Singleton<LoginView>.Instance.UpdateMonthSignMark(true);
            return;
        }
        if (isShowWakeupMark)
        {
            Singleton<LoginView>.Instance.UpdateMonthSignMark(true);
            return;
        }

        Singleton<LoginView>.Instance.UpdateMonthSignMark(false);
    }
    

    public bool IsHaveSignReward()
    {
        bool result = false;
        if (DaySignStatus.CanSign == GetDaySignStatus(curDay))
        {
            result = true;
            return result;
        }

        // Even months check boxes 4, 5 and 6, odd months check boxes 1, 2 and 3; for example,
        // month 10 starts at box 4.
        int boxId = 1;
        if (curMonth % 2 == 0)
            boxId = 4;

        for (int i = 0; i < 3; i++)
        {
            if (RewardTipType.BoxGet == GetBoxRewardStatus(boxId))
            {
                result = true;
                break;
            }
            boxId++;
        }

        return result;
    }

    /// <summary>
    /// A signed day is reported as Signed even if it is today; otherwise today is CanSign, earlier
    /// days are LostSign and later days are UnableSign.
    /// </summary>
    public DaySignStatus GetDaySignStatus(int day)
    {
        if (alreadySignList.Contains(day))
            return DaySignStatus.Signed;
        else if (day == curDay)
            return DaySignStatus.CanSign;
        else if (day < curDay)
            return DaySignStatus.LostSign;
        else
            return DaySignStatus.UnableSign;
    }

    public RewardTipType GetBoxRewardStatus(int box)
    {
        if (getBoxList.Contains(box))
            return RewardTipType.BoxGeted;
        
        TSignAccu tempData = TData<TSignAccu>.GetData(box);
        // The number of signed days is compared with the box's TSignAccu day threshold; for
        // example, 8 signed days against a threshold of 7 gives BoxGet.
        if (alreadySignList.Count >= tempData.day)
            return RewardTipType.BoxGet;
        else
            return RewardTipType.BoxShow;
    }

    /// <summary>
    /// Counts the past days of the month left unsigned; for example, with curDay 10 and 6 signed
    /// days, this gives 4 if today is signed and 3 if not.
    /// </summary>
    public int GetUnSignCount()
    {

        int count = 0;
        if (alreadySignList.Contains(curDay))
            count = curDay - alreadySignList.Count;
        else
            count = curDay - alreadySignList.Count - 1;
        // Clamps to 0 when the signed list holds more days than the arithmetic allows.
        return count < 0 ? 0 : count;        
    }

    public void UpdateDayLoginInfo(RequestSevenLoginMsg_2003 msg)
    {
        curDayLoginNum = msg.sc_signed_days;
        // A day of 0 from the server is stored as 1, so curRealDay is at least 1 when the server
        // sends 0.
        curRealDay = msg.sc_day == 0 ?1:msg.sc_day;
        curDayStatus = (DayLoginStatus)msg.sc_today;
        curDayTimeStatus = (DayLoginStatus)msg.sc_today_ext;

        if(Singleton<DayLoginView>.Instance.isOpened)
            Singleton<DayLoginView>.Instance.UpdateView();
        // The seven-day mark shows when today is NotSign or the time-based status is CanSign.
        Singleton<LoginView>.Instance.UpdateSevenDayMark(curDayStatus == DayLoginStatus.NotSign ||curDayTimeStatus == DayLoginStatus.CanSign);
    }

    public void GetComeBackInfoHandle(GetComeBackInfoMsg_3100 msg)
    {
        recallPid = msg.sc_recall_player_id;
        backRewardList.Clear();
        for (int i = 0; i < msg.sc_reward_state_list.Count; i++)
        {
            ComeBackData tempData = new ComeBackData();
            // Ids are assigned by list position starting at 1, so the server's state list order
            // defines the reward ids.
            tempData.id = i + 1;
            tempData.type = 1;
            tempData.status = msg.sc_reward_state_list[i];
            backRewardList.Add(tempData);
        }

        Singleton<MonthSignView>.Instance.UpdateComeBackReward();
        Singleton<MonthSignView>.Instance.UpdateSubmitStatus();

    }

    /// <summary>
    /// Rows with status 1 are moved to the end of the list while the other rows keep their order;
    /// for example, states [1,0,2] give ids 2, 3, 1.
    /// </summary>
    public void GetWakeUpInfoHandle(GetRecallInfoMsg_3103 msg)
    {
        recallRewardList.Clear();
        List<ComeBackData> finishList = new List<ComeBackData>();
        curRecallNum = msg.sc_come_back_num;
        for (int i = 0; i < msg.sc_reward_state_list.Count; i++)
        {
            ComeBackData tempData = new ComeBackData();
            tempData.id = i + 1;
            tempData.type = 2;
            tempData.status = msg.sc_reward_state_list[i];
            if(tempData.status == 1)
                finishList.Add(tempData);
            else
                recallRewardList.Add(tempData);
        }

        recallRewardList.AddRange(finishList);

        Singleton<MonthSignView>.Instance.UpdateWakeList();

    }

    /// <summary>
    /// Type 10 sets the wake-up mark and any other type sets the come-back mark, then the entry
    /// mark and the tab marks are recomputed.
    /// </summary>
    public void SetComeBackMark(int type,bool isShow)
    {
        if (type == 10)
            isShowWakeupMark = isShow;
        else
            isShowBackMark = isShow;

        UpdateMonthSignEnterMark();
        Singleton<MonthSignView>.Instance.UpdateTabMark();
    }

}
