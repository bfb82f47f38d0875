/*
 * Decodes message 1105 as a single uint map value read from the stream. It stays 0 when the
 * message is built with the empty constructor.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class ReenterFightRoomMsg_1105
{
	public uint sc_fight_map = 0;


	public ReenterFightRoomMsg_1105()
	{
	}
	
	public ReenterFightRoomMsg_1105(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1105; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_fight_map = NetUtils.ReadUInt(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1105 :  sc_fight_map = " + sc_fight_map+""
			;
	}
}
}
