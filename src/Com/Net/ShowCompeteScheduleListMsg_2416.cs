/*
 * Decodes message 2416 into an unsigned byte sc_self_idx followed by a list of CompeteSchedule
 * entries. The byte comes first in the stream, even though the list field is declared above it.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class ShowCompeteScheduleListMsg_2416
	{
		public List<CompeteSchedule> sc_list = null;
		public byte sc_self_idx = 0;

		public ShowCompeteScheduleListMsg_2416(){}

		public ShowCompeteScheduleListMsg_2416(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2416;
		}

		public void Read(MemoryStream msdata)
		{
			sc_self_idx = NetUtils.ReadUByte(msdata);
			sc_list = CompeteSchedule.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2416 : " + " sc_self_idx = " + sc_self_idx + " sc_list.Count = " + sc_list.Count;
		}
	}
}
