/*
 * Decodes message 1601 into a player id, four unsigned counts and two single-byte flags, all
 * filled by Read in stream order.
 */
using System.IO;


namespace Com.Net
{
	public class PlayerRequestFriendInfoMsg_1601
	{
		public ulong pid = 0;
		public uint sc_focus_num = 0;
		public uint sc_fan_num = 0;
		public uint sc_message_num = 0;
		public uint sc_like_num = 0;
		/// <summary>
		/// Held as a byte rather than a bool, so ToString prints it as a number.
		/// </summary>
		public byte sc_is_like = 0;
		public byte sc_is_black = 0;
		
		
		public PlayerRequestFriendInfoMsg_1601()
		{
		}
		
		public PlayerRequestFriendInfoMsg_1601(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1601;
		}
		
		/// <summary>
		/// The four counts share the uint type, so swapping any two reads would not fail but would
		/// put values in the wrong fields; the same holds for the two trailing bytes.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_focus_num = NetUtils.ReadUInt(msdata);
			sc_fan_num = NetUtils.ReadUInt(msdata);
			sc_message_num = NetUtils.ReadUInt(msdata);
			sc_like_num = NetUtils.ReadUInt(msdata);
			sc_is_like = NetUtils.ReadUByte(msdata);
			sc_is_black = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1601 :  pid = " + pid + " sc_focus_num = " + sc_focus_num + " sc_fan_num = " + sc_fan_num + " sc_message_num = " + sc_message_num + " sc_like_num = " + sc_like_num + " sc_is_like = " + sc_is_like + " sc_is_black = " + sc_is_black);
		}
	}
}
