/*
 * Message 2304 has an empty body: Read consumes nothing, so receiving the code is the whole
 * signal.
 */
using System.IO;

///队员离开战队-2304
namespace Com.Net
{
	public class DeleteGuildWarTeamerMsg_2304
	{
		#region 成员
		#endregion

		public DeleteGuildWarTeamerMsg_2304()
		{
		}

		public DeleteGuildWarTeamerMsg_2304(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		/// <summary>
		/// Static, so callable without an instance.
		/// </summary>
		public static int GetCode()
		{
			return 2304;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2304 : ";
		}

	}
}
