/*
 * Message 1328 carries no fields, so Read consumes nothing and the INetData constructor only
 * fetches the stream.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class ClientUpdateGradeMsg_1328
{

	public ClientUpdateGradeMsg_1328()
	{
	}
	
	public ClientUpdateGradeMsg_1328(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1328; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
	}

	public override string ToString(){
		return "Cmd.C_1328 : ";
	}
}
}
