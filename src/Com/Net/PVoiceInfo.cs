/*
 * Holds a 64-bit player id followed by three strings and serializes them in that order. The loop
 * methods frame a list with a 16-bit count.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 玩家信息
    /// </summary>
	public class PVoiceInfo
	{
		public ulong pid = 0;
		public string name = "";
		public string http_txt = "";
		public string chat_txt = "";

		public PVoiceInfo(){}

		/// <summary>
		/// After pid every field is a string, so each read starts where the previous one ended.
		/// Swapping http_txt and chat_txt here would not fail; it would quietly exchange their
		/// contents.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			http_txt = NetUtils.ReadString(msdata);
			chat_txt = NetUtils.ReadString(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata,pid);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteString(msdata,http_txt);
			NetUtils.WriteString(msdata,chat_txt);
		}

		/// <summary>
		/// Entries are returned in wire order, and a zero count gives an empty list.
		/// </summary>
		public static List<PVoiceInfo> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PVoiceInfo>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PVoiceInfo();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PVoiceInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
