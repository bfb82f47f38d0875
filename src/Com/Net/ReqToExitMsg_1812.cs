/*
 * Decodes message 1812, whose body is one string stored in sc_roomid.
 */
using System.IO;


namespace Com.Net
{
	public class ReqToExitMsg_1812
	{
		public string sc_roomid = "";
		
		
		public ReqToExitMsg_1812()
		{
		}
		
		public ReqToExitMsg_1812(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1812;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_roomid = NetUtils.ReadString(msdata);
		}
		
		/// <summary>
		/// Uses plain concatenation, so the room id is printed as received.
		/// </summary>
		public override string ToString()
		{
			return "Cmd.C_1812 :  sc_roomid = " + sc_roomid;
		}
	}
}
