/*
 * Describes one guild war team on the wire (its guild, leader, size, state and room) and reads or
 * writes count-prefixed lists of teams. Read and Write step through the nine fields in identical
 * order.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PGuildWarTeamInfo {
		public ulong guild_id = 0; // 帮派ID
		public string guild_name = ""; // 帮派名称
		public ulong team_id = 0; // 战队ID
		public ulong leader_id = 0; // 队长玩家ID
		public string leader_name = ""; // 队长名称
		public byte teamers_num = 0; // 战队人数
		public sbyte game_state = 0; // 战队状态：-1 就绪(匹配中), 0 空闲, 1 游戏中
		public string fight_room = ""; // 游戏中的房间ID
		/// <summary>
		/// room_id is a numeric value sent after the string fight_room, and the code does not
		/// relate the two.
		/// </summary>
		public uint room_id = 0;
		public PGuildWarTeamInfo() {}

		public void Read(MemoryStream msdata)
		{
			guild_id = NetUtils.ReadULong(msdata);
			guild_name = NetUtils.ReadString(msdata);
			team_id = NetUtils.ReadULong(msdata);
			leader_id = NetUtils.ReadULong(msdata);
			leader_name = NetUtils.ReadString(msdata);
			teamers_num = NetUtils.ReadUByte(msdata);
			// game_state uses the signed ReadByte and WriteByte pair, which keeps the -1 ready
			// state intact; an unsigned read would bring it back as 255.
			game_state = NetUtils.ReadByte(msdata);
			fight_room = NetUtils.ReadString(msdata);
			room_id = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, guild_id);
			NetUtils.WriteString(msdata, guild_name);
			NetUtils.WriteULong(msdata, team_id);
			NetUtils.WriteULong(msdata, leader_id);
			NetUtils.WriteString(msdata, leader_name);
			NetUtils.WriteUByte(msdata, teamers_num);
			NetUtils.WriteByte(msdata, game_state);
			NetUtils.WriteString(msdata, fight_room);
			NetUtils.WriteUInt(msdata, room_id);
		}

		public static List<PGuildWarTeamInfo> ReadLoop(MemoryStream msdata)
		{
			// Each team record follows the short count directly.
			int iLen = NetUtils.ReadShort(msdata);
			List<PGuildWarTeamInfo> list = new List<PGuildWarTeamInfo>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PGuildWarTeamInfo data = new PGuildWarTeamInfo();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PGuildWarTeamInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PGuildWarTeamInfo v in p) v.Write(msdata);
		}
	}
}
