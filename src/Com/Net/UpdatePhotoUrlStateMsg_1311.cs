/*
 * Decodes message 1311: two single bytes, pos and then sc_result. Both have the same type, so
 * swapping the reads would still parse but would exchange the two values.
 */
using System.IO;
namespace Com.Net {
public class UpdatePhotoUrlStateMsg_1311 {
    public byte pos = 0;
    public byte sc_result = 0;

    
    public UpdatePhotoUrlStateMsg_1311() {}
    public UpdatePhotoUrlStateMsg_1311(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1311;
    }
    public void Read(MemoryStream msdata) {
        pos = NetUtils.ReadUByte(msdata);
        sc_result = NetUtils.ReadUByte(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1311 :  pos = " + pos + " sc_result = " + sc_result;
    }
}
}
