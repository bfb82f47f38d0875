/*
 * Decodes message 1827 into an unsigned id, a one-byte result and two unsigned counts, read in
 * that order.
 */
using System.IO;


namespace Com.Net
{
	public class C2SOpenRedPacketMsg_1827
	{
		public uint id = 0;
		public byte sc_result = 0;
		public uint sc_ballon = 0;
		public uint sc_candy = 0;
		
		
		public C2SOpenRedPacketMsg_1827()
		{
		}
		
		public C2SOpenRedPacketMsg_1827(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1827;
		}
		
		/// <summary>
		/// sc_result is a single byte between uint fields, so reading it with a wider reader would
		/// shift both sc_ballon and sc_candy.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			id = NetUtils.ReadUInt(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
			sc_ballon = NetUtils.ReadUInt(msdata);
			sc_candy = NetUtils.ReadUInt(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1827 :  id = " + id + " sc_result = " + sc_result + " sc_ballon = " + sc_ballon + " sc_candy = " + sc_candy);
		}
	}
}
