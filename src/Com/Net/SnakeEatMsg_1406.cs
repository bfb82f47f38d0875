/*
 * Decodes message 1406 into a list of unsigned 16-bit values read by NetUtils.ReadLoopUShort.
 * eat_points stays null until Read runs, so ToString needs Read first.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class SnakeEatMsg_1406 {
    public List<ushort> eat_points;

    
    public SnakeEatMsg_1406() {}
    public SnakeEatMsg_1406(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1406;
    }
    public void Read(MemoryStream msdata) {
        eat_points = NetUtils.ReadLoopUShort(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1406 :  eat_points.Count = " + eat_points.Count;
    }
}
}
