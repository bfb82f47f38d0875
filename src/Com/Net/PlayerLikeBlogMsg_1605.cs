/*
 * Decodes message 1605 into two strings, a blog id followed by a like type.
 */
using System.IO;


namespace Com.Net
{
	public class PlayerLikeBlogMsg_1605
	{
		public string blog_id = "";
		public string like_type = "";
		
		
		public PlayerLikeBlogMsg_1605()
		{
		}
		
		public PlayerLikeBlogMsg_1605(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1605;
		}
		
		/// <summary>
		/// Both fields are strings, so their types cannot show which comes first; swapping these
		/// lines would not fail but would silently swap the values.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			blog_id = NetUtils.ReadString(msdata);
			like_type = NetUtils.ReadString(msdata);
		}
		
		public override string ToString()
		{
			return "Cmd.C_1605 :  blog_id = " + blog_id + " like_type = " + like_type;
		}
	}
}
