/*
 * Decodes message 1300 as a ranking page: a ushort type, a first and last ushort, a uint version,
 * the caller's own PRankingItem, then the ranked list. ToString reports only the list's count.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class ReqRankMsg_1300
{
	public ushort type = 0;
	public ushort first_num = 0;
	public ushort end_num = 0;
	public uint sc_version = 0;
	/// <summary>
	/// This entry is created with the object so that Read can fill it in place, and it must not be
	/// null when Read runs.
	/// </summary>
	public PRankingItem sc_mine = new PRankingItem();
	public List<PRankingItem> sc_rank;


	public ReqRankMsg_1300()
	{
	}
	
	public ReqRankMsg_1300(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1300; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		type = NetUtils.ReadUShort(msdata);
		first_num = NetUtils.ReadUShort(msdata);
		end_num = NetUtils.ReadUShort(msdata);
		sc_version = NetUtils.ReadUInt(msdata);
		sc_mine.Read(msdata);
		sc_rank = PRankingItem.ReadLoop( msdata);
	}

	public override string ToString(){
		return "Cmd.C_1300 :  type = " + type +
			 " first_num = " + first_num +
			 " end_num = " + end_num +
			 " sc_version = " + sc_version +
			 " sc_rank.Count = "  + sc_rank.Count+""
			;
	}
}
}
