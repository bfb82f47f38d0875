/*
 * Decodes message 1814 into a list of PWatcherInfo entries built by PWatcherInfo.ReadLoop;
 * messages 1801, 1805 and 1821 use the same element type.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class ReqFightersInfoMsg_1814
	{
		public List<PWatcherInfo> sc_fighterlist;
		
		
		public ReqFightersInfoMsg_1814()
		{
		}
		
		public ReqFightersInfoMsg_1814(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1814;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_fighterlist = PWatcherInfo.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_fighterlist is null until Read runs, so Read must come first.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1814 :  sc_fighterlist.Count = " + sc_fighterlist.Count);
		}
	}
}
