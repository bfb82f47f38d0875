/*
 * Pairs code 1702 with an empty body: Read takes nothing from the stream and the class holds no
 * state.
 */
using System.IO;


namespace Com.Net
{
	public class DeleteTeamerMsg_1702
	{
		
		public DeleteTeamerMsg_1702()
		{
		}
		
		public DeleteTeamerMsg_1702(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1702;
		}
		
		public void Read(MemoryStream msdata)
		{
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1702 : ");
		}
	}
}
