/*
 * Stands for message 2803, which has no body fields: Read takes nothing from the stream, and
 * ToString prints only the code prefix.
 */
using System.IO;

namespace Com.Net
 {
	public class DissolveTeamMsg_2803
	{
		public DissolveTeamMsg_2803(){}

		public DissolveTeamMsg_2803(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2803;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2803 : ";
		}
	}
}
