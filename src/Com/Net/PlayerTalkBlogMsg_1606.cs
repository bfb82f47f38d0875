/*
 * Decodes message 1606 into two strings, a blog id followed by content text.
 */
using System.IO;


namespace Com.Net
{
	public class PlayerTalkBlogMsg_1606
	{
		public string blog_id = "";
		public string content = "";
		
		
		public PlayerTalkBlogMsg_1606()
		{
		}
		
		public PlayerTalkBlogMsg_1606(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1606;
		}
		
		/// <summary>
		/// Both fields are strings, so reading them in the other order would not fail but would
		/// swap the blog id and the content.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			blog_id = NetUtils.ReadString(msdata);
			content = NetUtils.ReadString(msdata);
		}
		
		/// <summary>
		/// Uses plain concatenation, so the content is printed as received.
		/// </summary>
		public override string ToString()
		{
			return "Cmd.C_1606 :  blog_id = " + blog_id + " content = " + content;
		}
	}
}
