/*
 * Decodes message 2602 into a signed byte sc_result followed by three unsigned integers: sc_odds,
 * sc_supporter and sc_remain_ballon. Read takes them in exactly this order, so adding or moving
 * one call would shift every later field.
 */
using System.IO;

namespace Com.Net
 {
	public class GetGuessDataMsg_2602
	{
		public sbyte sc_result = 0;
		public uint sc_odds = 0;
		public uint sc_supporter = 0;
		public uint sc_remain_ballon = 0;

		public GetGuessDataMsg_2602(){}

		public GetGuessDataMsg_2602(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2602;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadByte(msdata);
			sc_odds = NetUtils.ReadUInt(msdata);
			sc_supporter = NetUtils.ReadUInt(msdata);
			sc_remain_ballon = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2602 : " + " sc_result = " + sc_result + " sc_odds = " + sc_odds + " sc_supporter = " + sc_supporter + " sc_remain_ballon = " + sc_remain_ballon;
		}
	}
}
