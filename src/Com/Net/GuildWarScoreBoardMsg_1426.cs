/*
 * Decodes message 1426: an unsigned 32-bit sc_time, the self and other team names, and then the
 * self and other scores as signed 16-bit values, all read strictly in that order.
 */
using System.IO;
namespace Com.Net {
public class GuildWarScoreBoardMsg_1426 {
    public uint sc_time = 0;
    public string sc_self_team_name = "";
    public string sc_other_team_name = "";
    public short sc_self_score = 0;
    public short sc_other_score = 0;

    
    public GuildWarScoreBoardMsg_1426() {}
    public GuildWarScoreBoardMsg_1426(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1426;
    }
    /// <summary>
    /// The two names share a type, and so do the two scores. Swapping either pair of reads would
    /// still parse but would exchange self and other.
    /// </summary>
    public void Read(MemoryStream msdata) {
        sc_time = NetUtils.ReadUInt(msdata);
        sc_self_team_name = NetUtils.ReadString(msdata);
        sc_other_team_name = NetUtils.ReadString(msdata);
        sc_self_score = NetUtils.ReadShort(msdata);
        sc_other_score = NetUtils.ReadShort(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1426 :  sc_time = " + sc_time + " sc_self_team_name = " + sc_self_team_name + " sc_other_team_name = " + sc_other_team_name + " sc_self_score = " + sc_self_score + " sc_other_score = " + sc_other_score;
    }
}
}
