/*
 * Decodes message 2500 into two lists read back to back: first the PStampInfo entries via
 * PStampInfo.ReadLoop, then unsigned integers via NetUtils.ReadLoopUInt. The second read starts
 * where the first stopped, so this order is fixed.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class PlayerRequestMyStampsMsg_2500
	{
		public List<PStampInfo> sc_stamps = null;
		public List<uint> sc_new_stamps = null;

		public PlayerRequestMyStampsMsg_2500(){}

		public PlayerRequestMyStampsMsg_2500(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2500;
		}

		public void Read(MemoryStream msdata)
		{
			sc_stamps = PStampInfo.ReadLoop(msdata);
			sc_new_stamps = NetUtils.ReadLoopUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2500 : " + " sc_stamps.Count = " + sc_stamps.Count + " sc_new_stamps.Count = " + sc_new_stamps.Count;
		}
	}
}
