/*
 * Decodes message 2704 into an unsigned byte op, an unsigned integer head_border and a signed byte
 * sc_result, read in that order. The first byte is read with ReadUByte and the last with ReadByte,
 * which matches the byte and sbyte field types.
 */
using System.IO;

namespace Com.Net
 {
	public class HandlerHeadBorderMsg_2704
	{
		public byte op = 0;
		public uint head_border = 0;
		public sbyte sc_result = 0;

		public HandlerHeadBorderMsg_2704(){}

		public HandlerHeadBorderMsg_2704(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2704;
		}

		public void Read(MemoryStream msdata)
		{
			op = NetUtils.ReadUByte(msdata);
			head_border = NetUtils.ReadUInt(msdata);
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2704 : " + " op = " + op + " head_border = " + head_border + " sc_result = " + sc_result;
		}
	}
}
