/*
 * Decodes message 1101 as a uint map id, two signed int coordinates and three unsigned bytes, read
 * in that order. ToString prints all six values.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class TellPlayerEnterSceneMsg_1101
{
	public uint sc_map_id = 0;
	public int sc_x = 0;
	public int sc_y = 0;
	public byte sc_room_type = 0;
	public byte sc_game = 0;
	public byte sc_watch = 0;


	public TellPlayerEnterSceneMsg_1101()
	{
	}
	
	public TellPlayerEnterSceneMsg_1101(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1101; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_map_id = NetUtils.ReadUInt(msdata);
		// The coordinates are read as signed ints, so negative positions are possible, unlike the
		// unsigned map id read before them.
		sc_x = NetUtils.ReadInt(msdata);
		sc_y = NetUtils.ReadInt(msdata);
		sc_room_type = NetUtils.ReadUByte(msdata);
		sc_game = NetUtils.ReadUByte(msdata);
		sc_watch = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1101 :  sc_map_id = " + sc_map_id +
			 " sc_x = " + sc_x +
			 " sc_y = " + sc_y +
			 " sc_room_type = " + sc_room_type +
			 " sc_game = " + sc_game +
			 " sc_watch = " + sc_watch+""
			;
	}
}
}
