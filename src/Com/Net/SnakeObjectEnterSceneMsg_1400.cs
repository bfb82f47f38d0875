/*
 * Decodes message 1400: three lists read in fixed order, PSnake entries, then PLittleLight
 * entries, then PBigLight entries, each parsed by its own type's ReadLoop. Every list stays null
 * until Read runs, and ToString reports only their counts.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class SnakeObjectEnterSceneMsg_1400 {
    public List<PSnake> sc_snakes;
    public List<PLittleLight> sc_littles;
    public List<PBigLight> sc_bigs;

    
    public SnakeObjectEnterSceneMsg_1400() {}
    public SnakeObjectEnterSceneMsg_1400(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1400;
    }
    public void Read(MemoryStream msdata) {
        sc_snakes = PSnake.ReadLoop(msdata);
        sc_littles = PLittleLight.ReadLoop(msdata);
        sc_bigs = PBigLight.ReadLoop(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1400 :  sc_snakes.Count = " + sc_snakes.Count + " sc_littles.Count = " + sc_littles.Count + " sc_bigs.Count = " + sc_bigs.Count;
    }
}
}
