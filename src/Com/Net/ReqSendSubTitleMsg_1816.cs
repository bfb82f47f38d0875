/*
 * Decodes message 1816, one unsigned status byte.
 */
using System.IO;


namespace Com.Net
{
	public class ReqSendSubTitleMsg_1816
	{
		public byte sc_status = 0;
		
		
		public ReqSendSubTitleMsg_1816()
		{
		}
		
		public ReqSendSubTitleMsg_1816(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1816;
		}
		
		/// <summary>
		/// No other data is read, so the status byte is the whole body.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_status = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1816 :  sc_status = " + sc_status);
		}
	}
}
