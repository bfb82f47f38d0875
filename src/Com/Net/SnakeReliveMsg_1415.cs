/*
 * Decodes message 1415 from a memory stream into public fields. It reads a fixed run of scalar
 * values, then a list of PSnakeNode items. The INetData constructor reads at once, while the
 * parameterless one keeps the defaults until Read is called.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Net {
	 public  class SnakeReliveMsg_1415 {

		/// <summary>
		/// Stays null until Read assigns it from PSnakeNode.ReadLoop.
		/// </summary>
		public List<PSnakeNode> sc_nodes;
		public byte sc_result = 0;
		public ushort sc_face = 0;
		public ushort sc_speed = 0;
		public ushort sc_real_len = 0;
		public uint sc_len = 0;
		public short sc_x = 0;
		public short sc_y = 0;
		public uint sc_res_id = 0;
		public uint sc_tire_id = 0;
		public uint sc_speed_id = 0;
		public uint sc_wing = 0;
		public uint sc_achieve_id = 0;
		public byte sc_achieve_lvl = 0;
		public byte sc_team_id = 0;
		public byte sc_leader_flag = 0;
		public uint sc_protect_sec = 0;

		public SnakeReliveMsg_1415() {}
		public SnakeReliveMsg_1415(INetData data) {
			Read(data.GetMemoryStream());
		}

		public static int GetCode() {
			return 1415;
		}

		/// <summary>
		/// Fields are positional on the wire, so the order of these reads must match the sender's
		/// layout. Reordering, adding or dropping one read shifts every later value. The node list
		/// is read last, after sc_protect_sec.
		/// </summary>
		public void Read(System.IO.MemoryStream msdata) {
			sc_result = NetUtils.ReadUByte(msdata);
			sc_face = NetUtils.ReadUShort(msdata);
			sc_speed = NetUtils.ReadUShort(msdata);
			sc_real_len = NetUtils.ReadUShort(msdata);
			sc_len = NetUtils.ReadUInt(msdata);
			sc_x = NetUtils.ReadShort(msdata);
			sc_y = NetUtils.ReadShort(msdata);
			sc_res_id = NetUtils.ReadUInt(msdata);
			sc_tire_id = NetUtils.ReadUInt(msdata);
			sc_speed_id = NetUtils.ReadUInt(msdata);
			sc_wing = NetUtils.ReadUInt(msdata);
			sc_achieve_id = NetUtils.ReadUInt(msdata);
			sc_achieve_lvl = NetUtils.ReadUByte(msdata);
			sc_team_id = NetUtils.ReadUByte(msdata);
			sc_leader_flag = NetUtils.ReadUByte(msdata);
			sc_protect_sec = NetUtils.ReadUInt(msdata);
			sc_nodes = PSnakeNode.ReadLoop(msdata);
		}

		/// <summary>
		/// Dereferences sc_nodes for its count, so it expects Read to have run first.
		/// </summary>
		public override String ToString() {
			return "Cmd.C_1415 : " +  " sc_result = " + sc_result +  " sc_face = " + sc_face +  " sc_speed = " + sc_speed +  " sc_real_len = " + sc_real_len +  " sc_len = " + sc_len +  " sc_x = " + sc_x +  " sc_y = " + sc_y +  " sc_res_id = " + sc_res_id +  " sc_tire_id = " + sc_tire_id +  " sc_speed_id = " + sc_speed_id +  " sc_wing = " + sc_wing +  " sc_achieve_id = " + sc_achieve_id +  " sc_achieve_lvl = " + sc_achieve_lvl +  " sc_team_id = " + sc_team_id +  " sc_leader_flag = " + sc_leader_flag +  " sc_protect_sec = " + sc_protect_sec +  " sc_nodes.Count = " + sc_nodes.Count;
		}
	}
}
