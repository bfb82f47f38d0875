/*
 * Serializes a nearby player with id, name, gender, score, distance, follow flag and fight room,
 * and lists of such players prefixed by a short count. Read and Write use the same seven-field
 * order.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PNearbyPlayer {
		public ulong id = 0;
		public string name = "";
		public byte gender = 0;
		public uint score = 0;
		public uint dist = 0; // 距离自己的直线数值
		public byte focus_flag = 0; // 0 未关注 1 已关注
		public string fight_room = ""; // 玩家游戏中房间ID，为空表示玩家不在游戏中
		public PNearbyPlayer() {}

		public void Read(MemoryStream msdata)
		{
			id = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			score = NetUtils.ReadUInt(msdata);
			// dist is sent as an unsigned 32-bit value right after score. Both are uint, so
			// swapping them would not fail but would silently exchange the two values.
			dist = NetUtils.ReadUInt(msdata);
			focus_flag = NetUtils.ReadUByte(msdata);
			fight_room = NetUtils.ReadString(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, id);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteUInt(msdata, score);
			NetUtils.WriteUInt(msdata, dist);
			NetUtils.WriteUByte(msdata, focus_flag);
			NetUtils.WriteString(msdata, fight_room);
		}

		public static List<PNearbyPlayer> ReadLoop(MemoryStream msdata)
		{
			// Each player record follows the count directly.
			int iLen = NetUtils.ReadShort(msdata);
			List<PNearbyPlayer> list = new List<PNearbyPlayer>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PNearbyPlayer data = new PNearbyPlayer();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PNearbyPlayer> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PNearbyPlayer v in p) v.Write(msdata);
		}
	}
}
