/*
 * Stands for message 2510, which has no body fields: Read takes nothing from the stream, and
 * ToString prints only the code prefix.
 */
using System.IO;

namespace Com.Net
 {
	public class PlayerRequestVoteInfoMsg_2510
	{
		public PlayerRequestVoteInfoMsg_2510(){}

		public PlayerRequestVoteInfoMsg_2510(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2510;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2510 : ";
		}
	}
}
