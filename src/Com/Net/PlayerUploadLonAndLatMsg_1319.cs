/*
 * Message 1319 carries no payload: Read is empty and ToString prints only the code label.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PlayerUploadLonAndLatMsg_1319
{

	public PlayerUploadLonAndLatMsg_1319()
	{
	}
	
	public PlayerUploadLonAndLatMsg_1319(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1319; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
	}

	public override string ToString(){
		return "Cmd.C_1319 : ";
	}
}
}
