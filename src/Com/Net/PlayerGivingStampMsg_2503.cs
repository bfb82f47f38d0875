/*
 * Decodes message 2503, whose body is one int, sc_result, read by NetUtils.ReadInt. Several other
 * messages here hold sc_result in a byte or sbyte instead.
 */
using System.IO;

namespace Com.Net
 {
	public class PlayerGivingStampMsg_2503
	{
		public int sc_result = 0;

		public PlayerGivingStampMsg_2503(){}

		public PlayerGivingStampMsg_2503(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2503;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2503 : " + " sc_result = " + sc_result;
		}
	}
}
