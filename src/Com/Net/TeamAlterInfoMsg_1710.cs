/*
 * Decodes message 1710 into an unsigned id and a list of strings.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class TeamAlterInfoMsg_1710
	{
		public uint sc_chinese_id = 0;
		public List<string> sc_args;
		
		
		public TeamAlterInfoMsg_1710()
		{
		}
		
		public TeamAlterInfoMsg_1710(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1710;
		}
		
		/// <summary>
		/// The id comes first, and then NetUtils.ReadLoopString reads the string list that fills
		/// sc_args.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			sc_chinese_id = NetUtils.ReadUInt(msdata);
			sc_args = NetUtils.ReadLoopString(msdata);
		}
		
		/// <summary>
		/// sc_args is null until Read runs, so only its count is printed, after Read.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1710 :  sc_chinese_id = " + sc_chinese_id + " sc_args.Count = " + sc_args.Count);
		}
	}
}
