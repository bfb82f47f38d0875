/*
 * Decodes message 1433: a name string, then two signed 16-bit coordinates, read in that order. The
 * INetData constructor decodes immediately from the data's memory stream.
 */
using System.IO;
namespace Com.Net {
public class AlterTeamMsg_1433 {
    public string sc_name = "";
    public short sc_x = 0;
    public short sc_y = 0;

    
    public AlterTeamMsg_1433() {}
    public AlterTeamMsg_1433(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1433;
    }
    public void Read(MemoryStream msdata) {
        sc_name = NetUtils.ReadString(msdata);
        sc_x = NetUtils.ReadShort(msdata);
        sc_y = NetUtils.ReadShort(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1433 :  sc_name = " + sc_name + " sc_x = " + sc_x + " sc_y = " + sc_y;
    }
}
}
