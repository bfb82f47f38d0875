/*
 * Decodes one page of the like list, message 2206: role id, start index, count, total likes, then
 * the like items, laid out the same way as message 2200.
 */
using System.Collections.Generic;
using System.IO;

///返回近期赞列表-2206
namespace Com.Net
{
	public class RequestLikeListMsg_2206
	{
		#region 成员
		public ulong pid = 0;
		public uint index = 0; //起始位置
		public uint num = 0; //返回数量
		public uint sc_total = 0; //总点赞数
		public List<PLikeItem> sc_like_list; //点赞列表
		#endregion

		public RequestLikeListMsg_2206()
		{
		}

		public RequestLikeListMsg_2206(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2206;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			index = NetUtils.ReadUInt(msdata);
			num = NetUtils.ReadUInt(msdata);
			sc_total = NetUtils.ReadUInt(msdata);
			// Read last, after the three unsigned ints; ToString needs Read to have run, since the
			// list stays null before it.
			sc_like_list = PLikeItem.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2206 :  " + "pid = " + pid + " index = " + index + " num = " + num + " sc_total = " + sc_total + " sc_like_list.Count = " + sc_like_list.Count;
		}

	}
}
