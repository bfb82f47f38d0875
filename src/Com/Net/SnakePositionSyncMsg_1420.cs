/*
 * Decodes message 1420: two PSnakeNode lists, sc_top and then sc_killer, both parsed by
 * PSnakeNode.ReadLoop. Their format is identical, so only the order of the reads tells them apart.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class SnakePositionSyncMsg_1420 {
    public List<PSnakeNode> sc_top;
    public List<PSnakeNode> sc_killer;

    
    public SnakePositionSyncMsg_1420() {}
    public SnakePositionSyncMsg_1420(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1420;
    }
    public void Read(MemoryStream msdata) {
        sc_top = PSnakeNode.ReadLoop(msdata);
        sc_killer = PSnakeNode.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1420 :  sc_top.Count = " + sc_top.Count + " sc_killer.Count = " + sc_killer.Count;
    }
}
}
