/*
 * Decodes message 1620 into one signed result byte.
 */
using System.IO;


namespace Com.Net
{
	public class RemoveBlackMsg_1620
	{
		public sbyte sc_result = 0;
		
		
		public RemoveBlackMsg_1620()
		{
		}
		
		public RemoveBlackMsg_1620(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1620;
		}
		
		/// <summary>
		/// Here ReadByte produces an sbyte, so unlike the unsigned result fields in other messages,
		/// sc_result ranges from -128 to 127.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1620 :  sc_result = " + sc_result);
		}
	}
}
