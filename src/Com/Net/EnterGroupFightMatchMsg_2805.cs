/*
 * Stands for message 2805, which has no body fields: Read takes nothing from the stream, and
 * ToString prints only the code prefix.
 */
using System.IO;

namespace Com.Net
 {
	public class EnterGroupFightMatchMsg_2805
	{
		public EnterGroupFightMatchMsg_2805(){}

		public EnterGroupFightMatchMsg_2805(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2805;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2805 : ";
		}
	}
}
