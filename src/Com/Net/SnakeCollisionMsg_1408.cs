/*
 * Decodes message 1408: two unsigned 16-bit ids, snake_id and then killer_id. The two ids share a
 * type, so swapping the reads would still parse but would exchange the victim and the killer.
 */
using System.IO;
namespace Com.Net {
public class SnakeCollisionMsg_1408 {
    public ushort snake_id = 0;
    public ushort killer_id = 0;

    
    public SnakeCollisionMsg_1408() {}
    public SnakeCollisionMsg_1408(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1408;
    }
    public void Read(MemoryStream msdata) {
        snake_id = NetUtils.ReadUShort(msdata);
        killer_id = NetUtils.ReadUShort(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1408 :  snake_id = " + snake_id + " killer_id = " + killer_id;
    }
}
}
