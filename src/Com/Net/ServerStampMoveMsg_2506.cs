/*
 * Decodes message 2506 into an unsigned integer sc_stamp_id and two signed shorts, sc_x and sc_y,
 * read in that order. Being shorts, both coordinates lie between -32768 and 32767.
 */
using System.IO;

namespace Com.Net
 {
	public class ServerStampMoveMsg_2506
	{
		public uint sc_stamp_id = 0;
		public short sc_x = 0;
		public short sc_y = 0;

		public ServerStampMoveMsg_2506(){}

		public ServerStampMoveMsg_2506(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2506;
		}

		public void Read(MemoryStream msdata)
		{
			sc_stamp_id = NetUtils.ReadUInt(msdata);
			sc_x = NetUtils.ReadShort(msdata);
			sc_y = NetUtils.ReadShort(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2506 : " + " sc_stamp_id = " + sc_stamp_id + " sc_x = " + sc_x + " sc_y = " + sc_y;
		}
	}
}
