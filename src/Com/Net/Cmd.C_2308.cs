/*
 * Decodes the war team application list, message 2308, whose body is only the list of applicants
 * from PTeamApplyPlayer.ReadLoop.
 */
using System.Collections.Generic;
using System.IO;

///申请列表-2308
namespace Com.Net
{
	public class GuildWarApplyListMsg_2308
	{
		#region 成员
		public List<PTeamApplyPlayer> sc_apply_list; //申请列表
		#endregion

		public GuildWarApplyListMsg_2308()
		{
		}

		public GuildWarApplyListMsg_2308(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2308;
		}

		public void Read(MemoryStream msdata)
		{
			sc_apply_list = PTeamApplyPlayer.ReadLoop(msdata);
		}

		public override string ToString()
		{
			// Count requires the list, which is set only in Read.
			return "Cmd.C_2308 :  " + "sc_apply_list.Count = " + sc_apply_list.Count;
		}

	}
}
