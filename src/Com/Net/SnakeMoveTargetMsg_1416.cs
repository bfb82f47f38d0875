/*
 * Decodes message 1416: a snake id, a signed 16-bit target position, and then an unsigned 16-bit
 * target facing. Here the facing follows the position, the reverse of message 1402's layout, so
 * the two messages' reads cannot be interchanged.
 */
using System.IO;
namespace Com.Net {
public class SnakeMoveTargetMsg_1416 {
    public ushort snake_id = 0;
    public short tar_x = 0;
    public short tar_y = 0;
    public ushort tar_face = 0;

    
    public SnakeMoveTargetMsg_1416() {}
    public SnakeMoveTargetMsg_1416(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1416;
    }
    public void Read(MemoryStream msdata) {
        snake_id = NetUtils.ReadUShort(msdata);
        tar_x = NetUtils.ReadShort(msdata);
        tar_y = NetUtils.ReadShort(msdata);
        tar_face = NetUtils.ReadUShort(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1416 :  snake_id = " + snake_id + " tar_x = " + tar_x + " tar_y = " + tar_y + " tar_face = " + tar_face;
    }
}
}
