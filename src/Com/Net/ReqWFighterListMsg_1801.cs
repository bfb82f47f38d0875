/*
 * Decodes message 1801 into three single-byte values, an unsigned remaining-seconds count and a
 * list of PWatcherInfo entries. Read fills the scalars first and hands the stream to
 * PWatcherInfo.ReadLoop last, so the list is read right after the count.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class ReqWFighterListMsg_1801
	{
		public byte type = 0;
		public byte sc_guild = 0;
		public byte sc_game = 0;
		public uint sc_ready_remainsec = 0;
		public List<PWatcherInfo> sc_watcherlist;
		
		
		public ReqWFighterListMsg_1801()
		{
		}
		
		public ReqWFighterListMsg_1801(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1801;
		}
		
		public void Read(MemoryStream msdata)
		{
			// The three byte fields are the same type, so their order here alone decides which
			// value lands in which field.
			type = NetUtils.ReadUByte(msdata);
			sc_guild = NetUtils.ReadUByte(msdata);
			sc_game = NetUtils.ReadUByte(msdata);
			sc_ready_remainsec = NetUtils.ReadUInt(msdata);
			sc_watcherlist = PWatcherInfo.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_watcherlist must have been set by Read before this runs.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1801 :  type = " + type + " sc_guild = " + sc_guild + " sc_game = " + sc_game + " sc_ready_remainsec = " + sc_ready_remainsec + " sc_watcherlist.Count = " + sc_watcherlist.Count);
		}
	}
}
