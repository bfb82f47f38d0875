using System.IO;
namespace Com.Net {
/// <summary>
/// Server packet 1451: two signed short coordinates then a uint id.
/// </summary>
public class NoticeBigLightBornMsg_1451 {
    public short sc_x = 0;
    public short sc_y = 0;
    public uint sc_chinese_id = 0;

    
    public NoticeBigLightBornMsg_1451() {}
    public NoticeBigLightBornMsg_1451(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1451;
    }
    /// <summary>
    /// Consumes exactly eight bytes: 2 + 2 + 4.
    /// </summary>
    public void Read(MemoryStream msdata) {
        sc_x = NetUtils.ReadShort(msdata);
        sc_y = NetUtils.ReadShort(msdata);
        sc_chinese_id = NetUtils.ReadUInt(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1451 :  sc_x = " + sc_x + " sc_y = " + sc_y + " sc_chinese_id = " + sc_chinese_id;
    }
}
}
