/*
 * Message 2311 has no fields: Read takes nothing from the stream, so the code alone is the signal.
 */
using System.IO;

///重进地图-2311
namespace Com.Net
{
	public class ReEnterGuildWarRoomMsg_2311
	{
		#region 成员
		#endregion

		public ReEnterGuildWarRoomMsg_2311()
		{
		}

		public ReEnterGuildWarRoomMsg_2311(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2311;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2311 : ";
		}

	}
}
