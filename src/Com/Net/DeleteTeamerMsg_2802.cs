/*
 * Stands for message 2802, which has no body fields: Read takes nothing from the stream, and
 * ToString prints only the code prefix.
 */
using System.IO;

namespace Com.Net
 {
	public class DeleteTeamerMsg_2802
	{
		public DeleteTeamerMsg_2802(){}

		public DeleteTeamerMsg_2802(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2802;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2802 : ";
		}
	}
}
