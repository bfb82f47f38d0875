/*
 * Decodes the guild war reward notice, message 2313: role id, guild rank, score change, wins,
 * candy and balloon counts, read in that order as six values.
 */
using System.IO;

///家族战奖励-2313
namespace Com.Net
{
	public class GuildWarRewardMsg_2313
	{
		#region 成员
		public ulong pid = 0;
		public ushort sc_guild_rank = 0; //家族排名
		public ushort sc_score = 0; //变化的家族积分
		public byte sc_win_num = 0; //胜利次数
		public uint sc_candy_num = 0; //糖果数量
		public uint sc_ballon_num = 0; //气球数量
		#endregion

		public GuildWarRewardMsg_2313()
		{
		}

		public GuildWarRewardMsg_2313(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2313;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_guild_rank = NetUtils.ReadUShort(msdata);
			// sc_score is a ushort, so the score change it holds cannot be negative here.
			sc_score = NetUtils.ReadUShort(msdata);
			sc_win_num = NetUtils.ReadUByte(msdata);
			sc_candy_num = NetUtils.ReadUInt(msdata);
			// Both counts are uint, so each can reach 4294967295.
			sc_ballon_num = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2313 :  " + "pid = " + pid + " sc_guild_rank = " + sc_guild_rank + " sc_score = " + sc_score + " sc_win_num = " + sc_win_num + " sc_candy_num = " + sc_candy_num + " sc_ballon_num = " + sc_ballon_num;
		}

	}
}
