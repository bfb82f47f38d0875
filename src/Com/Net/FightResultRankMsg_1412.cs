/*
 * Decodes message 1412 into a list of PSnakeOverRank entries, and PSnakeOverRank.ReadLoop parses
 * each element. sc_ranks stays null until Read runs, and ToString reads its Count.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class FightResultRankMsg_1412 {
    public List<PSnakeOverRank> sc_ranks;

    
    public FightResultRankMsg_1412() {}
    public FightResultRankMsg_1412(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1412;
    }
    public void Read(MemoryStream msdata) {
        sc_ranks = PSnakeOverRank.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1412 :  sc_ranks.Count = " + sc_ranks.Count;
    }
}
}
