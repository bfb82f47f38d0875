/*
 * Decodes message 1813, one unsigned status byte.
 */
using System.IO;


namespace Com.Net
{
	public class ReqChangeViewMsg_1813
	{
		public byte sc_status = 0;
		
		
		public ReqChangeViewMsg_1813()
		{
		}
		
		public ReqChangeViewMsg_1813(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1813;
		}
		
		/// <summary>
		/// sc_status stays 0 until Read stores the byte from the stream.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_status = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1813 :  sc_status = " + sc_status);
		}
	}
}
