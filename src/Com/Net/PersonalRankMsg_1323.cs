/*
 * Decodes message 1323 as one player's rank-query result: the request echo (pid, type, index,
 * num), a ushort total, the caller's own entry, then the list of ranked entries.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class PersonalRankMsg_1323
{
	public ulong pid = 0;
	public byte type = 0;
	public ushort index = 0;
	public ushort num = 0;
	public ushort sc_total = 0;
	/// <summary>
	/// This entry is created when the object is built because Read fills it in place with
	/// sc_mine.Read. If it were null, Read would throw at that step.
	/// </summary>
	public PPersonalItem sc_mine = new PPersonalItem();
	public List<PPersonalItem> sc_rank;


	public PersonalRankMsg_1323()
	{
	}
	
	public PersonalRankMsg_1323(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1323; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		type = NetUtils.ReadUByte(msdata);
		index = NetUtils.ReadUShort(msdata);
		num = NetUtils.ReadUShort(msdata);
		sc_total = NetUtils.ReadUShort(msdata);
		sc_mine.Read(msdata);
		// The ranked list is read last. ToString reports its count but omits sc_mine.
		sc_rank = PPersonalItem.ReadLoop( msdata);
	}

	public override string ToString(){
		return "Cmd.C_1323 :  pid = " + pid +
			 " type = " + type +
			 " index = " + index +
			 " num = " + num +
			 " sc_total = " + sc_total +
			 " sc_rank.Count = "  + sc_rank.Count+""
			;
	}
}
}
