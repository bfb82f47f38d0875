/*
 * Decodes message 1402: a snake id, an unsigned 32-bit client_delay, the current and target facing
 * as unsigned 16-bit values, and a signed 16-bit target position. Only the coordinates can be
 * negative. Adjacent fields of one type, the two facings or the two coordinates, would still parse
 * if swapped, only into the wrong field.
 */
using System.IO;
namespace Com.Net {
public class SnakeMoveMsg_1402 {
    public ushort snake_id = 0;
    public uint client_delay = 0;
    public ushort currect_face = 0;
    public ushort target_face = 0;
    public short target_x = 0;
    public short target_y = 0;

    
    public SnakeMoveMsg_1402() {}
    public SnakeMoveMsg_1402(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1402;
    }
    public void Read(MemoryStream msdata) {
        snake_id = NetUtils.ReadUShort(msdata);
        client_delay = NetUtils.ReadUInt(msdata);
        currect_face = NetUtils.ReadUShort(msdata);
        target_face = NetUtils.ReadUShort(msdata);
        target_x = NetUtils.ReadShort(msdata);
        target_y = NetUtils.ReadShort(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1402 :  snake_id = " + snake_id + " client_delay = " + client_delay + " currect_face = " + currect_face + " target_face = " + target_face + " target_x = " + target_x + " target_y = " + target_y;
    }
}
}
