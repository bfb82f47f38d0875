/*
 * Decodes message 1714, whose body is one unsigned byte stored in sc_result.
 */
using System.IO;


namespace Com.Net
{
	public class CreateTeamAgainMsg_1714
	{
		public byte sc_result = 0;
		
		
		public CreateTeamAgainMsg_1714()
		{
		}
		
		public CreateTeamAgainMsg_1714(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1714;
		}
		
		/// <summary>
		/// Nothing is read after this byte, so any further data in the stream is left unread.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1714 :  sc_result = " + sc_result);
		}
	}
}
