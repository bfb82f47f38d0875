/*
 * Pages ranking lists from the server: 1300 for global-style lists and 1301 for guild lists.
 * first_num, end_num and range_num form one paging cursor shared by both requests, and each
 * accepted reply advances it. version records the last list version per remapped type, so a
 * changed version restarts paging from rank 1. Accepted pages go to RankView or, for pageant
 * types, to BeautyModel.
 */
using System.Collections.Generic;
using System.IO;

using Com.Net;
using Com.Data;
using UnityEngine; 
using DORVOZA.Common;

public class RankControl: BaseControl<RankControl>
{
    public ushort first_num = 1;
	public  ushort end_num;
	public ushort range_num = 15;
    public Dictionary<int, uint> version = new Dictionary<int, uint>();

    protected override void NetListener()
    {
        base.NetListener();
        NetManager.Instance.AddCmd(1300, Rece1300_GlobalList);
        NetManager.Instance.AddCmd(1301, Rece1301_ReqGuildRankMsg);
    }

    #region 1300全局排行
    /// <summary>
    /// 1300 全球排行
    /// </summary>
    public void Send1300_RequestGlobalList(ushort type)
    {
        // Ranks stop at 100. With first_num 91, end_num becomes 91 + 15 - 1 = 105, which is capped
        // to 100.
        if (first_num > 100) return;
        //发送序列化消息
        this.end_num = (ushort)(first_num + this.range_num - 1);
        if (this.end_num > 100)
        {
            this.end_num = 100;
        }
        RankingModule_13.Send_1300(new MemoryStream(), type, this.first_num, this.end_num);

    }

	private void Rece1300_GlobalList(INetData data)
	{
		ReqRankMsg_1300 info = new ReqRankMsg_1300(data);
		// The type as requested, kept for re-sending after info.type is remapped.
		ushort askedType = info.type;
		#region outlog
		if (info.sc_rank.Count > 0)
		{
			string test = info.type.ToString();
			switch (info.type)
			{
				case 8:
					test = "女生预赛榜";
					break;

				case 9:
					test = "男生预赛榜";
					break;

				case 10:
					test = "女生决赛榜";
					break;

				case 11:
					test = "男生决赛榜";
					break;
			}

		}
		#endregion
		// Types 81 to 299 all share key 0.
		if ( info.type > 80 && info.type <300)
			info.type = 0; //全球排行
		
		if (info.type >= 8 && info.type <= 11 || info.type == 301)//选美排行榜！！ 
		{
			// Types 8 to 11 are keyed as 158 to 161; 301 keeps its value.
			ushort offset = 0;
			if (info.type < 300)
				offset = 150;
			
			info.type += offset;
			
			if(!version.ContainsKey((int)info.type)) version.Add((int)info.type,0);
			// A stored 0 means no version has been seen yet, so that page is accepted.
			if (version[(int)info.type] == info.sc_version || version[(int)info.type] == 0)
			{
                Singleton<BeautyModel>.Instance.UpdateRank(info);			
			}
			else
			{
				this.first_num = 1;
				Singleton<BeautyModel>.Instance.rankListVo.Clear();		
				// On a version change, the cached list is cleared and ranks 1 through the reply's
				// end_num are requested again under the original type.
				RankingModule_13.Send_1300(new MemoryStream(), (ushort)(info.type - offset), this.first_num, info.end_num);
			}
			
			// Recorded in both branches, so a re-requested page carrying the same version is
			// accepted.
			version[(int)info.type] = info.sc_version;
		}
		else
		{
			// Types 6 and 7 use keys 9 and 10.
			if (info.type == 6 || info.type == 7)
				info.type += 3;
				
			if(!version.ContainsKey((int)info.type)) version.Add((int)info.type,0);
			if (version[(int)info.type] == info.sc_version || version[(int)info.type] == 0)
			{
				List<RankData> listRank = new List<RankData>();
				RankData rankMine = new RankData(info.sc_mine);
				
				for (int i = 0; i < info.sc_rank.Count; i++)
				{
					PRankingItem infoRank = info.sc_rank[i];
					RankData rankData = new RankData(infoRank);
					listRank.Add(rankData);
				}
				// Advances the cursor. first_num 1 with 15 rows gives end_num 15 and first_num 16;
				// an empty page leaves first_num unchanged.
				end_num = (ushort)(first_num + info.sc_rank.Count - 1);
				first_num = (ushort)(end_num + 1);
				Singleton<RankView>.Instance.OnGetRankList(listRank,info.type);
				Singleton<RankView>.Instance.OnGetRankMine(rankMine,info.type);
			}
			else
			{
				{
					Singleton<RankModel>.Instance.listRankVo[(int)info.type].Clear();	
					this.first_num = 1;
					RankingModule_13.Send_1300(new MemoryStream(), askedType, this.first_num, info.end_num);
				}
			}
			version[(int)info.type] = info.sc_version;		
		}
	}
	#endregion

	#region 1301各分会排行
	/// <summary>
	/// 1301 各分会排行
	/// </summary>
	public void Send1301_ReqGuildRankMsg(byte type)
	{
		if (first_num > 100) return;
		//发送序列化消息
		this.end_num = (ushort)(first_num + this.range_num - 1);
		if (this.end_num > 100)
		{
			this.end_num = 100;
		}

		RankingModule_13.Send_1301(new MemoryStream(), type, this.first_num, this.end_num);
		
	}

	private void Rece1301_ReqGuildRankMsg(INetData data)
	{
		ReqGuildRankMsg_1301 info = new ReqGuildRankMsg_1301(data);

		// Guild versions are keyed by type - 45, while listRankVo and RankView use the raw type.
		if(!version.ContainsKey(info.type - 45)) version.Add(info.type - 45,0);
		if (version[info.type - 45] == info.sc_version || version[info.type - 45] == 0)
		{
			List<RankData> listRank = new List<RankData>();
			RankData rankMine=new RankData(info.sc_mine);
			
			for (int i = 0; i < info.sc_rank.Count; i++)
			{
				PRankingGuildItem infoRank = info.sc_rank[i];
				RankData rankData = new RankData(infoRank);
				listRank.Add(rankData);
			}
			end_num = (ushort)(first_num + info.sc_rank.Count - 1);
			first_num = (ushort)(end_num + 1);
			Singleton<RankView>.Instance.OnGetRankList(listRank,info.type);
			Singleton<RankView>.Instance.OnGetRankMine(rankMine,info.type);
		}
		else
		{
			{
				Singleton<RankModel>.Instance.listRankVo[info.type].Clear();	
				this.first_num = 1;
				RankingModule_13.Send_1301(new MemoryStream(), info.type, this.first_num, info.end_num);
			}
		}
		version[info.type - 45] = info.sc_version;		

	}
	#endregion
}
