/*
 * Pairs code 1822 with an empty body: Read consumes nothing, so the INetData constructor fetches
 * the stream and reads no fields.
 */
using System.IO;


namespace Com.Net
{
	public class C2SAddAdmireMsg_1822
	{
		
		public C2SAddAdmireMsg_1822()
		{
		}
		
		public C2SAddAdmireMsg_1822(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1822;
		}
		
		public void Read(MemoryStream msdata)
		{
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1822 : ");
		}
	}
}
