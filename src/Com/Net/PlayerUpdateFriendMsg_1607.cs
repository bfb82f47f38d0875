/*
 * Decodes message 1607 into a type byte and a PFriendPlayer that reads its own fields from the
 * same stream.
 */
using System.IO;


namespace Com.Net
{
	public class PlayerUpdateFriendMsg_1607
	{
		public byte sc_type = 0;
		/// <summary>
		/// Created up front because Read fills this object in place rather than replacing it.
		/// </summary>
		public PFriendPlayer sc_info = new PFriendPlayer();
		
		
		public PlayerUpdateFriendMsg_1607()
		{
		}
		
		public PlayerUpdateFriendMsg_1607(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1607;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_type = NetUtils.ReadUByte(msdata);
			sc_info.Read(msdata);
		}
		
		/// <summary>
		/// Prints only sc_type and leaves sc_info out.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1607 :  sc_type = " + sc_type);
		}
	}
}
