/*
 * Holds treasure-slot data and the shared treasure state the views read. TreasureData is one slot,
 * built from a server message or a config entry, and TreasureInfoData describes a newly added
 * picture. TreasureModel keeps the lists, counters and flags and sends requests through
 * TreasureControl. OpenChest picks the request from the slot index and state, and two formatters
 * turn seconds into display text.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class TreasureData
{
    private byte _id;
    private byte _index;
    private byte _level;
    private byte _type;
    private byte _state;
    private uint _remainSec;
    private int _fxId;

    public byte id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
    public byte index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
        }
    }
    public byte level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }
    public byte type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }
    public byte state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
        }
    }
    public uint remainSec
    {
        get
        {
            return _remainSec;
        }
        set
        {
            _remainSec = value;
        }
    }
    public int fxId
    {
        get
        {
            return _fxId;
        }
        set
        {
            _fxId = value;
        }
    }

    public TreasureData(Com.Net.TreasurePicInfo info)
    {
        id = info.pic_id;
        // Server indexes start at 1 and local ones at 0, so pic_index 1 becomes index 0.
        index = (byte)(info.pic_index - 1);
        level = info.level;
        type = info.type;
        state = info.state;
        remainSec = info.remain_sec;
        // The effect id is not in the message; it is read from the TTreasure config entry for the
        // same picture id.
        fxId = Com.Data.TData<Com.Data.TTreasure>.GetData(info.pic_id).fx_id;
    }

    /// <summary>
    /// Builds a not-yet-started slot from config alone: index 0, state 0, and the full total_time
    /// as seconds left.
    /// </summary>
    public TreasureData(Com.Data.TTreasure info)
    {
        id = (byte)info.id;
        index = 0;
        level = (byte)info.map_level;
        type = (byte)info.map_type;
        state = 0;
        remainSec = (uint)info.total_time;
        fxId = info.fx_id;
    }
}

public class TreasureInfoData
{
    private byte _id;
    private byte _type;
    private byte _level;
    public byte id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
    public byte type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }
    public byte level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }

    public TreasureInfoData()
    {
        id = 0;
        type = 0;
        level = 0;
    }

    public TreasureInfoData(Com.Net.AddPicMsg_3202 data)
    {
        id = data.sc_pic_id;
        type = data.sc_type;
        level = data.sc_level;
    }
}

public class TreasureModel : BaseModel<TreasureModel>
{
    /// <summary>
    /// The number of regular slots. TreasureItem and OpenChest treat any zero-based index at or
    /// above this as the extra slot.
    /// </summary>
    public int TreasureCount = 3;

    public int TreasureAddExp = 0;
    /// <summary>
    /// Each TreasureItem reads this as its starting timer id when it is created.
    /// </summary>
    public uint TreasureTimerID = 0;
    public bool TreasureLevelUp = false;
    public uint TreasureExp = 0;
    public byte TreasureLevel = 0;
    /// <summary>
    /// Cleared when a card's countdown finishes; while it is set, a state-0 card shows no status
    /// text.
    /// </summary>
    public bool isOpening = false;

    public TreasureInfoData TreasureInfo = new TreasureInfoData();
    public List<Com.Net.TreasurePicItem> TreasureRewardList = new List<Com.Net.TreasurePicItem>();
    public List<TreasureData> TreasureList = new List<TreasureData>();
    public int TotalTreasureCount = 4;

    public void GetTreasureInfo()
    {
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<TreasureControl>.Instance.Send_ShowExplorePicInfoMsg();
    }

    public void GetTreasureState()
    {
        Singleton<TreasureControl>.Instance.Send_ClickPicStateMsg();
    }

    public void OpenChest(TreasureData data, bool isUseGoldLeaf = false)
    {
        var index = (byte)(data.index + 1);//前端从0开始，服务器是从1开始
        // With TreasureCount 3, data.index 3 gives index 4 and takes this branch. State 2 claims
        // the slot's reward, state 0 asks for confirmation before opening, and other states send
        // nothing.
        if (index > TreasureCount)
        {
            if (data.state == 2)
            {
                Singleton<TreasureControl>.Instance.Send_GetSPPicRewardMsg(data.id);
            }
            else if (data.state == 0)
            {
                // The picture effect is switched on for the prompt and off again by either button;
                // the prompt shows the minutes left, rounded up.
                Singleton<TreasurePicView>.Instance.SetPicFx(true);
                Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240895, Mathf.Ceil(data.remainSec / 60f).ToString()),
                    ConfirmBtnType.LeftMoney, () => {
                        Singleton<TreasureControl>.Instance.Send_OpenSpecialPicMsg(data.id);
                        Singleton<TreasurePicView>.Instance.SetPicFx(false);
                    }, ConfirmBtnType.Cancel, () => {
                        Singleton<TreasurePicView>.Instance.SetPicFx(false);
                    }, true, "");
            }
        }
        else if (isUseGoldLeaf)
        {
            // With isUseGoldLeaf set, state 1 also toggles the picture effect around the prompt,
            // and other states show only the prompt. Both paths send 1 as the second argument.
            if (data.state == 1)
            {
                Singleton<TreasurePicView>.Instance.SetPicFx(true);
                Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240895, Mathf.Ceil(data.remainSec / 60f).ToString()),
                    ConfirmBtnType.LeftMoney,
                    () =>
                    {
                        Singleton<TreasureControl>.Instance.Send_OpenPicMsg(index, 1);
                        Singleton<TreasurePicView>.Instance.SetPicFx(false);
                    }, ConfirmBtnType.Cancel, () => {
                        Singleton<TreasurePicView>.Instance.SetPicFx(false);
                    }, true, "");
            }
            else
            {
                Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240895, Mathf.Ceil(data.remainSec / 60f).ToString()),
                    ConfirmBtnType.LeftMoney, () => {
                        Singleton<TreasureControl>.Instance.Send_OpenPicMsg(index, 1);
                    }, ConfirmBtnType.Cancel, null, true, "");
            }
        }
        else
        {
            // Otherwise the slot's own state is sent with its one-based index.
            Singleton<TreasureControl>.Instance.Send_OpenPicMsg(index, data.state);
        }
    }

    /// <summary>
    /// Splits the seconds into days, hours, minutes and seconds and appends each non-zero part with
    /// its suffix. Short form drops the seconds unless day and hour are both zero. For example,
    /// 90061 gives 1 day, 1 hour and 1 minute, plus 1 second in long form only, while 45 gives 45
    /// seconds in both forms. Zero or a negative value returns an empty string.
    /// </summary>
    public string GetRemainSec(int secs, bool isShortType = false)
    {
        if (secs <= 0)
            return "";

        string str = "";
        
        int day = secs / 60 / 60 / 24;
        int hour = (secs - day * 86400) / 60 / 60;
        int minute = (secs - day * 86400 - hour * 3600) / 60;
        int second = secs - day * 86400 - hour * 3600 - minute * 60;
        if (day > 0)
            str += day + "天";
        if (hour > 0)
            str += hour + "小时";
        if (minute > 0)
            str += minute + "分";
        if ((second > 0 && !isShortType) || (second > 0 && day == 0 && hour == 0))
            str += second + "秒";
        return str;
    }

    /// <summary>
    /// Folds days into the hour count: hour + (day * 24) is summed before the text is joined, so
    /// 90061 seconds give 25 hours and 1 minute. A zero minute part shows as 1 minute, so 30
    /// seconds give 1 minute, and seconds never show.
    /// </summary>
    public string GetRemainSecWithoutDays(int secs)
    {
        if (secs <= 0)
            return "";

        string str = "";

        int day = secs / 60 / 60 / 24;
        int hour = (secs - day * 86400) / 60 / 60;
        int minute = (secs - day * 86400 - hour * 3600) / 60;
        int second = secs - day * 86400 - hour * 3600 - minute * 60;
        if (hour > 0 || day > 0)
            str += hour + (day * 24) + "小时";
        if (minute > 0)
            str += minute + "分";
        else if(minute == 0)
            str += 1 + "分";
        return str;
    }
}
