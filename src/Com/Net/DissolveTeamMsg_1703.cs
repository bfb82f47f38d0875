/*
 * Pairs code 1703 with an empty body, so an instance carries only its type, and Read leaves the
 * stream as it found it.
 */
using System.IO;


namespace Com.Net
{
	public class DissolveTeamMsg_1703
	{
		
		public DissolveTeamMsg_1703()
		{
		}
		
		public DissolveTeamMsg_1703(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1703;
		}
		
		public void Read(MemoryStream msdata)
		{
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1703 : ");
		}
	}
}
