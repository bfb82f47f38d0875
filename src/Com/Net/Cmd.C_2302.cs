/*
 * Decodes the team ranking, message 2302: two unsigned shorts, first_num and end_num, then the
 * rank entries.
 */
using System.Collections.Generic;
using System.IO;

///战队排名-2302
namespace Com.Net
{
	public class GuildWarRankMsg_2302
	{
		#region 成员
		public ushort first_num = 0;
		public ushort end_num = 0;
		public List<PGuildWarPlayerRank> sc_ranks; //排名信息
		#endregion

		public GuildWarRankMsg_2302()
		{
		}

		public GuildWarRankMsg_2302(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2302;
		}

		public void Read(MemoryStream msdata)
		{
			first_num = NetUtils.ReadUShort(msdata);
			end_num = NetUtils.ReadUShort(msdata);
			// The rank entries follow the two shorts; ToString reads their Count, so it needs Read
			// to have run.
			sc_ranks = PGuildWarPlayerRank.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2302 :  " + "first_num = " + first_num + " end_num = " + end_num + " sc_ranks.Count = " + sc_ranks.Count;
		}

	}
}
