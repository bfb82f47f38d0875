/*
 * Decodes message 1825 into five public fields (an id, a name, a score, a gender byte and a
 * received-gift total) from the stream that INetData supplies.
 */
using System.IO;


namespace Com.Net
{
	public class AnchorInfoMsg_1825
	{
		public ulong pid = 0;
		public string sc_name = "";
		public uint sc_score = 0;
		public byte sc_gender = 0;
		public ulong sc_recv_gift = 0;
		
		
		public AnchorInfoMsg_1825()
		{
		}
		
		public AnchorInfoMsg_1825(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1825;
		}
		
		/// <summary>
		/// Fields are read in this fixed order, so moving or inserting a line shifts every later
		/// field onto the wrong bytes.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_name = NetUtils.ReadString(msdata);
			sc_score = NetUtils.ReadUInt(msdata);
			sc_gender = NetUtils.ReadUByte(msdata);
			sc_recv_gift = NetUtils.ReadULong(msdata);
		}
		
		public override string ToString()
		{
			return "Cmd.C_1825 :  pid = " + pid + " sc_name = " + sc_name + " sc_score = " + sc_score + " sc_gender = " + sc_gender + " sc_recv_gift = " + sc_recv_gift;
		}
	}
}
