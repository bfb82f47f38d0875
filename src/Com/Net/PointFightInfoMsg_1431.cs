/*
 * Decodes message 1431: an unsigned 32-bit sc_time and a one-byte team id, then two lists read
 * back to back, PPointInfo entries first and PPointKillInfo entries second. Because the lists are
 * adjacent, the second ReadLoop starts wherever the first one stops in the stream.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class PointFightInfoMsg_1431 {
    public uint sc_time = 0;
    public byte sc_my_team_id = 0;
    public List<PPointInfo> sc_point;
    public List<PPointKillInfo> sc_kills;

    
    public PointFightInfoMsg_1431() {}
    public PointFightInfoMsg_1431(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1431;
    }
    public void Read(MemoryStream msdata) {
        sc_time = NetUtils.ReadUInt(msdata);
        sc_my_team_id = NetUtils.ReadUByte(msdata);
        sc_point = PPointInfo.ReadLoop(msdata);
        sc_kills = PPointKillInfo.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1431 :  sc_time = " + sc_time + " sc_my_team_id = " + sc_my_team_id + " sc_point.Count = " + sc_point.Count + " sc_kills.Count = " + sc_kills.Count;
    }
}
}
