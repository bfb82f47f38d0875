/*
 * Decodes message 1413 into a list of unsigned 64-bit values read by NetUtils.ReadLoopULong. The
 * INetData constructor decodes at once from the data's stream, while the parameterless one leaves
 * sc_rotobs null until Read runs.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class AddRobotMsg_1413 {
    public List<ulong> sc_rotobs;

    
    public AddRobotMsg_1413() {}
    public AddRobotMsg_1413(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1413;
    }
    public void Read(MemoryStream msdata) {
        sc_rotobs = NetUtils.ReadLoopULong(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1413 :  sc_rotobs.Count = " + sc_rotobs.Count;
    }
}
}
