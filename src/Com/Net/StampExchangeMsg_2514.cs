/*
 * Decodes message 2514, whose body is a single unsigned byte, sc_result, read by
 * NetUtils.ReadUByte, so its value runs from 0 to 255.
 */
using System.IO;

namespace Com.Net
 {
	public class StampExchangeMsg_2514
	{
		public byte sc_result = 0;

		public StampExchangeMsg_2514(){}

		public StampExchangeMsg_2514(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2514;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2514 : " + " sc_result = " + sc_result;
		}
	}
}
