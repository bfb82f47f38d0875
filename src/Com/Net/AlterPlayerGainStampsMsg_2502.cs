/*
 * Decodes message 2502, whose body is only a list of PGainStampInfo entries, read by
 * PGainStampInfo.ReadLoop from the stream that the INetData constructor passes to Read.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class AlterPlayerGainStampsMsg_2502
	{
		public List<PGainStampInfo> sc_gain_stamps = null;

		public AlterPlayerGainStampsMsg_2502(){}

		public AlterPlayerGainStampsMsg_2502(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2502;
		}

		public void Read(MemoryStream msdata)
		{
			sc_gain_stamps = PGainStampInfo.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2502 : " + " sc_gain_stamps.Count = " + sc_gain_stamps.Count;
		}
	}
}
