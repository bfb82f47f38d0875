/*
 * Decodes message 1429 into a list of POneSnakeUpdateInfo entries parsed by
 * POneSnakeUpdateInfo.ReadLoop. The INetData constructor runs Read at once, but a parameterless
 * instance keeps sc_snakes null until Read is called.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class AllSnakeUpdateMsg_1429 {
    public List<POneSnakeUpdateInfo> sc_snakes;

    
    public AllSnakeUpdateMsg_1429() {}
    public AllSnakeUpdateMsg_1429(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1429;
    }
    public void Read(MemoryStream msdata) {
        sc_snakes = POneSnakeUpdateInfo.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1429 :  sc_snakes.Count = " + sc_snakes.Count;
    }
}
}
