/*
 * Decodes message 1324, a shorter profile record: a type byte, a ulong pid, then strings and
 * numbers mixed in a fixed order. ToString prints every field.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PersonalCenterInfoMsg_1324
{
	public byte type = 0;
	public ulong pid = 0;
	public string sc_name = "";
	public string sc_signature = "";
	public uint sc_all_star = 0;
	public byte sc_gender = 0;
	public string sc_location = "";
	public uint sc_head_border = 0;
	public uint sc_member_exp = 0;
	public string sc_fight_room = "";


	public PersonalCenterInfoMsg_1324()
	{
	}
	
	public PersonalCenterInfoMsg_1324(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1324; }
	
	/// <summary>
	/// The layout differs from PersonalCenterInfoMsg_1316. Here a type byte comes before pid, and
	/// sc_head_border follows sc_location. The two messages therefore cannot share one reader, even
	/// where they have fields with the same names.
	/// </summary>
	public void Read( System.IO.MemoryStream msdata)
	{
		type = NetUtils.ReadUByte(msdata);
		pid = NetUtils.ReadULong(msdata);
		sc_name = NetUtils.ReadString(msdata);
		sc_signature = NetUtils.ReadString(msdata);
		sc_all_star = NetUtils.ReadUInt(msdata);
		sc_gender = NetUtils.ReadUByte(msdata);
		sc_location = NetUtils.ReadString(msdata);
		sc_head_border = NetUtils.ReadUInt(msdata);
		sc_member_exp = NetUtils.ReadUInt(msdata);
		sc_fight_room = NetUtils.ReadString(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1324 :  type = " + type +
			 " pid = " + pid +
			 " sc_name = " + sc_name +
			 " sc_signature = " + sc_signature +
			 " sc_all_star = " + sc_all_star +
			 " sc_gender = " + sc_gender +
			 " sc_location = " + sc_location +
			 " sc_head_border = " + sc_head_border +
			 " sc_member_exp = " + sc_member_exp +
			 " sc_fight_room = " + sc_fight_room+""
			;
	}
}
}
