/*
 * Decodes message 1313: a one-byte sc_type followed by an unsigned 32-bit sc_longest, read in that
 * order. Read and ToString treat sc_type only as a number.
 */
using System.IO;
namespace Com.Net {
public class UpdateLongestMsg_1313 {
    public byte sc_type = 0;
    public uint sc_longest = 0;

    
    public UpdateLongestMsg_1313() {}
    public UpdateLongestMsg_1313(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1313;
    }
    public void Read(MemoryStream msdata) {
        sc_type = NetUtils.ReadUByte(msdata);
        sc_longest = NetUtils.ReadUInt(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1313 :  sc_type = " + sc_type + " sc_longest = " + sc_longest;
    }
}
}
