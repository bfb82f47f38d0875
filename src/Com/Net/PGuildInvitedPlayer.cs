/*
 * Serializes one invited-player record to and from a MemoryStream, and handles lists of them
 * prefixed by a count. Read and Write walk the same field order: id, name, gender, score. A record
 * written by Write reads back unchanged only while both orders stay identical.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PGuildInvitedPlayer {
		public ulong id = 0;
		public string name = "";
		public byte gender = 0;
		public uint score = 0;
		public PGuildInvitedPlayer() {}

		public void Read(MemoryStream msdata)
		{
			id = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			score = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, id);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteUInt(msdata, score);
		}

		public static List<PGuildInvitedPlayer> ReadLoop(MemoryStream msdata)
		{
			// The list length comes first as a short; a count of zero returns an empty list
			// without reading any further bytes.
			int iLen = NetUtils.ReadShort(msdata);
			List<PGuildInvitedPlayer> list = new List<PGuildInvitedPlayer>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PGuildInvitedPlayer data = new PGuildInvitedPlayer();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PGuildInvitedPlayer> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PGuildInvitedPlayer v in p) v.Write(msdata);
		}
	}
}
