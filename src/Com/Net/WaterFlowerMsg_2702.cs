/*
 * Decodes message 2702, whose body is a single signed byte, sc_result, read by NetUtils.ReadByte,
 * so its value runs from -128 to 127.
 */
using System.IO;

namespace Com.Net
 {
	public class WaterFlowerMsg_2702
	{
		public sbyte sc_result = 0;

		public WaterFlowerMsg_2702(){}

		public WaterFlowerMsg_2702(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2702;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2702 : " + " sc_result = " + sc_result;
		}
	}
}
