/*
 * Decodes message 2814 into a ulong pid, a uint sc_elo_score and an unsigned sc_rank_percent byte,
 * read in that order. The byte type limits the percent field to 0 to 255.
 */
using System.IO;

namespace Com.Net
{
public class ShowEloScoreDataMsg_2814 
{
	
	public ulong pid = 0;
	
	public uint sc_elo_score = 0;
	
	public byte sc_rank_percent = 0;
	
	public ShowEloScoreDataMsg_2814()
	 {
	}
	
	public ShowEloScoreDataMsg_2814(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2814;
	}
	
	public void Read(MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		sc_elo_score = NetUtils.ReadUInt(msdata);
		sc_rank_percent = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_2814 : " + " pid = " + pid + " sc_elo_score = " + sc_elo_score + " sc_rank_percent = " + sc_rank_percent);
		return result;
	}
	
	
}	
}
