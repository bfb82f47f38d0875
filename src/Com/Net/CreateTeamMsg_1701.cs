/*
 * Decodes message 1701, whose body is a single unsigned byte kept in sc_result.
 */
using System.IO;


namespace Com.Net
{
	public class CreateTeamMsg_1701
	{
		public byte sc_result = 0;
		
		
		public CreateTeamMsg_1701()
		{
		}
		
		public CreateTeamMsg_1701(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1701;
		}
		
		/// <summary>
		/// If an instance is built with the default constructor and Read is never called, sc_result
		/// stays 0.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1701 :  sc_result = " + sc_result);
		}
	}
}
