/*
 * Decodes message 1811 into an unsigned state value followed by a game byte.
 */
using System.IO;


namespace Com.Net
{
	public class ReqToWatchMsg_1811
	{
		public uint sc_state = 0;
		public byte sc_game = 0;
		
		
		public ReqToWatchMsg_1811()
		{
		}
		
		public ReqToWatchMsg_1811(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1811;
		}
		
		/// <summary>
		/// The uint state comes before the byte; reversing the two reads would misread both fields.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_state = NetUtils.ReadUInt(msdata);
			sc_game = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1811 :  sc_state = " + sc_state + " sc_game = " + sc_game);
		}
	}
}
