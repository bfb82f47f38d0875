/*
 * Decodes message 2701: three scalars (pid, sc_state, sc_last_req_tick) come first, and then a
 * nested PFlowerInfo reads its own fields from the same stream.
 */
using System.IO;

namespace Com.Net
 {
	public class RequestFlowerStateMsg_2701
	{
		public ulong pid = 0;
		public uint sc_state = 0;
		public uint sc_last_req_tick = 0;
		public PFlowerInfo sc_flower = new PFlowerInfo();

		public RequestFlowerStateMsg_2701(){}

		public RequestFlowerStateMsg_2701(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2701;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_state = NetUtils.ReadUInt(msdata);
			sc_last_req_tick = NetUtils.ReadUInt(msdata);
			// sc_flower is created together with the object and filled in place by its own Read.
			// ToString leaves it out.
			sc_flower.Read(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2701 : " + " pid = " + pid + " sc_state = " + sc_state + " sc_last_req_tick = " + sc_last_req_tick;
		}
	}
}
