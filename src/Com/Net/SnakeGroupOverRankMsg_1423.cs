/*
 * Decodes message 1423 into a list of PSnakeGroupOverRank entries, parsed one by one by
 * PSnakeGroupOverRank.ReadLoop. The list is null until Read runs, and ToString reads its Count.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class SnakeGroupOverRankMsg_1423 {
    public List<PSnakeGroupOverRank> sc_rank;

    
    public SnakeGroupOverRankMsg_1423() {}
    public SnakeGroupOverRankMsg_1423(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1423;
    }
    public void Read(MemoryStream msdata) {
        sc_rank = PSnakeGroupOverRank.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1423 :  sc_rank.Count = " + sc_rank.Count;
    }
}
}
