/*
 * Decodes one page of the message list, message 2200: role id, page start, page size and total
 * count, then the items, all read in that order.
 */
using System.Collections.Generic;
using System.IO;

///请求动态列表-2200
namespace Com.Net
{
	public class GetMessageListMsg_2200
	{
		#region 成员
		public ulong pid = 0;
		public uint index = 0; //其实位置
		public uint num = 0; //返回数量
		public uint sc_total = 0; //总留言数量
		public List<PMessageItem> sc_message_list; //留言列表
		#endregion

		public GetMessageListMsg_2200()
		{
		}

		public GetMessageListMsg_2200(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2200;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			index = NetUtils.ReadUInt(msdata);
			num = NetUtils.ReadUInt(msdata);
			sc_total = NetUtils.ReadUInt(msdata);
			// Read after the three unsigned ints; each Read replaces the list reference with what
			// ReadLoop returns, and ToString needs this to have happened.
			sc_message_list = PMessageItem.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2200 :  " + "pid = " + pid + " index = " + index + " num = " + num + " sc_total = " + sc_total + " sc_message_list.Count = " + sc_message_list.Count;
		}

	}
}
