/*
 * Decodes message 2407, whose body is only a list of PPowerTeamApplyPlayer entries. The list stays
 * null until Read has run, and ToString's Count call depends on that.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class ShowApplyListMsg_2407
	{
		public List<PPowerTeamApplyPlayer> sc_apply_list = null;

		public ShowApplyListMsg_2407(){}

		public ShowApplyListMsg_2407(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2407;
		}

		public void Read(MemoryStream msdata)
		{
			sc_apply_list = PPowerTeamApplyPlayer.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2407 : " + " sc_apply_list.Count = " + sc_apply_list.Count;
		}
	}
}
