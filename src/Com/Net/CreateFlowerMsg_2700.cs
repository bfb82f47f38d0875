/*
 * Decodes message 2700 into one signed byte, sc_result, read with NetUtils.ReadByte. Because the
 * field is an sbyte, its value can be negative.
 */
using System.IO;

namespace Com.Net
 {
	public class CreateFlowerMsg_2700
	{
		public sbyte sc_result = 0;

		public CreateFlowerMsg_2700(){}

		public CreateFlowerMsg_2700(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2700;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2700 : " + " sc_result = " + sc_result;
		}
	}
}
