/*
 * Describes a nearby family for the wire: id, flag, name, member count, level, distance, and its
 * leader's id, gender and name. It also handles count-prefixed lists of families. Read and Write
 * step through the nine fields in the same order, with family_name and leader_name as the only
 * strings.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PNearbyFamily {
		public ulong family_id = 0;
		public byte family_flag = 0;
		public string family_name = "";
		/// <summary>
		/// member_num is an unsigned 16-bit count, so it holds up to 65535 members.
		/// </summary>
		public ushort member_num = 0;
		public byte family_level = 0;
		/// <summary>
		/// distance is an unsigned 32-bit value, and the code does not derive or check it.
		/// </summary>
		public uint distance = 0;
		public ulong leader_id = 0;
		public byte leader_gender = 0;
		public string leader_name = "";
		public PNearbyFamily() {}

		public void Read(MemoryStream msdata)
		{
			family_id = NetUtils.ReadULong(msdata);
			family_flag = NetUtils.ReadUByte(msdata);
			family_name = NetUtils.ReadString(msdata);
			member_num = NetUtils.ReadUShort(msdata);
			family_level = NetUtils.ReadUByte(msdata);
			distance = NetUtils.ReadUInt(msdata);
			leader_id = NetUtils.ReadULong(msdata);
			leader_gender = NetUtils.ReadUByte(msdata);
			leader_name = NetUtils.ReadString(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, family_id);
			NetUtils.WriteUByte(msdata, family_flag);
			NetUtils.WriteString(msdata, family_name);
			NetUtils.WriteUShort(msdata, member_num);
			NetUtils.WriteUByte(msdata, family_level);
			NetUtils.WriteUInt(msdata, distance);
			NetUtils.WriteULong(msdata, leader_id);
			NetUtils.WriteUByte(msdata, leader_gender);
			NetUtils.WriteString(msdata, leader_name);
		}

		public static List<PNearbyFamily> ReadLoop(MemoryStream msdata)
		{
			// With a count of zero, no family bytes are read and an empty list comes back.
			int iLen = NetUtils.ReadShort(msdata);
			List<PNearbyFamily> list = new List<PNearbyFamily>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PNearbyFamily data = new PNearbyFamily();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PNearbyFamily> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PNearbyFamily v in p) v.Write(msdata);
		}
	}
}
