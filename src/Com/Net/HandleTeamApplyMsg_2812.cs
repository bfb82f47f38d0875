/*
 * Decodes message 2812, whose body is a single unsigned byte, sc_result, read by
 * NetUtils.ReadUByte, so its value ranges from 0 to 255.
 */
using System.IO;

namespace Com.Net
 {
	public class HandleTeamApplyMsg_2812
	{
		public byte sc_result = 0;

		public HandleTeamApplyMsg_2812(){}

		public HandleTeamApplyMsg_2812(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2812;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2812 : " + " sc_result = " + sc_result;
		}
	}
}
