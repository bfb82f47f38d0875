/*
 * Decodes message 2513, whose body is one list of unsigned integers read by NetUtils.ReadLoopUInt,
 * the same helper message 2500 uses for its second list.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class StampExchangeInfoMsg_2513
	{
		public List<uint> sc_exchanges = null;

		public StampExchangeInfoMsg_2513(){}

		public StampExchangeInfoMsg_2513(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2513;
		}

		public void Read(MemoryStream msdata)
		{
			sc_exchanges = NetUtils.ReadLoopUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2513 : " + " sc_exchanges.Count = " + sc_exchanges.Count;
		}
	}
}
