/*
 * Decodes message 1422: an unsigned 32-bit sc_time followed by a list of PSnakeGroupRank entries
 * from PSnakeGroupRank.ReadLoop. The time comes first in the stream, and ToString reports only the
 * list's count.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class SnakeGroupRankMsg_1422 {
    public uint sc_time = 0;
    public List<PSnakeGroupRank> sc_rank;

    
    public SnakeGroupRankMsg_1422() {}
    public SnakeGroupRankMsg_1422(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1422;
    }
    public void Read(MemoryStream msdata) {
        sc_time = NetUtils.ReadUInt(msdata);
        sc_rank = PSnakeGroupRank.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1422 :  sc_time = " + sc_time + " sc_rank.Count = " + sc_rank.Count;
    }
}
}
