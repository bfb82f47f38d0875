/*
 * Moves a pair of UInt32 values, product_id then num, between a MemoryStream and this object, plus
 * lists of such pairs behind a short count.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PProductInfo
	{
		public UInt32 product_id = 0;
		public UInt32 num = 0;

		public PProductInfo() {
		}

		public void Read(MemoryStream msdata) {
			product_id = NetUtils.ReadUInt(msdata);
			num = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUInt(msdata, product_id);
			NetUtils.WriteUInt(msdata, num);
		}

		public static List<PProductInfo> ReadLoop(MemoryStream msdata) {
			// This local num is the list count, separate from the instance field num that is read
			// inside each record.
			int num = NetUtils.ReadShort(msdata);
			List<PProductInfo> ps = new List<PProductInfo>(num);
			for (int i = 0; i < num; i++) {
				PProductInfo p = new PProductInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PProductInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PProductInfo p in ps) p.Write(msdata);
		}

	}
}
