/*
 * Decodes message 1700 into a leader id and a list of PTeamerInformation entries, the same type
 * that ReceiveInviteMsg_1706 reads as a single entry.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class TeamInformationMsg_1700
	{
		public ulong sc_leader = 0;
		public List<PTeamerInformation> sc_teamer;
		
		
		public TeamInformationMsg_1700()
		{
		}
		
		public TeamInformationMsg_1700(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1700;
		}
		
		/// <summary>
		/// The leader id is read before the list, and ReadLoop consumes the remaining team entries.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_leader = NetUtils.ReadULong(msdata);
			sc_teamer = PTeamerInformation.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_teamer is null until Read assigns it.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1700 :  sc_leader = " + sc_leader + " sc_teamer.Count = " + sc_teamer.Count);
		}
	}
}
