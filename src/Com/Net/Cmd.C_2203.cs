/*
 * Decodes the reply to a batch delete of messages, message 2203; like 2202, its body is a single
 * signed result byte.
 */
using System.IO;

///批量删除请求-2203
namespace Com.Net
{
	public class BatchDeleteMessageMsg_2203
	{
		#region 成员
		/// <summary>
		/// An sbyte, so values run from -128 to 127.
		/// </summary>
		public sbyte sc_result = 0;
		#endregion

		public BatchDeleteMessageMsg_2203()
		{
		}

		public BatchDeleteMessageMsg_2203(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2203;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2203 :  " + "sc_result = " + sc_result;
		}

	}
}
