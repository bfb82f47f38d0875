/*
 * Serializes one seven-field record to and from a MemoryStream, plus count-prefixed lists of
 * records: a pid, a string name and several numeric and byte fields. The byte fields is_leader,
 * is_fight and is_online are stored as plain bytes and are not checked here.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPowerTeamPlayer
	{
		public UInt64 pid = 0;
		public string name = "";
		public byte gender = 0;
		public byte is_leader = 0;
		public UInt32 score = 0;
		public byte is_fight = 0;
		public byte is_online = 0;

		public PPowerTeamPlayer() {
		}

		public void Read(MemoryStream msdata) {
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			is_leader = NetUtils.ReadUByte(msdata);
			score = NetUtils.ReadUInt(msdata);
			is_fight = NetUtils.ReadUByte(msdata);
			is_online = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteUByte(msdata, is_leader);
			NetUtils.WriteUInt(msdata, score);
			NetUtils.WriteUByte(msdata, is_fight);
			NetUtils.WriteUByte(msdata, is_online);
		}

		public static List<PPowerTeamPlayer> ReadLoop(MemoryStream msdata) {
			// The count is read as a signed short and widened; a count of 0 returns an empty list
			// without reading anything further from the stream.
			int num = NetUtils.ReadShort(msdata);
			List<PPowerTeamPlayer> ps = new List<PPowerTeamPlayer>(num);
			for (int i = 0; i < num; i++) {
				PPowerTeamPlayer p = new PPowerTeamPlayer();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPowerTeamPlayer> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPowerTeamPlayer p in ps) p.Write(msdata);
		}

	}
}
