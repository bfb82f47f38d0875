/*
 * Decodes message 1616, one unsigned number stored in sc_num.
 */
using System.IO;


namespace Com.Net
{
	public class PlayerRequestNewFansNumMsg_1616
	{
		public uint sc_num = 0;
		
		
		public PlayerRequestNewFansNumMsg_1616()
		{
		}
		
		public PlayerRequestNewFansNumMsg_1616(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1616;
		}
		
		/// <summary>
		/// sc_num is a uint, so it is never negative, and it stays 0 until Read runs.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_num = NetUtils.ReadUInt(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1616 :  sc_num = " + sc_num);
		}
	}
}
