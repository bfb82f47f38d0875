/*
 * Decodes message 1602 into a player id followed by a list of PBlog entries built by
 * PBlog.ReadLoop.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class PlayerRequestFriendBlogMsg_1602
	{
		public ulong pid = 0;
		public List<PBlog> sc_blog;
		
		
		public PlayerRequestFriendBlogMsg_1602()
		{
		}
		
		public PlayerRequestFriendBlogMsg_1602(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1602;
		}
		
		/// <summary>
		/// The id must be read first so that ReadLoop starts where the list begins.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_blog = PBlog.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_blog is null until Read assigns it, so Read must run before this method.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1602 :  pid = " + pid + " sc_blog.Count = " + sc_blog.Count);
		}
	}
}
