/*
 * Decodes message 2807 into two ulong values, team_id and invite_pid, followed by a one-byte
 * sc_result. Read takes them strictly in that order, because each call starts where the previous
 * one left the stream position.
 */
using System.IO;

namespace Com.Net
 {
	public class AnswerInviteRequestMsg_2807
	{
		public ulong team_id = 0;
		public ulong invite_pid = 0;
		public byte sc_result = 0;

		public AnswerInviteRequestMsg_2807(){}

		public AnswerInviteRequestMsg_2807(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2807;
		}

		public void Read(MemoryStream msdata)
		{
			team_id = NetUtils.ReadULong(msdata);
			invite_pid = NetUtils.ReadULong(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2807 : " + " team_id = " + team_id + " invite_pid = " + invite_pid + " sc_result = " + sc_result;
		}
	}
}
