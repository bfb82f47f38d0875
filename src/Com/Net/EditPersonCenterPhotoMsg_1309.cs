/*
 * Decodes message 1309 as two unsigned bytes, pos then sc_result, read in that fixed order from
 * the stream that INetData supplies. Both fields keep 0 when the empty constructor is used.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class EditPersonCenterPhotoMsg_1309
{
	public byte pos = 0;
	public byte sc_result = 0;


	public EditPersonCenterPhotoMsg_1309()
	{
	}
	
	public EditPersonCenterPhotoMsg_1309(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1309; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		pos = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1309 :  pos = " + pos +
			 " sc_result = " + sc_result+""
			;
	}
}
}
