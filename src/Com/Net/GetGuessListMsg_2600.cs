/*
 * Decodes message 2600 in two stages. First come five scalar fields (fight_type, index, num,
 * sc_result, sc_next), then the PGuessPlayerInfo list, which ReadLoop reads from the stream
 * position after them.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class GetGuessListMsg_2600
	{
		public List<PGuessPlayerInfo> sc_guess_list = null;
		public byte fight_type = 0;
		public uint index = 0;
		public uint num = 0;
		public sbyte sc_result = 0;
		public byte sc_next = 0;

		public GetGuessListMsg_2600(){}

		public GetGuessListMsg_2600(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2600;
		}

		public void Read(MemoryStream msdata)
		{
			fight_type = NetUtils.ReadUByte(msdata);
			index = NetUtils.ReadUInt(msdata);
			num = NetUtils.ReadUInt(msdata);
			sc_result = NetUtils.ReadByte(msdata);
			sc_next = NetUtils.ReadUByte(msdata);
			// The list must be read last because it follows the scalars in the stream. ToString
			// reads its Count, so ToString needs this call to have run first.
			sc_guess_list = PGuessPlayerInfo.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2600 : " + " fight_type = " + fight_type + " index = " + index + " num = " + num + " sc_result = " + sc_result + " sc_next = " + sc_next + " sc_guess_list.Count = " + sc_guess_list.Count;
		}
	}
}
