/*
 * Decodes message 1600 into a player id and three unsigned counts.
 */
using System.IO;


namespace Com.Net
{
	public class PlayerRequestFriendNumMsg_1600
	{
		public ulong pid = 0;
		public uint sc_focus_num = 0;
		public uint sc_fan_num = 0;
		public uint sc_friends_num = 0;
		
		
		public PlayerRequestFriendNumMsg_1600()
		{
		}
		
		public PlayerRequestFriendNumMsg_1600(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1600;
		}
		
		/// <summary>
		/// Read takes the id first and then the three counts in field order; because the counts
		/// share a type, a misordered read would go unnoticed and give them the wrong labels.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_focus_num = NetUtils.ReadUInt(msdata);
			sc_fan_num = NetUtils.ReadUInt(msdata);
			sc_friends_num = NetUtils.ReadUInt(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1600 :  pid = " + pid + " sc_focus_num = " + sc_focus_num + " sc_fan_num = " + sc_fan_num + " sc_friends_num = " + sc_friends_num);
		}
	}
}
