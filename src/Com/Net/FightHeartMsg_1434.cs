/*
 * Represents message 1434, an empty message. Read takes no bytes, and ToString prints only the
 * code label.
 */
using System.IO;
namespace Com.Net {
public class FightHeartMsg_1434 {

    
    public FightHeartMsg_1434() {}
    public FightHeartMsg_1434(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1434;
    }
    public void Read(MemoryStream msdata) {
    }
    public override string ToString() {
        return "Cmd.C_1434 : ";
    }
}
}
