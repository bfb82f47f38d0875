/*
 * Decodes message 1432: a winning team id byte, then two PPointOverInfo records read into sc_mine
 * and then sc_enemy. Those records are created with the message and filled in place, and ToString
 * shows only the winner id.
 */
using System.IO;
namespace Com.Net {
public class PointFightOverInfoMsg_1432 {
    public byte sc_win_team_id = 0;
    public PPointOverInfo sc_mine = new PPointOverInfo();
    public PPointOverInfo sc_enemy = new PPointOverInfo();

    
    public PointFightOverInfoMsg_1432() {}
    public PointFightOverInfoMsg_1432(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1432;
    }
    public void Read(MemoryStream msdata) {
        sc_win_team_id = NetUtils.ReadUByte(msdata);
        sc_mine.Read(msdata);
        sc_enemy.Read(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1432 :  sc_win_team_id = " + sc_win_team_id;
    }
}
}
