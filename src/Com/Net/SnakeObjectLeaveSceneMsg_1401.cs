/*
 * Decodes message 1401: two lists of unsigned 16-bit ids, sc_snakes and then sc_lights, both read
 * with NetUtils.ReadLoopUShort. The lists share one format, so reading them in the other order
 * would parse but would swap the two.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class SnakeObjectLeaveSceneMsg_1401 {
    public List<ushort> sc_snakes;
    public List<ushort> sc_lights;

    
    public SnakeObjectLeaveSceneMsg_1401() {}
    public SnakeObjectLeaveSceneMsg_1401(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1401;
    }
    public void Read(MemoryStream msdata) {
        sc_snakes = NetUtils.ReadLoopUShort(msdata);
        sc_lights = NetUtils.ReadLoopUShort(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1401 :  sc_snakes.Count = " + sc_snakes.Count + " sc_lights.Count = " + sc_lights.Count;
    }
}
}
