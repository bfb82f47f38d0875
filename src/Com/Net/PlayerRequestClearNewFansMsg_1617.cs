/*
 * Pairs code 1617 with an empty body: Read consumes nothing and the class has no fields, so every
 * instance is alike.
 */
using System.IO;


namespace Com.Net
{
	public class PlayerRequestClearNewFansMsg_1617
	{
		
		public PlayerRequestClearNewFansMsg_1617()
		{
		}
		
		public PlayerRequestClearNewFansMsg_1617(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1617;
		}
		
		public void Read(MemoryStream msdata)
		{
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1617 : ");
		}
	}
}
