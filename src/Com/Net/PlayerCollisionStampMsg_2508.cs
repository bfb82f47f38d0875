/*
 * Stands for message 2508, which has no body fields: Read takes nothing from the stream, and
 * ToString prints only the code prefix.
 */
using System.IO;

namespace Com.Net
 {
	public class PlayerCollisionStampMsg_2508
	{
		public PlayerCollisionStampMsg_2508(){}

		public PlayerCollisionStampMsg_2508(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2508;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2508 : ";
		}
	}
}
