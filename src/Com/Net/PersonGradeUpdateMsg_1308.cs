/*
 * Decodes message 1308 as a type byte, an unsigned star count and a signed MVP count, read in that
 * order.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PersonGradeUpdateMsg_1308
{
	public byte sc_type = 0;
	public uint sc_all_star = 0;
	public int sc_mvp_num = 0;


	public PersonGradeUpdateMsg_1308()
	{
	}
	
	public PersonGradeUpdateMsg_1308(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1308; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_type = NetUtils.ReadUByte(msdata);
		sc_all_star = NetUtils.ReadUInt(msdata);
		// This field is read with the signed ReadInt into an int, while sc_all_star uses ReadUInt,
		// so only this count can come out negative.
		sc_mvp_num = NetUtils.ReadInt(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1308 :  sc_type = " + sc_type +
			 " sc_all_star = " + sc_all_star +
			 " sc_mvp_num = " + sc_mvp_num+""
			;
	}
}
}
