/*
 * Decodes message 1421, whose whole payload is one unsigned 32-bit value, sc_time. Read takes it
 * from the stream, and ToString prints it.
 */
using System.IO;
namespace Com.Net {
public class RoomTimeRemainMsg_1421 {
    public uint sc_time = 0;

    
    public RoomTimeRemainMsg_1421() {}
    public RoomTimeRemainMsg_1421(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1421;
    }
    public void Read(MemoryStream msdata) {
        sc_time = NetUtils.ReadUInt(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1421 :  sc_time = " + sc_time;
    }
}
}
