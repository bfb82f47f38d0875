/*
 * Decodes message 1427: a result byte, then two PGuildWarOverGuild records read back to back into
 * sc_mine and then sc_enemy. Both records are created with the message and filled in place by
 * their own Read, and ToString prints only sc_result.
 */
using System.IO;
namespace Com.Net {
public class GuildWarResultBoardMsg_1427 {
    public byte sc_result = 0;
    public PGuildWarOverGuild sc_mine = new PGuildWarOverGuild();
    public PGuildWarOverGuild sc_enemy = new PGuildWarOverGuild();

    
    public GuildWarResultBoardMsg_1427() {}
    public GuildWarResultBoardMsg_1427(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1427;
    }
    public void Read(MemoryStream msdata) {
        sc_result = NetUtils.ReadUByte(msdata);
        sc_mine.Read(msdata);
        sc_enemy.Read(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1427 :  sc_result = " + sc_result;
    }
}
}
