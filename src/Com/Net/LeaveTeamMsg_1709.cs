/*
 * Decodes message 1709 into one unsigned result byte.
 */
using System.IO;


namespace Com.Net
{
	public class LeaveTeamMsg_1709
	{
		public byte sc_result = 0;
		
		
		public LeaveTeamMsg_1709()
		{
		}
		
		public LeaveTeamMsg_1709(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1709;
		}
		
		/// <summary>
		/// Only this one field is read; no later bytes are consumed here.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1709 :  sc_result = " + sc_result);
		}
	}
}
