/*
 * Decodes message 1411: a one-byte sc_rank, an unsigned 32-bit sc_lenght, and then a list of
 * PSnakeRank entries parsed by PSnakeRank.ReadLoop. The list comes last in the stream, and
 * ToString reports only its count, so it needs Read to have run first.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class FightRankMsg_1411 {
    public byte sc_rank = 0;
    public uint sc_lenght = 0;
    public List<PSnakeRank> sc_top;

    
    public FightRankMsg_1411() {}
    public FightRankMsg_1411(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1411;
    }
    public void Read(MemoryStream msdata) {
        sc_rank = NetUtils.ReadUByte(msdata);
        sc_lenght = NetUtils.ReadUInt(msdata);
        sc_top = PSnakeRank.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1411 :  sc_rank = " + sc_rank + " sc_lenght = " + sc_lenght + " sc_top.Count = " + sc_top.Count;
    }
}
}
