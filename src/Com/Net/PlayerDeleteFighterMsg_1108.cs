/*
 * Decodes message 1108 as a uint result code followed by a ulong player id, read in that order and
 * printed by ToString.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PlayerDeleteFighterMsg_1108
{
	public uint sc_result = 0;
	public ulong sc_pid = 0;


	public PlayerDeleteFighterMsg_1108()
	{
	}
	
	public PlayerDeleteFighterMsg_1108(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1108; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUInt(msdata);
		sc_pid = NetUtils.ReadULong(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1108 :  sc_result = " + sc_result +
			 " sc_pid = " + sc_pid+""
			;
	}
}
}
