/*
 * Decodes message 1414, a flat record of eleven fields: a snake id, a signed 16-bit position, an
 * unsigned 64-bit killer value, a name string, an unsigned 32-bit length and five single-byte
 * counters. Read takes the fields from the stream in declaration order, so the order of its calls
 * is the message layout.
 */
using System.IO;
namespace Com.Net {
public class AlterDeadMsg_1414 {
    /// <summary>
    /// Every field starts at zero or empty, so an instance built without data prints through
    /// ToString before Read has run.
    /// </summary>
    public ushort sc_snake = 0;
    public short sc_x = 0;
    public short sc_y = 0;
    public ulong sc_killer = 0;
    public string sc_name = "";
    public uint sc_len = 0;
    public byte sc_robot = 0;
    public byte sc_candy = 0;
    public byte sc_killnum = 0;
    public byte sc_relive_sec = 0;
    public byte sc_flowernum = 0;

    
    public AlterDeadMsg_1414() {}
    public AlterDeadMsg_1414(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1414;
    }
    /// <summary>
    /// Each call moves the stream past its field, so moving a read of a different type shifts every
    /// later value. Swapping the two shorts sc_x and sc_y would still parse but would exchange the
    /// coordinates.
    /// </summary>
    public void Read(MemoryStream msdata) {
        sc_snake = NetUtils.ReadUShort(msdata);
        sc_x = NetUtils.ReadShort(msdata);
        sc_y = NetUtils.ReadShort(msdata);
        sc_killer = NetUtils.ReadULong(msdata);
        sc_name = NetUtils.ReadString(msdata);
        sc_len = NetUtils.ReadUInt(msdata);
        sc_robot = NetUtils.ReadUByte(msdata);
        sc_candy = NetUtils.ReadUByte(msdata);
        sc_killnum = NetUtils.ReadUByte(msdata);
        sc_relive_sec = NetUtils.ReadUByte(msdata);
        sc_flowernum = NetUtils.ReadUByte(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1414 :  sc_snake = " + sc_snake + " sc_x = " + sc_x + " sc_y = " + sc_y + " sc_killer = " + sc_killer + " sc_name = " + sc_name + " sc_len = " + sc_len + " sc_robot = " + sc_robot + " sc_candy = " + sc_candy + " sc_killnum = " + sc_killnum + " sc_relive_sec = " + sc_relive_sec + " sc_flowernum = " + sc_flowernum;
    }
}
}
