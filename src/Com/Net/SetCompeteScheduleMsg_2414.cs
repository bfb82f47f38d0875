/*
 * Decodes message 2414 into two unsigned bytes, compete_idx and then sc_result. Read takes them in
 * that order, and each holds a value from 0 to 255.
 */
using System.IO;

namespace Com.Net
 {
	public class SetCompeteScheduleMsg_2414
	{
		public byte compete_idx = 0;
		public byte sc_result = 0;

		public SetCompeteScheduleMsg_2414(){}

		public SetCompeteScheduleMsg_2414(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2414;
		}

		public void Read(MemoryStream msdata)
		{
			compete_idx = NetUtils.ReadUByte(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2414 : " + " compete_idx = " + compete_idx + " sc_result = " + sc_result;
		}
	}
}
