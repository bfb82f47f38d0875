/*
 * Holds one family notice. SetData builds it from an event record plus a type, a unique id and a
 * response flag that the caller passes separately.
 */
using Com.Net;
using System.Collections.Generic;
public class FamilyNoticeData
{
    public uint noticeId
    {
        get; set;
    }
    public int type
    {
        get; set;
    }
    public ulong uniqueId
    {
        get; set;
    }
    public int needResponse
    {
        get; set;
    }
    public int chineseId
    {
        get; set;
    }
    public List<string> args = new List<string>();
    public ulong time
    {
        get; set;
    }
    public int isNew
    {
        get; set;
    }

    public void SetData(int type, ulong id, int needRes, PEventInfo data)
    {
        noticeId = data.event_id;
        this.type = type;
        uniqueId = id;
        needResponse = needRes;
        chineseId = (int)data.chinese_id;
        time = data.timestamp;
        isNew = data.is_new;
        // The event's args list replaces the empty list created with the object.
        args = data.args;
    }
}
