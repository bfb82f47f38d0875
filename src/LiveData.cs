/*
 * Holds a player's live streaming stats, copied field by field from a 1322 message by SetData.
 */
using Com.Net;

public class LiveData
{
    public System.UInt64 pid{ get; set; }
    public uint liveCount { get; set; }
    public uint watchCount { get; set; }
    public System.UInt64 getGift { get; set; }
    public uint rank { get; set; }

    public void SetData(LiveDataMsg_1322 msg)
    {
        pid = msg.pid;
        liveCount = msg.sc_live_count;
        watchCount = msg.sc_watch_count;
        getGift = msg.sc_recv_gift;
        rank = msg.sc_rank;
    }
}
