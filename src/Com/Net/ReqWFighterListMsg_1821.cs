/*
 * Decodes message 1821 into a single list of PWatcherInfo entries, without the leading byte and
 * count fields that message 1801 reads.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class ReqWFighterListMsg_1821
	{
		public List<PWatcherInfo> sc_watcherlist;
		
		
		public ReqWFighterListMsg_1821()
		{
		}
		
		public ReqWFighterListMsg_1821(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1821;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_watcherlist = PWatcherInfo.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_watcherlist is null until Read runs, so Read must come first.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1821 :  sc_watcherlist.Count = " + sc_watcherlist.Count);
		}
	}
}
