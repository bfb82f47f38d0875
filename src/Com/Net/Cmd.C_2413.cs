/*
 * Message 2413 has no fields: Read leaves the stream untouched, so the code alone is the signal.
 */
using System.IO;

///重进家族之域团大厅-2413
namespace Com.Net
{
	public class ReEnterPowerTeamRoomMsg_2413
	{
		#region 成员
		#endregion

		public ReEnterPowerTeamRoomMsg_2413()
		{
		}

		public ReEnterPowerTeamRoomMsg_2413(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2413;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2413 : ";
		}

	}
}
