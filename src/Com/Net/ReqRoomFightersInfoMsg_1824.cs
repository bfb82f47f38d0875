/*
 * Decodes message 1824, whose body is only a list of PGameFightRoomTeamInfo entries.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class ReqRoomFightersInfoMsg_1824
	{
		public List<PGameFightRoomTeamInfo> sc_teamlist;
		
		
		public ReqRoomFightersInfoMsg_1824()
		{
		}
		
		public ReqRoomFightersInfoMsg_1824(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1824;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_teamlist = PGameFightRoomTeamInfo.ReadLoop(msdata);
		}
		
		/// <summary>
		/// Reports only the team count, and sc_teamlist must already have been set by Read.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1824 :  sc_teamlist.Count = " + sc_teamlist.Count);
		}
	}
}
