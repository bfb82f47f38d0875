/*
 * Decodes the guild war sign-up panel ranks, message 2314: a ui_type byte followed by guild rank
 * entries.
 */
using System.Collections.Generic;
using System.IO;

///家族战报名面板信息-2314
namespace Com.Net
{
	public class GuildWarRankMsg_2314
	{
		#region 成员
		public byte ui_type = 0;
		public List<PGuildWarGuildRank> sc_ranks; //排名信息
		#endregion

		public GuildWarRankMsg_2314()
		{
		}

		public GuildWarRankMsg_2314(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2314;
		}

		public void Read(MemoryStream msdata)
		{
			ui_type = NetUtils.ReadUByte(msdata);
			// Reads PGuildWarGuildRank rows, a different element type from the PGuildWarPlayerRank
			// list in message 2302.
			sc_ranks = PGuildWarGuildRank.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2314 :  " + "ui_type = " + ui_type + " sc_ranks.Count = " + sc_ranks.Count;
		}

	}
}
