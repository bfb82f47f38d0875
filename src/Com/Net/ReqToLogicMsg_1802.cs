/*
 * Decodes message 1802 into an address string, a port number and a signed result byte.
 */
using System.IO;


namespace Com.Net
{
	public class ReqToLogicMsg_1802
	{
		public string sc_ip = "";
		public uint sc_port = 0;
		public sbyte sc_result = 0;
		
		
		public ReqToLogicMsg_1802()
		{
		}
		
		public ReqToLogicMsg_1802(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1802;
		}
		
		/// <summary>
		/// The string is read first and the result last; because sc_result is an sbyte, it can be
		/// negative.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_ip = NetUtils.ReadString(msdata);
			sc_port = NetUtils.ReadUInt(msdata);
			sc_result = NetUtils.ReadByte(msdata);
		}
		
		public override string ToString()
		{
			return "Cmd.C_1802 :  sc_ip = " + sc_ip + " sc_port = " + sc_port + " sc_result = " + sc_result;
		}
	}
}
