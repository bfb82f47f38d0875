/*
 * Decodes message 2504 into two unsigned integers. sc_last_sec comes before sc_stamp_id here,
 * unlike messages 2501 and 2505, which start with sc_stamp_id, so Read keeps this order.
 */
using System.IO;

namespace Com.Net
 {
	public class PersonStampReflashMsg_2504
	{
		public uint sc_last_sec = 0;
		public uint sc_stamp_id = 0;

		public PersonStampReflashMsg_2504(){}

		public PersonStampReflashMsg_2504(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2504;
		}

		public void Read(MemoryStream msdata)
		{
			sc_last_sec = NetUtils.ReadUInt(msdata);
			sc_stamp_id = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2504 : " + " sc_last_sec = " + sc_last_sec + " sc_stamp_id = " + sc_stamp_id;
		}
	}
}
