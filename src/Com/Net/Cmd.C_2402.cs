/*
 * Decodes the reply to handling a join request, message 2402, made of a single unsigned result
 * byte.
 */
using System.IO;

///处理加入请求-2402
namespace Com.Net
{
	public class HandleApplyJoinMsg_2402
	{
		#region 成员
		public byte sc_result = 0;
		#endregion

		public HandleApplyJoinMsg_2402()
		{
		}

		public HandleApplyJoinMsg_2402(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2402;
		}

		public void Read(MemoryStream msdata)
		{
			// The same one-byte layout as 2401.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2402 :  " + "sc_result = " + sc_result;
		}

	}
}
