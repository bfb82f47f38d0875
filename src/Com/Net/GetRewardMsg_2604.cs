/*
 * Decodes message 2604. sc_ballon, an unsigned integer, comes before sc_result, a signed byte, in
 * the stream, so the two calls in Read must not be swapped.
 */
using System.IO;

namespace Com.Net
 {
	public class GetRewardMsg_2604
	{
		public uint sc_ballon = 0;
		public sbyte sc_result = 0;

		public GetRewardMsg_2604(){}

		public GetRewardMsg_2604(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2604;
		}

		public void Read(MemoryStream msdata)
		{
			sc_ballon = NetUtils.ReadUInt(msdata);
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2604 : " + " sc_ballon = " + sc_ballon + " sc_result = " + sc_result;
		}
	}
}
