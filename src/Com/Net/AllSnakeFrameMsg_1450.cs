/*
 * Decodes message 1450 into a list of PSnakeFrame entries, and PSnakeFrame.ReadLoop parses each
 * element. ToString needs Read to have run first, because sc_snakes is null until then and
 * ToString reads its Count.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class AllSnakeFrameMsg_1450 {
    public List<PSnakeFrame> sc_snakes;

    
    public AllSnakeFrameMsg_1450() {}
    public AllSnakeFrameMsg_1450(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1450;
    }
    public void Read(MemoryStream msdata) {
        sc_snakes = PSnakeFrame.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1450 :  sc_snakes.Count = " + sc_snakes.Count;
    }
}
}
