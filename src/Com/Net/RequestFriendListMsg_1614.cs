/*
 * Decodes message 1614 into a player id, an index, a count, a friend-type byte, a total and a list
 * of PFriendItem entries. Read takes the five scalars in field order and then passes the stream to
 * PFriendItem.ReadLoop for the list.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class RequestFriendListMsg_1614
	{
		public ulong pid = 0;
		public uint index = 0;
		public uint num = 0;
		public byte friend_type = 0;
		public uint sc_total = 0;
		public List<PFriendItem> sc_friend_list;
		
		
		public RequestFriendListMsg_1614()
		{
		}
		
		public RequestFriendListMsg_1614(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1614;
		}
		
		/// <summary>
		/// index, num and sc_total are all uint, so a misordered read among them would go unnoticed
		/// and assign the wrong values.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			index = NetUtils.ReadUInt(msdata);
			num = NetUtils.ReadUInt(msdata);
			friend_type = NetUtils.ReadUByte(msdata);
			sc_total = NetUtils.ReadUInt(msdata);
			sc_friend_list = PFriendItem.ReadLoop(msdata);
		}
		
		/// <summary>
		/// The list must have been read first, or sc_friend_list is still null.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1614 :  pid = " + pid + " index = " + index + " num = " + num + " friend_type = " + friend_type + " sc_total = " + sc_total + " sc_friend_list.Count = " + sc_friend_list.Count);
		}
	}
}
