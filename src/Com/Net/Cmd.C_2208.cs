/*
 * Decodes the reply to removing a like, message 2208, with the same layout as 2207: role id
 * followed by a signed result byte.
 */
using System.IO;

///取消点赞-2208
namespace Com.Net
{
	public class RemoveLikeMsg_2208
	{
		#region 成员
		public ulong pid = 0; //角色id
		public sbyte sc_result = 0;
		#endregion

		public RemoveLikeMsg_2208()
		{
		}

		public RemoveLikeMsg_2208(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2208;
		}

		public void Read(MemoryStream msdata)
		{
			// The role id comes first; the result byte follows it.
			pid = NetUtils.ReadULong(msdata);
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2208 :  " + "pid = " + pid + " sc_result = " + sc_result;
		}

	}
}
