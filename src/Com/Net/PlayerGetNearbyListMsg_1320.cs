using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class PlayerGetNearbyListMsg_1320
{
	public List<PNearbyPlayer> sc_players;


	public PlayerGetNearbyListMsg_1320()
	{
	}
	
	public PlayerGetNearbyListMsg_1320(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1320; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_players = PNearbyPlayer.ReadLoop( msdata);
	}

	public override string ToString(){
		return "Cmd.C_1320 :  sc_players.Count = "  + sc_players.Count+""
			;
	}
}
}
