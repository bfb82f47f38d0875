/*
 * Decodes the reply to creating a war team, message 2303, whose body is one unsigned result byte.
 */
using System.IO;

///创建战队-2303
namespace Com.Net
{
	public class CreateGuildWarTeamMsg_2303
	{
		#region 成员
		public byte sc_result = 0;
		#endregion

		public CreateGuildWarTeamMsg_2303()
		{
		}

		public CreateGuildWarTeamMsg_2303(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2303;
		}

		public void Read(MemoryStream msdata)
		{
			// The only field read; nothing after it is taken from the stream.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2303 :  " + "sc_result = " + sc_result;
		}

	}
}
