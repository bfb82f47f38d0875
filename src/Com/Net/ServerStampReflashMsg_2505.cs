/*
 * Decodes message 2505 into two unsigned integers, sc_stamp_id and sc_disp_tick, and then two
 * signed shorts, sc_show_x and sc_show_y. The four Read calls must stay in this order, since each
 * starts where the previous one left the stream.
 */
using System.IO;

namespace Com.Net
 {
	public class ServerStampReflashMsg_2505
	{
		public uint sc_stamp_id = 0;
		public uint sc_disp_tick = 0;
		public short sc_show_x = 0;
		public short sc_show_y = 0;

		public ServerStampReflashMsg_2505(){}

		public ServerStampReflashMsg_2505(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2505;
		}

		public void Read(MemoryStream msdata)
		{
			sc_stamp_id = NetUtils.ReadUInt(msdata);
			sc_disp_tick = NetUtils.ReadUInt(msdata);
			sc_show_x = NetUtils.ReadShort(msdata);
			sc_show_y = NetUtils.ReadShort(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2505 : " + " sc_stamp_id = " + sc_stamp_id + " sc_disp_tick = " + sc_disp_tick + " sc_show_x = " + sc_show_x + " sc_show_y = " + sc_show_y;
		}
	}
}
