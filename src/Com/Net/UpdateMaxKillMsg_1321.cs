/*
 * Decodes message 1321, whose only payload is one unsigned 32-bit value, sc_max_kill. Read takes
 * it from the stream, and ToString prints it.
 */
using System.IO;
namespace Com.Net {
public class UpdateMaxKillMsg_1321 {
    public uint sc_max_kill = 0;

    
    public UpdateMaxKillMsg_1321() {}
    public UpdateMaxKillMsg_1321(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1321;
    }
    public void Read(MemoryStream msdata) {
        sc_max_kill = NetUtils.ReadUInt(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1321 :  sc_max_kill = " + sc_max_kill;
    }
}
}
