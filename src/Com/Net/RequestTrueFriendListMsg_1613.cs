/*
 * Decodes message 1613 into a player id and a list of PTrueFriendPlayer entries.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class RequestTrueFriendListMsg_1613
	{
		public ulong pid = 0;
		public List<PTrueFriendPlayer> sc_list;
		
		
		public RequestTrueFriendListMsg_1613()
		{
		}
		
		public RequestTrueFriendListMsg_1613(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1613;
		}
		
		/// <summary>
		/// The id is read first so that PTrueFriendPlayer.ReadLoop starts at the list.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_list = PTrueFriendPlayer.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_list is null until Read assigns it.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1613 :  pid = " + pid + " sc_list.Count = " + sc_list.Count);
		}
	}
}
