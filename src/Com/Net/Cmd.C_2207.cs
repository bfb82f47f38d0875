/*
 * Decodes the reply to giving a like, message 2207: the role id, then a signed result byte.
 */
using System.IO;

///点赞请求-2207
namespace Com.Net
{
	public class AddLikeMsg_2207
	{
		#region 成员
		public ulong pid = 0; //角色id
		public sbyte sc_result = 0;
		#endregion

		public AddLikeMsg_2207()
		{
		}

		public AddLikeMsg_2207(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2207;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			// Signed, as in the other like replies 2208 and 2209.
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2207 :  " + "pid = " + pid + " sc_result = " + sc_result;
		}

	}
}
