/*
 * Decodes the guild war UI refresh notice, message 2312: a team id, then an unsigned force-refresh
 * byte.
 */
using System.IO;

///几种情况通知UI刷新（如果是队长退出会收到且sc_force_refresh 1：强制刷新  0：无需强制刷新等操作手动重新请求）-2312
namespace Com.Net
{
	public class NeedRefreshGuildWarUIMsg_2312
	{
		#region 成员
		public ulong sc_team_id = 0; //战队ID（客户端判断与自己的战队是否一致，不一致下面参数均无效）
		public byte sc_force_refresh = 0;
		#endregion

		public NeedRefreshGuildWarUIMsg_2312()
		{
		}

		public NeedRefreshGuildWarUIMsg_2312(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2312;
		}

		public void Read(MemoryStream msdata)
		{
			sc_team_id = NetUtils.ReadULong(msdata);
			// An unsigned byte read after the ulong team id; the header note names only 1 and 0,
			// so other values have no stated meaning.
			sc_force_refresh = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2312 :  " + "sc_team_id = " + sc_team_id + " sc_force_refresh = " + sc_force_refresh;
		}

	}
}
