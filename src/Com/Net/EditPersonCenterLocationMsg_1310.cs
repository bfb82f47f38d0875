/*
 * Message 1310 has an empty payload: Read takes nothing from the stream, and ToString prints only
 * the code label.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class EditPersonCenterLocationMsg_1310
{

	public EditPersonCenterLocationMsg_1310()
	{
	}
	
	public EditPersonCenterLocationMsg_1310(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1310; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
	}

	public override string ToString(){
		return "Cmd.C_1310 : ";
	}
}
}
