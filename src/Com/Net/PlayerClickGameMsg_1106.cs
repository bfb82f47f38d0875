/*
 * Decodes message 1106, which holds a result code, state and timing fields, a leader id, two
 * PTeamerInformation lists and a list of ulong ids. ToString prints the scalars and the three list
 * sizes.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class PlayerClickGameMsg_1106
{
	public uint sc_result = 0;
	public List<PTeamerInformation> sc_fighters;
	public List<PTeamerInformation> sc_members;
	public List<ulong> sc_onlines;
	public byte sc_state = 0;
	public uint sc_start_tick = 0;
	public uint sc_cur_war_num = 0;
	public ulong sc_leader = 0;


	public PlayerClickGameMsg_1106()
	{
	}
	
	public PlayerClickGameMsg_1106(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1106; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		// The wire order differs from the field declarations: all five scalars come first and the
		// three lists follow. The reads must keep this order and not the declaration order.
		sc_result = NetUtils.ReadUInt(msdata);
		sc_state = NetUtils.ReadUByte(msdata);
		sc_start_tick = NetUtils.ReadUInt(msdata);
		sc_cur_war_num = NetUtils.ReadUInt(msdata);
		sc_leader = NetUtils.ReadULong(msdata);
		// Both lists share one item type, so only their position tells them apart. Fighters are
		// read first, members second.
		sc_fighters = PTeamerInformation.ReadLoop( msdata);
		sc_members = PTeamerInformation.ReadLoop( msdata);
		sc_onlines = NetUtils.ReadLoopULong(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1106 :  sc_result = " + sc_result +
			 " sc_state = " + sc_state +
			 " sc_start_tick = " + sc_start_tick +
			 " sc_cur_war_num = " + sc_cur_war_num +
			 " sc_leader = " + sc_leader +
			 " sc_fighters.Count = "  + sc_fighters.Count +
			 " sc_members.Count = "  + sc_members.Count +
			 " sc_onlines.Count = "  + sc_onlines.Count+""
			;
	}
}
}
