/*
 * Decodes message 2511 into two unsigned bytes, sc_vote_flag and sc_state, then a list of
 * PVoteResult entries. Here sc_result names that list rather than a status byte, and it is read
 * last.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class VoteInformationMsg_2511
	{
		public List<PVoteResult> sc_result = null;
		public byte sc_vote_flag = 0;
		public byte sc_state = 0;

		public VoteInformationMsg_2511(){}

		public VoteInformationMsg_2511(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2511;
		}

		public void Read(MemoryStream msdata)
		{
			sc_vote_flag = NetUtils.ReadUByte(msdata);
			sc_state = NetUtils.ReadUByte(msdata);
			sc_result = PVoteResult.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2511 : " + " sc_vote_flag = " + sc_vote_flag + " sc_state = " + sc_state + " sc_result.Count = " + sc_result.Count;
		}
	}
}
