/*
 * Decodes message 1612 into an index, a list of player ids and a list of strings, with each list
 * read by its own NetUtils loop.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class RequestHeadUrlMsg_1612
	{
		public uint index = 0;
		public List<ulong> pid;
		public List<string> sc_head_url;
		
		
		public RequestHeadUrlMsg_1612()
		{
		}
		
		public RequestHeadUrlMsg_1612(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1612;
		}
		
		/// <summary>
		/// The id list is read in full before the string list begins, and ToString reports the two
		/// counts separately.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			index = NetUtils.ReadUInt(msdata);
			pid = NetUtils.ReadLoopULong(msdata);
			sc_head_url = NetUtils.ReadLoopString(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1612 :  index = " + index + " pid.Count = " + pid.Count + " sc_head_url.Count = " + sc_head_url.Count);
		}
	}
}
