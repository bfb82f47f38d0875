/*
 * Decodes message 1327, whose only payload is one unsigned 32-bit sc_repute_score. The INetData
 * constructor reads it at once, and ToString prints it.
 */
using System.IO;
namespace Com.Net {
public class UpdateReputeScoreMsg_1327 {
    public uint sc_repute_score = 0;

    
    public UpdateReputeScoreMsg_1327() {}
    public UpdateReputeScoreMsg_1327(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1327;
    }
    public void Read(MemoryStream msdata) {
        sc_repute_score = NetUtils.ReadUInt(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1327 :  sc_repute_score = " + sc_repute_score;
    }
}
}
