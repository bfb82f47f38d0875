/*
 * Holds guess data shared by the guess views: odds in tenths, support and balloon counts, the
 * paged guess and record lists, and gift state.
 */
using Com.Data;
using Com.Net;
using System.Collections.Generic;

public class GuessModel : BaseModel<GuessModel>
{
    public uint Odds;
    public uint Support;
    public uint RemainBallon;
    public bool IsGuessValid;
    public List<PGuessPlayerInfo> GuessList;
    public uint GuessIndex;
    public bool HasGuessNext;
    public List<PGuessRecordInfo> RecordList;
    public uint RecordIndex;
    public uint RecordTotal;

    public int GiftNum;
    public bool HasGift;
    public int GuessTotal;
}
