/*
 * Encodes one placed light, made of a ushort id with signed byte x and y coordinates, and lists of
 * such lights.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PLittleLight {
		public ushort id = 0; // 小夜灯ID
		public sbyte x = 0; // X轴坐标
		/// <summary>
		/// y is a signed byte like x, so each coordinate ranges from -128 to 127.
		/// </summary>
		public sbyte y = 0;
		public PLittleLight() {}

		public void Read(MemoryStream msdata)
		{
			id = NetUtils.ReadUShort(msdata);
			// The coordinates use the signed ReadByte and WriteByte, which keep negative positions
			// intact through a round trip.
			x = NetUtils.ReadByte(msdata);
			y = NetUtils.ReadByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUShort(msdata, id);
			NetUtils.WriteByte(msdata, x);
			NetUtils.WriteByte(msdata, y);
		}

		public static List<PLittleLight> ReadLoop(MemoryStream msdata)
		{
			int iLen = NetUtils.ReadShort(msdata);
			List<PLittleLight> list = new List<PLittleLight>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PLittleLight data = new PLittleLight();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PLittleLight> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PLittleLight v in p) v.Write(msdata);
		}
	}
}
