/*
 * Decodes the recent like list, message 2210, whose body is only a list of like items read through
 * PLikeItem.ReadLoop.
 */
using System.Collections.Generic;
using System.IO;

///最近赞列表-2210
namespace Com.Net
{
	public class RecentLikeListMsg_2210
	{
		#region 成员
		public List<PLikeItem> sc_like_list; //点赞列表
		#endregion

		public RecentLikeListMsg_2210()
		{
		}

		public RecentLikeListMsg_2210(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2210;
		}

		public void Read(MemoryStream msdata)
		{
			sc_like_list = PLikeItem.ReadLoop(msdata);
		}

		public override string ToString()
		{
			// Needs Read first; the list is unset until then.
			return "Cmd.C_2210 :  " + "sc_like_list.Count = " + sc_like_list.Count;
		}

	}
}
