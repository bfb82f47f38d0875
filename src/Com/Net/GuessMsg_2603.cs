/*
 * Decodes message 2603, whose body is a single signed byte, sc_result, read by NetUtils.ReadByte.
 * ToString prints it after the Cmd.C_2603 prefix.
 */
using System.IO;

namespace Com.Net
 {
	public class GuessMsg_2603
	{
		public sbyte sc_result = 0;

		public GuessMsg_2603(){}

		public GuessMsg_2603(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2603;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2603 : " + " sc_result = " + sc_result;
		}
	}
}
