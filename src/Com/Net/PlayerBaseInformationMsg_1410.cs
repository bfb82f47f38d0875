/*
 * Decodes message 1410, the largest record here. It holds a 64-bit pid, a 16-bit id, a name, five
 * unsigned 32-bit ids, three single-byte values, a location string, several 16-bit and 32-bit
 * movement and length values, a position, two flags, and finally a list of PSnakeNode entries.
 * Read consumes each field in declaration order, so its sequence of calls is the message layout,
 * and the node list is read last after every fixed field.
 */
using System.IO;
using System.Collections.Generic;
namespace Com.Net {
public class PlayerBaseInformationMsg_1410 {
    public ulong sc_pid = 0;
    public ushort sc_id = 0;
    public string sc_name = "";
    public uint sc_res_id = 0;
    public uint sc_tire_id = 0;
    public uint sc_speed_id = 0;
    public uint sc_wing = 0;
    public uint sc_achieve_id = 0;
    public byte sc_achieve_lvl = 0;
    public byte sc_team_id = 0;
    public byte sc_leader_flag = 0;
    public string sc_location = "";
    public uint sc_protect_sec = 0;
    public ushort sc_face = 0;
    public ushort sc_speed = 0;
    /// <summary>
    /// Three lengths are carried: sc_real_len and sc_curr_len as unsigned 16-bit values and sc_len
    /// as an unsigned 32-bit value. Each is read on its own, and none is derived from the others
    /// here.
    /// </summary>
    public ushort sc_real_len = 0;
    public ushort sc_curr_len = 0;
    public uint sc_len = 0;
    public short sc_x = 0;
    public short sc_y = 0;
    public byte sc_flag = 0;
    public byte sc_speed_flag = 0;
    /// <summary>
    /// Stays null until Read runs, and ToString reads its Count, so printing a fresh instance needs
    /// Read first.
    /// </summary>
    public List<PSnakeNode> sc_nodes;

    
    public PlayerBaseInformationMsg_1410() {}
    public PlayerBaseInformationMsg_1410(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1410;
    }
    /// <summary>
    /// Two strings sit inside this record, sc_name and sc_location. Every read after each of them
    /// depends on the stream being positioned just past that string, so inserting or removing any
    /// read shifts all later fields.
    /// </summary>
    public void Read(MemoryStream msdata) {
        sc_pid = NetUtils.ReadULong(msdata);
        sc_id = NetUtils.ReadUShort(msdata);
        sc_name = NetUtils.ReadString(msdata);
        sc_res_id = NetUtils.ReadUInt(msdata);
        sc_tire_id = NetUtils.ReadUInt(msdata);
        sc_speed_id = NetUtils.ReadUInt(msdata);
        sc_wing = NetUtils.ReadUInt(msdata);
        sc_achieve_id = NetUtils.ReadUInt(msdata);
        sc_achieve_lvl = NetUtils.ReadUByte(msdata);
        sc_team_id = NetUtils.ReadUByte(msdata);
        sc_leader_flag = NetUtils.ReadUByte(msdata);
        sc_location = NetUtils.ReadString(msdata);
        sc_protect_sec = NetUtils.ReadUInt(msdata);
        sc_face = NetUtils.ReadUShort(msdata);
        sc_speed = NetUtils.ReadUShort(msdata);
        sc_real_len = NetUtils.ReadUShort(msdata);
        sc_curr_len = NetUtils.ReadUShort(msdata);
        sc_len = NetUtils.ReadUInt(msdata);
        sc_x = NetUtils.ReadShort(msdata);
        sc_y = NetUtils.ReadShort(msdata);
        sc_flag = NetUtils.ReadUByte(msdata);
        sc_speed_flag = NetUtils.ReadUByte(msdata);
        sc_nodes = PSnakeNode.ReadLoop(msdata);
    }
    public override string ToString() {
        // Prints every scalar field but only the number of nodes, not the nodes themselves.
        return "Cmd.C_1410 :  sc_pid = " + sc_pid + " sc_id = " + sc_id + " sc_name = " + sc_name + " sc_res_id = " + sc_res_id + " sc_tire_id = " + sc_tire_id + " sc_speed_id = " + sc_speed_id + " sc_wing = " + sc_wing + " sc_achieve_id = " + sc_achieve_id + " sc_achieve_lvl = " + sc_achieve_lvl + " sc_team_id = " + sc_team_id + " sc_leader_flag = " + sc_leader_flag + " sc_location = " + sc_location + " sc_protect_sec = " + sc_protect_sec + " sc_face = " + sc_face + " sc_speed = " + sc_speed + " sc_real_len = " + sc_real_len + " sc_curr_len = " + sc_curr_len + " sc_len = " + sc_len + " sc_x = " + sc_x + " sc_y = " + sc_y + " sc_flag = " + sc_flag + " sc_speed_flag = " + sc_speed_flag + " sc_nodes.Count = " + sc_nodes.Count;
    }
}
}
