/*
 * Decodes message 2601: Read takes the unsigned count sc_total first and then the PGuessRecordInfo
 * list. sc_total is a separate field, and nothing here checks it against
 * sc_guess_record_list.Count.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class GetGuessRecordListMsg_2601
	{
		public List<PGuessRecordInfo> sc_guess_record_list = null;
		public uint sc_total = 0;

		public GetGuessRecordListMsg_2601(){}

		public GetGuessRecordListMsg_2601(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2601;
		}

		public void Read(MemoryStream msdata)
		{
			sc_total = NetUtils.ReadUInt(msdata);
			sc_guess_record_list = PGuessRecordInfo.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2601 : " + " sc_total = " + sc_total + " sc_guess_record_list.Count = " + sc_guess_record_list.Count;
		}
	}
}
