/*
 * Decodes a power team tip, message 2419: a tip type byte, a text id, then a list of string
 * arguments.
 */
using System.Collections.Generic;
using System.IO;

///家族战需要弹出的提示-2419
namespace Com.Net
{
	public class GetPowerTeamTipsMsg_2419
	{
		#region 成员
		public byte sc_type = 0; //弹出提示类型（enum_powerteam_tips）
		public uint sc_chinese_id = 0; //消息中文Id
		public List<string> sc_args;
		#endregion

		public GetPowerTeamTipsMsg_2419()
		{
		}

		public GetPowerTeamTipsMsg_2419(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2419;
		}

		public void Read(MemoryStream msdata)
		{
			sc_type = NetUtils.ReadUByte(msdata);
			sc_chinese_id = NetUtils.ReadUInt(msdata);
			// Read last with ReadLoopString; ToString prints its Count, so it needs Read to have
			// run.
			sc_args = NetUtils.ReadLoopString(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2419 :  " + "sc_type = " + sc_type + " sc_chinese_id = " + sc_chinese_id + " sc_args.Count = " + sc_args.Count;
		}

	}
}
