/*
 * Decodes message 1610 into a type byte and a player id; the class name stem is shared with
 * message 1607, but the layout and code differ.
 */
using System.IO;


namespace Com.Net
{
	public class PlayerUpdateFriendMsg_1610
	{
		public byte sc_type = 0;
		public ulong sc_pid = 0;
		
		
		public PlayerUpdateFriendMsg_1610()
		{
		}
		
		public PlayerUpdateFriendMsg_1610(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1610;
		}
		
		/// <summary>
		/// The type byte comes before the id.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_type = NetUtils.ReadUByte(msdata);
			sc_pid = NetUtils.ReadULong(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1610 :  sc_type = " + sc_type + " sc_pid = " + sc_pid);
		}
	}
}
