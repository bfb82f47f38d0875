/*
 * Decodes message 1418 into a list of PSnakeNode entries parsed by PSnakeNode.ReadLoop. sc_bodys
 * is null until Read runs, so ToString needs Read first.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class SnakeDeadBroadcastMsg_1418 {
    public List<PSnakeNode> sc_bodys;

    
    public SnakeDeadBroadcastMsg_1418() {}
    public SnakeDeadBroadcastMsg_1418(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1418;
    }
    public void Read(MemoryStream msdata) {
        sc_bodys = PSnakeNode.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1418 :  sc_bodys.Count = " + sc_bodys.Count;
    }
}
}
