/*
 * Decodes message 2605, whose whole body is one unsigned integer stored in sc_guess_total. Read
 * takes nothing else from the stream.
 */
using System.IO;

namespace Com.Net
 {
	public class MainRequestClutterMsg_2605
	{
		public uint sc_guess_total = 0;

		public MainRequestClutterMsg_2605(){}

		public MainRequestClutterMsg_2605(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2605;
		}

		public void Read(MemoryStream msdata)
		{
			sc_guess_total = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2605 : " + " sc_guess_total = " + sc_guess_total;
		}
	}
}
