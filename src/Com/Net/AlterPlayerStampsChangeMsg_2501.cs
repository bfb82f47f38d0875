/*
 * Decodes message 2501 into two unsigned integers, sc_stamp_id and then sc_stamp_cnt. Read must
 * take them in that order, because swapping the two calls would mix up the values.
 */
using System.IO;

namespace Com.Net
 {
	public class AlterPlayerStampsChangeMsg_2501
	{
		public uint sc_stamp_id = 0;
		public uint sc_stamp_cnt = 0;

		public AlterPlayerStampsChangeMsg_2501(){}

		public AlterPlayerStampsChangeMsg_2501(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2501;
		}

		public void Read(MemoryStream msdata)
		{
			sc_stamp_id = NetUtils.ReadUInt(msdata);
			sc_stamp_cnt = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2501 : " + " sc_stamp_id = " + sc_stamp_id + " sc_stamp_cnt = " + sc_stamp_cnt;
		}
	}
}
