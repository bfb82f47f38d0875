/*
 * Decodes message 1618 into a player id followed by a list of PInviteGuildMemberInfo entries.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class RequestGuildMemberListMsg_1618
	{
		public ulong pid = 0;
		public List<PInviteGuildMemberInfo> sc_list;
		
		
		public RequestGuildMemberListMsg_1618()
		{
		}
		
		public RequestGuildMemberListMsg_1618(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1618;
		}
		
		/// <summary>
		/// The id comes before the list, and ReadLoop builds the list from the bytes that follow
		/// it.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_list = PInviteGuildMemberInfo.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_list is null until Read runs, so Read must come first.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1618 :  pid = " + pid + " sc_list.Count = " + sc_list.Count);
		}
	}
}
