/*
 * Decodes message 1110 as a state byte, a uint start tick and a uint war number. These are the
 * same three fields, in the same order and widths, that PlayerClickGameMsg_1106 reads just after
 * its result code.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PlayerRequestGameTickMsg_1110
{
	public byte sc_state = 0;
	public uint sc_start_tick = 0;
	public uint sc_cur_war_num = 0;


	public PlayerRequestGameTickMsg_1110()
	{
	}
	
	public PlayerRequestGameTickMsg_1110(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1110; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_state = NetUtils.ReadUByte(msdata);
		sc_start_tick = NetUtils.ReadUInt(msdata);
		sc_cur_war_num = NetUtils.ReadUInt(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1110 :  sc_state = " + sc_state +
			 " sc_start_tick = " + sc_start_tick +
			 " sc_cur_war_num = " + sc_cur_war_num+""
			;
	}
}
}
