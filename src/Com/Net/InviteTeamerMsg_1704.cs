/*
 * Decodes message 1704, a single unsigned byte kept in sc_close_ui.
 */
using System.IO;


namespace Com.Net
{
	public class InviteTeamerMsg_1704
	{
		public byte sc_close_ui = 0;
		
		
		public InviteTeamerMsg_1704()
		{
		}
		
		public InviteTeamerMsg_1704(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1704;
		}
		
		/// <summary>
		/// sc_close_ui is 0 until Read runs; Read then overwrites it with the byte from the stream.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_close_ui = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1704 :  sc_close_ui = " + sc_close_ui);
		}
	}
}
