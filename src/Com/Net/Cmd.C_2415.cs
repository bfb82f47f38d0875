/*
 * Decodes the reply to removing a scheduled match, message 2415: the match index byte, then an
 * unsigned result byte.
 */
using System.IO;

///删除约战比赛-2415
namespace Com.Net
{
	public class RemoveCompeteScheduleMsg_2415
	{
		#region 成员
		/// <summary>
		/// A byte, so the index spans 0 to 255.
		/// </summary>
		public byte compete_idx = 0;
		public byte sc_result = 0;
		#endregion

		public RemoveCompeteScheduleMsg_2415()
		{
		}

		public RemoveCompeteScheduleMsg_2415(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2415;
		}

		public void Read(MemoryStream msdata)
		{
			compete_idx = NetUtils.ReadUByte(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2415 :  " + "compete_idx = " + compete_idx + " sc_result = " + sc_result;
		}

	}
}
