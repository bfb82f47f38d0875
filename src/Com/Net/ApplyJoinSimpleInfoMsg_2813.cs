/*
 * Decodes message 2813, whose whole body is one unsigned byte stored in sc_apply_num, so its value
 * always lies between 0 and 255.
 */
using System.IO;

namespace Com.Net
 {
	public class ApplyJoinSimpleInfoMsg_2813
	{
		public byte sc_apply_num = 0;

		public ApplyJoinSimpleInfoMsg_2813(){}

		public ApplyJoinSimpleInfoMsg_2813(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2813;
		}

		public void Read(MemoryStream msdata)
		{
			sc_apply_num = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2813 : " + " sc_apply_num = " + sc_apply_num;
		}
	}
}
