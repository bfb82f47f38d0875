/*
 * Decodes the like-status check, message 2209: role id, then a signed status byte.
 */
using System.IO;

///查看是否已经点赞-2209
namespace Com.Net
{
	public class CheckLikeStatusMsg_2209
	{
		#region 成员
		public ulong pid = 0; //角色id
		public sbyte sc_status = 0; //状态（非0则代表已经赞过了，0则代表未赞）
		#endregion

		public CheckLikeStatusMsg_2209()
		{
		}

		public CheckLikeStatusMsg_2209(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2209;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			// Because it is signed, a set status may read as negative, so compare with zero rather
			// than with a positive value.
			sc_status = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2209 :  " + "pid = " + pid + " sc_status = " + sc_status;
		}

	}
}
