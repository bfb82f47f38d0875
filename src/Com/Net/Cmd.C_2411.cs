/*
 * Decodes the reply to changing a team declaration, message 2411: one unsigned result byte.
 */
using System.IO;

///修改战队宣言-2411
namespace Com.Net
{
	public class ChangeTeamDeclarationMsg_2411
	{
		#region 成员
		public byte sc_result = 0;
		#endregion

		public ChangeTeamDeclarationMsg_2411()
		{
		}

		public ChangeTeamDeclarationMsg_2411(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2411;
		}

		public void Read(MemoryStream msdata)
		{
			// The only value taken in Read, so the body is this one byte.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2411 :  " + "sc_result = " + sc_result;
		}

	}
}
