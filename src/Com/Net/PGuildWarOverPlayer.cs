/*
 * Encodes one player's line in a guild war result, and count-prefixed lists of such lines as used
 * inside PGuildWarOverGuild. Read and Write follow the same seven-field order, with the two
 * strings name and location next to each other. Swapping either order would make the reader take
 * one string for the other.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PGuildWarOverPlayer {
		public byte rank = 0;
		public ulong pid = 0;
		public string name = "";
		public string location = "";
		public byte position = 0;
		public uint score = 0;
		/// <summary>
		/// kill_num is one unsigned byte, so it holds 0 through 255.
		/// </summary>
		public byte kill_num = 0;
		public PGuildWarOverPlayer() {}

		public void Read(MemoryStream msdata)
		{
			rank = NetUtils.ReadUByte(msdata);
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			location = NetUtils.ReadString(msdata);
			position = NetUtils.ReadUByte(msdata);
			score = NetUtils.ReadUInt(msdata);
			kill_num = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata, rank);
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteString(msdata, location);
			NetUtils.WriteUByte(msdata, position);
			NetUtils.WriteUInt(msdata, score);
			NetUtils.WriteUByte(msdata, kill_num);
		}

		public static List<PGuildWarOverPlayer> ReadLoop(MemoryStream msdata)
		{
			// The short count read here is the one PGuildWarOverGuild expects right after its
			// score.
			int iLen = NetUtils.ReadShort(msdata);
			List<PGuildWarOverPlayer> list = new List<PGuildWarOverPlayer>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PGuildWarOverPlayer data = new PGuildWarOverPlayer();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PGuildWarOverPlayer> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PGuildWarOverPlayer v in p) v.Write(msdata);
		}
	}
}
