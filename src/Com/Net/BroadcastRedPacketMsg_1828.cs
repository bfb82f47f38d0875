/*
 * Decodes message 1828 into three strings (sender name, receiver name and room id), then an id and
 * a gift id.
 */
using System.IO;


namespace Com.Net
{
	public class BroadcastRedPacketMsg_1828
	{
		public string sc_sender_name = "";
		public string sc_receiver_name = "";
		public string sc_roomid = "";
		public ulong sc_pid = 0;
		public uint sc_gift_id = 0;
		
		
		public BroadcastRedPacketMsg_1828()
		{
		}
		
		public BroadcastRedPacketMsg_1828(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1828;
		}
		
		/// <summary>
		/// Each string read must end exactly where the next field begins, so the three strings and
		/// the two numbers have to stay in this order.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_sender_name = NetUtils.ReadString(msdata);
			sc_receiver_name = NetUtils.ReadString(msdata);
			sc_roomid = NetUtils.ReadString(msdata);
			sc_pid = NetUtils.ReadULong(msdata);
			sc_gift_id = NetUtils.ReadUInt(msdata);
		}
		
		/// <summary>
		/// Builds the text by plain concatenation, so the strings are printed exactly as received.
		/// </summary>
		public override string ToString()
		{
			return "Cmd.C_1828 :  sc_sender_name = " + sc_sender_name + " sc_receiver_name = " + sc_receiver_name + " sc_roomid = " + sc_roomid + " sc_pid = " + sc_pid + " sc_gift_id = " + sc_gift_id;
		}
	}
}
