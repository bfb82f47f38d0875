/*
 * Decodes message 1711, whose body is a list of PTeamApplyPlayer entries built by
 * PTeamApplyPlayer.ReadLoop.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class ShowApplyJoinListMsg_1711
	{
		public List<PTeamApplyPlayer> sc_apply_list;
		
		
		public ShowApplyJoinListMsg_1711()
		{
		}
		
		public ShowApplyJoinListMsg_1711(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1711;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_apply_list = PTeamApplyPlayer.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_apply_list is null until Read runs, so Read must come first.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1711 :  sc_apply_list.Count = " + sc_apply_list.Count);
		}
	}
}
