/*
 * Decodes message 1107 as a uint result code then a ulong player id, the same layout as
 * PlayerDeleteFighterMsg_1108 under a different code.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PlayerPickUpFighterMsg_1107
{
	public uint sc_result = 0;
	public ulong sc_pid = 0;


	public PlayerPickUpFighterMsg_1107()
	{
	}
	
	public PlayerPickUpFighterMsg_1107(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1107; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUInt(msdata);
		sc_pid = NetUtils.ReadULong(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1107 :  sc_result = " + sc_result +
			 " sc_pid = " + sc_pid+""
			;
	}
}
}
