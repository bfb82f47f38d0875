/*
 * Serializes a reward_type byte and a UInt32 info value to and from a MemoryStream, plus lists of
 * such pairs behind a short count; Read takes the byte first, matching Write.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PRewardInfo
	{
		public byte reward_type = 0;
		public UInt32 info = 0;

		public PRewardInfo() {
		}

		public void Read(MemoryStream msdata) {
			reward_type = NetUtils.ReadUByte(msdata);
			info = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUByte(msdata, reward_type);
			NetUtils.WriteUInt(msdata, info);
		}

		public static List<PRewardInfo> ReadLoop(MemoryStream msdata) {
			// Each loop pass builds a new object, so entries in the returned list never share
			// state.
			int num = NetUtils.ReadShort(msdata);
			List<PRewardInfo> ps = new List<PRewardInfo>(num);
			for (int i = 0; i < num; i++) {
				PRewardInfo p = new PRewardInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PRewardInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PRewardInfo p in ps) p.Write(msdata);
		}

	}
}
