/*
 * Carries one guild member's record over the wire and reads or writes count-prefixed lists of
 * them. Read and Write must keep the same eight-field order, since the stream holds no field tags
 * and any mismatch shifts every later field.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PGuildMemberInfo {
		public ulong pid = 0;
		public byte gender = 0;
		public string name = "";
		public uint score = 0;
		public uint week_contribution = 0;
		public uint total_contribution = 0;
		public byte position = 0;
		public int play_state = 0; //玩家状态：0 线下 1 线上
		public PGuildMemberInfo() {}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			gender = NetUtils.ReadUByte(msdata);
			name = NetUtils.ReadString(msdata);
			score = NetUtils.ReadUInt(msdata);
			week_contribution = NetUtils.ReadUInt(msdata);
			total_contribution = NetUtils.ReadUInt(msdata);
			position = NetUtils.ReadUByte(msdata);
			// play_state is read as a signed int even though the noted values are only 0 and 1, so
			// its width on the wire follows ReadInt, not the small range of values.
			play_state = NetUtils.ReadInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUInt(msdata, score);
			NetUtils.WriteUInt(msdata, week_contribution);
			NetUtils.WriteUInt(msdata, total_contribution);
			NetUtils.WriteUByte(msdata, position);
			NetUtils.WriteInt(msdata, play_state);
		}

		public static List<PGuildMemberInfo> ReadLoop(MemoryStream msdata)
		{
			// Elements follow the short count directly, and Read decodes each one in turn.
			int iLen = NetUtils.ReadShort(msdata);
			List<PGuildMemberInfo> list = new List<PGuildMemberInfo>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PGuildMemberInfo data = new PGuildMemberInfo();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PGuildMemberInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PGuildMemberInfo v in p) v.Write(msdata);
		}
	}
}
