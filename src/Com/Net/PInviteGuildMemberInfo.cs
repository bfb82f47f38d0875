/*
 * Reads and writes one guild member record used for invitations, and count-prefixed lists of them.
 * It carries the same id, name, gender and score as PGuildInvitedPlayer, plus a position byte
 * placed between gender and score, so the two layouts are not interchangeable.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PInviteGuildMemberInfo {
		public ulong id = 0;
		public string name = "";
		public byte gender = 0;
		public byte position = 0;
		public uint score = 0;
		public PInviteGuildMemberInfo() {}

		public void Read(MemoryStream msdata)
		{
			id = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			// position must stay between gender and score, both here and in Write, or score would
			// be read from the wrong bytes.
			position = NetUtils.ReadUByte(msdata);
			score = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, id);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteUByte(msdata, position);
			NetUtils.WriteUInt(msdata, score);
		}

		public static List<PInviteGuildMemberInfo> ReadLoop(MemoryStream msdata)
		{
			int iLen = NetUtils.ReadShort(msdata);
			List<PInviteGuildMemberInfo> list = new List<PInviteGuildMemberInfo>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PInviteGuildMemberInfo data = new PInviteGuildMemberInfo();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PInviteGuildMemberInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PInviteGuildMemberInfo v in p) v.Write(msdata);
		}
	}
}
