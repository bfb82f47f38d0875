/*
 * Decodes message 2703 into a ulong pid followed by a list of PHeadBorderInfo entries, which
 * PHeadBorderInfo.ReadLoop reads from the stream position after pid.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class RequestHeadBorderMsg_2703
	{
		public ulong pid = 0;
		public List<PHeadBorderInfo> sc_head_border = null;

		public RequestHeadBorderMsg_2703(){}

		public RequestHeadBorderMsg_2703(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2703;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_head_border = PHeadBorderInfo.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2703 : " + " pid = " + pid + " sc_head_border.Count = " + sc_head_border.Count;
		}
	}
}
