/*
 * Describes one watchable entry: player id, name, score, location, room uid, head URL, gender,
 * watch count and room type. Read and Write handle these nine fields in the same fixed order.
 * ReadLoop and WriteLoop prefix a list with a 16-bit count.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 观察者信息
    /// </summary>
	public class PWatcherInfo
	{
		public ulong pid = 0;
		public string name = "";
		public uint score = 0;
		public string location = "";
		public string roomUid = "";
		public string headUrl = "";
		public byte gender = 0;
		public uint watchNum = 0;
		public byte roomType = 0;

		public PWatcherInfo(){}

		/// <summary>
		/// Four strings (name, location, roomUid, headUrl) are interleaved with fixed fields.
		/// Moving any of them shifts where gender, watchNum and roomType are read.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			score = NetUtils.ReadUInt(msdata);
			location = NetUtils.ReadString(msdata);
			roomUid = NetUtils.ReadString(msdata);
			headUrl = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			watchNum = NetUtils.ReadUInt(msdata);
			roomType = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata,pid);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteUInt(msdata,score);
			NetUtils.WriteString(msdata,location);
			NetUtils.WriteString(msdata,roomUid);
			NetUtils.WriteString(msdata,headUrl);
			NetUtils.WriteUByte(msdata,gender);
			NetUtils.WriteUInt(msdata,watchNum);
			NetUtils.WriteUByte(msdata,roomType);
		}

		/// <summary>
		/// Returns entries in wire order; a zero count gives an empty list.
		/// </summary>
		public static List<PWatcherInfo> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PWatcherInfo>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PWatcherInfo();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PWatcherInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
