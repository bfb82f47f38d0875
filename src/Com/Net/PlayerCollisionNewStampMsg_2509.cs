/*
 * Decodes message 2509 into an unsigned integer sc_stamp_id followed by an unsigned byte
 * sc_is_new. ToString prints sc_is_new as a number from 0 to 255, not as true or false.
 */
using System.IO;

namespace Com.Net
 {
	public class PlayerCollisionNewStampMsg_2509
	{
		public uint sc_stamp_id = 0;
		public byte sc_is_new = 0;

		public PlayerCollisionNewStampMsg_2509(){}

		public PlayerCollisionNewStampMsg_2509(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2509;
		}

		public void Read(MemoryStream msdata)
		{
			sc_stamp_id = NetUtils.ReadUInt(msdata);
			sc_is_new = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2509 : " + " sc_stamp_id = " + sc_stamp_id + " sc_is_new = " + sc_is_new;
		}
	}
}
