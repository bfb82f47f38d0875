/*
 * Decodes message 2507, whose body is a single unsigned integer, sc_stamp_id. Read takes nothing
 * more, and ToString prints that one value.
 */
using System.IO;

namespace Com.Net
 {
	public class ServerStampDispMsg_2507
	{
		public uint sc_stamp_id = 0;

		public ServerStampDispMsg_2507(){}

		public ServerStampDispMsg_2507(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2507;
		}

		public void Read(MemoryStream msdata)
		{
			sc_stamp_id = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2507 : " + " sc_stamp_id = " + sc_stamp_id;
		}
	}
}
