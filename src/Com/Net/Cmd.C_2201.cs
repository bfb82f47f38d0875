/*
 * Decodes the reply to adding a message, message 2201: a signed result byte followed by the new
 * message id.
 */
using System.IO;

///添加留言请求-2201
namespace Com.Net
{
	public class AddMessageMsg_2201
	{
		#region 成员
		public sbyte sc_result = 0;
		public ulong sc_message_id = 0; //动态ID
		#endregion

		public AddMessageMsg_2201()
		{
		}

		public AddMessageMsg_2201(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2201;
		}

		public void Read(MemoryStream msdata)
		{
			// A signed read into an sbyte, so the result spans -128 to 127.
			sc_result = NetUtils.ReadByte(msdata);
			sc_message_id = NetUtils.ReadULong(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2201 :  " + "sc_result = " + sc_result + " sc_message_id = " + sc_message_id;
		}

	}
}
