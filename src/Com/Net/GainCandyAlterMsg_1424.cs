/*
 * Decodes message 1424: a one-byte sc_type followed by a signed 32-bit sc_candy. The candy value's
 * type allows negatives, unlike the unsigned counters in the neighbouring messages.
 */
using System.IO;
namespace Com.Net {
public class GainCandyAlterMsg_1424 {
    public byte sc_type = 0;
    public int sc_candy = 0;

    
    public GainCandyAlterMsg_1424() {}
    public GainCandyAlterMsg_1424(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1424;
    }
    public void Read(MemoryStream msdata) {
        sc_type = NetUtils.ReadUByte(msdata);
        sc_candy = NetUtils.ReadInt(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1424 :  sc_type = " + sc_type + " sc_candy = " + sc_candy;
    }
}
}
