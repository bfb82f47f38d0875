/*
 * Pairs code 1705 with a body that has no fields: both constructors produce the same empty object,
 * and ToString prints only the code label.
 */
using System.IO;


namespace Com.Net
{
	public class EnterGroupFightMatchMsg_1705
	{
		
		public EnterGroupFightMatchMsg_1705()
		{
		}
		
		public EnterGroupFightMatchMsg_1705(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1705;
		}
		
		public void Read(MemoryStream msdata)
		{
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1705 : ");
		}
	}
}
