/*
 * Decodes message 1712, a one-byte result read into sc_result.
 */
using System.IO;


namespace Com.Net
{
	public class HandleTeamApplyMsg_1712
	{
		public byte sc_result = 0;
		
		
		public HandleTeamApplyMsg_1712()
		{
		}
		
		public HandleTeamApplyMsg_1712(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1712;
		}
		
		/// <summary>
		/// The byte is read as unsigned, so its value ranges from 0 to 255.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1712 :  sc_result = " + sc_result);
		}
	}
}
