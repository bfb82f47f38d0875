/*
 * Decodes message 1301 as a guild ranking page: a type byte, a first and last ushort, a uint
 * version, the caller's own guild entry, then the ranked guild list.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class ReqGuildRankMsg_1301
{
	public byte type = 0;
	public ushort first_num = 0;
	public ushort end_num = 0;
	public uint sc_version = 0;
	/// <summary>
	/// This entry is allocated up front because Read fills the existing object through sc_mine.Read
	/// rather than replacing it.
	/// </summary>
	public PRankingGuildItem sc_mine = new PRankingGuildItem();
	public List<PRankingGuildItem> sc_rank;


	public ReqGuildRankMsg_1301()
	{
	}
	
	public ReqGuildRankMsg_1301(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1301; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		// Here type is one byte wide, while ReqRankMsg_1300 reads a ushort. Using the wrong width
		// would shift first_num and everything after it.
		type = NetUtils.ReadUByte(msdata);
		first_num = NetUtils.ReadUShort(msdata);
		end_num = NetUtils.ReadUShort(msdata);
		sc_version = NetUtils.ReadUInt(msdata);
		sc_mine.Read(msdata);
		sc_rank = PRankingGuildItem.ReadLoop( msdata);
	}

	public override string ToString(){
		return "Cmd.C_1301 :  type = " + type +
			 " first_num = " + first_num +
			 " end_num = " + end_num +
			 " sc_version = " + sc_version +
			 " sc_rank.Count = "  + sc_rank.Count+""
			;
	}
}
}
