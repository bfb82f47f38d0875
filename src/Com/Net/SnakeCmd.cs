// ******此代码自动生成，请勿手动修改！******

using System.IO;
using System.Collections.Generic;

namespace Com.Net {
    /// <summary>
    /// Message 1407 holds an unsigned short snake id followed by an unsigned type byte. As with the
    /// other classes here, the INetData constructor decodes immediately.
    /// </summary>
    public class SnakeSpeedMsg_1407 {
        public ushort sc_snake_id=0;
        public byte type=0;
        public SnakeSpeedMsg_1407() {
        }
        public SnakeSpeedMsg_1407(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1407; }

        /// <summary>
        /// The id is read first, then the type; the stream is consumed in this order.
        /// </summary>
        public void Read(MemoryStream msdata) {
            sc_snake_id = NetUtils.ReadUShort(msdata);
            type = NetUtils.ReadUByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1407 :  sc_snake_id = " + sc_snake_id + " type = " + type; }
    }
    /// <summary>
    /// Message 1403 holds an id, a delay value, a target facing and a target position.
    /// </summary>
    public class SnakeStopMoveMsg_1403 {
        public ushort snake_id=0;
        public uint client_delay=0;
        public ushort target_face=0;
        /// <summary>
        /// The coordinates are signed shorts, so negative positions decode as negative instead of
        /// as large unsigned values.
        /// </summary>
        public short target_x=0;
        public short target_y=0;
        public SnakeStopMoveMsg_1403() {
        }
        public SnakeStopMoveMsg_1403(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1403; }

        /// <summary>
        /// Five reads: a ushort, a uint, a ushort, then the two signed shorts, with x before y.
        /// </summary>
        public void Read(MemoryStream msdata) {
            snake_id = NetUtils.ReadUShort(msdata);
            client_delay = NetUtils.ReadUInt(msdata);
            target_face = NetUtils.ReadUShort(msdata);
            target_x = NetUtils.ReadShort(msdata);
            target_y = NetUtils.ReadShort(msdata);
        }
        public override string ToString() { return "Cmd.C_1403 :  snake_id = " + snake_id + " client_delay = " + client_delay + " target_face = " + target_face + " target_x = " + target_x + " target_y = " + target_y; }
    }
    /// <summary>
    /// Message 1419 has no fields, so only its code distinguishes it.
    /// </summary>
    public class SnakeSyncBodyMsg_1419 {
        public SnakeSyncBodyMsg_1419() {
        }
        public SnakeSyncBodyMsg_1419(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1419; }

        /// <summary>
        /// Reads nothing, so the stream position is left unchanged; the INetData constructor still
        /// calls it.
        /// </summary>
        public void Read(MemoryStream msdata) {
        }
        public override string ToString() { return "Cmd.C_1419 : "; }
    }
    /// <summary>
    /// Message 1417 holds a snake id, a head position and then a facing, in that order.
    /// </summary>
    public class SnakeSyncHeadMsg_1417 {
        public ushort snake_id=0;
        public short head_x=0;
        public short head_y=0;
        public ushort face=0;
        public SnakeSyncHeadMsg_1417() {
        }
        public SnakeSyncHeadMsg_1417(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1417; }

        /// <summary>
        /// Here the position comes before the facing, whereas messages 1403 and 1404 put the facing
        /// before the coordinates.
        /// </summary>
        public void Read(MemoryStream msdata) {
            snake_id = NetUtils.ReadUShort(msdata);
            head_x = NetUtils.ReadShort(msdata);
            head_y = NetUtils.ReadShort(msdata);
            face = NetUtils.ReadUShort(msdata);
        }
        public override string ToString() { return "Cmd.C_1417 :  snake_id = " + snake_id + " head_x = " + head_x + " head_y = " + head_y + " face = " + face; }
    }
    /// <summary>
    /// Message 1425 holds a list of PSnakeNode entries, which stays null until Read.
    /// </summary>
    public class SnakeTeamateSyncMsg_1425 {
        public List<PSnakeNode> sc_teamate=null;
        public SnakeTeamateSyncMsg_1425() {
        }
        public SnakeTeamateSyncMsg_1425(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1425; }

        public void Read(MemoryStream msdata) {
            sc_teamate = PSnakeNode.ReadLoop(msdata);
        }
        /// <summary>
        /// Takes Count of sc_teamate, so it throws if Read has not run.
        /// </summary>
        public override string ToString() { return "Cmd.C_1425 :  sc_teamate.Count = " + sc_teamate.Count; }
    }
    /// <summary>
    /// Message 1404 holds an id, a facing, then the signed target x and y.
    /// </summary>
    public class SnakeTeleportMsg_1404 {
        public ushort sc_snake_id=0;
        public ushort sc_face=0;
        public short sc_target_x=0;
        public short sc_target_y=0;
        public SnakeTeleportMsg_1404() {
        }
        public SnakeTeleportMsg_1404(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1404; }

        public void Read(MemoryStream msdata) {
            sc_snake_id = NetUtils.ReadUShort(msdata);
            sc_face = NetUtils.ReadUShort(msdata);
            sc_target_x = NetUtils.ReadShort(msdata);
            sc_target_y = NetUtils.ReadShort(msdata);
        }
        public override string ToString() { return "Cmd.C_1404 :  sc_snake_id = " + sc_snake_id + " sc_face = " + sc_face + " sc_target_x = " + sc_target_x + " sc_target_y = " + sc_target_y; }
    }
    /// <summary>
    /// Message 1409 carries only a target facing, with no snake id.
    /// </summary>
    public class SnakeTurnMsg_1409 {
        public ushort target_face=0;
        public SnakeTurnMsg_1409() {
        }
        public SnakeTurnMsg_1409(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1409; }

        public void Read(MemoryStream msdata) {
            target_face = NetUtils.ReadUShort(msdata);
        }
        public override string ToString() { return "Cmd.C_1409 :  target_face = " + target_face; }
    }
    /// <summary>
    /// Message 1405 holds a snake id followed by three values of mixed width whose meaning this
    /// class does not define.
    /// </summary>
    public class SnakeUpdateMsg_1405 {
        public ushort sc_snake=0;
        public uint sc_value1=0;
        public ushort sc_value2=0;
        public ushort sc_value3=0;
        public SnakeUpdateMsg_1405() {
        }
        public SnakeUpdateMsg_1405(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1405; }

        /// <summary>
        /// After the id come one uint and then two ushorts; these widths must match the sender
        /// exactly.
        /// </summary>
        public void Read(MemoryStream msdata) {
            sc_snake = NetUtils.ReadUShort(msdata);
            sc_value1 = NetUtils.ReadUInt(msdata);
            sc_value2 = NetUtils.ReadUShort(msdata);
            sc_value3 = NetUtils.ReadUShort(msdata);
        }
        public override string ToString() { return "Cmd.C_1405 :  sc_snake = " + sc_snake + " sc_value1 = " + sc_value1 + " sc_value2 = " + sc_value2 + " sc_value3 = " + sc_value3; }
    }
}
