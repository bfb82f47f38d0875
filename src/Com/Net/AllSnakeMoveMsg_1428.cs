/*
 * Decodes message 1428 into a list of POneSnakeMoveInfo entries, and POneSnakeMoveInfo.ReadLoop
 * does the element parsing. sc_snakes stays null until Read runs, so ToString needs Read to have
 * run first.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class AllSnakeMoveMsg_1428 {
    public List<POneSnakeMoveInfo> sc_snakes;

    
    public AllSnakeMoveMsg_1428() {}
    public AllSnakeMoveMsg_1428(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1428;
    }
    public void Read(MemoryStream msdata) {
        sc_snakes = POneSnakeMoveInfo.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1428 :  sc_snakes.Count = " + sc_snakes.Count;
    }
}
}
