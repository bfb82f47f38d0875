/*
 * Represents message 1430, which has no payload. Read consumes nothing, so only the code from
 * GetCode identifies this message.
 */
using System.IO;
namespace Com.Net {
public class AlterSnakeDeadStateMsg_1430 {

    
    public AlterSnakeDeadStateMsg_1430() {}
    public AlterSnakeDeadStateMsg_1430(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1430;
    }
    public void Read(MemoryStream msdata) {
    }
    public override string ToString() {
        return "Cmd.C_1430 : ";
    }
}
}
