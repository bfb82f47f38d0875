/*
 * Decodes message 1436: a winning team id byte, then two PEloOverInfo records read one after the
 * other into sc_mine and sc_enemy. Both nested objects already exist, so Read fills them through
 * their own Read calls, and ToString shows only the team id.
 */
using System.IO;
namespace Com.Net {
public class EloFightOverInfoMsg_1436 {
    public byte sc_win_team_id = 0;
    public PEloOverInfo sc_mine = new PEloOverInfo();
    public PEloOverInfo sc_enemy = new PEloOverInfo();

    
    public EloFightOverInfoMsg_1436() {}
    public EloFightOverInfoMsg_1436(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1436;
    }
    public void Read(MemoryStream msdata) {
        sc_win_team_id = NetUtils.ReadUByte(msdata);
        sc_mine.Read(msdata);
        sc_enemy.Read(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1436 :  sc_win_team_id = " + sc_win_team_id;
    }
}
}
