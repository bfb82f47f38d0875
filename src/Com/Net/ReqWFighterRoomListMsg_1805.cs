/*
 * Decodes message 1805 into a list of PWatcherInfo entries stored as sc_roomlist, using the same
 * reader as the fighter and watcher lists.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class ReqWFighterRoomListMsg_1805
	{
		public List<PWatcherInfo> sc_roomlist;
		
		
		public ReqWFighterRoomListMsg_1805()
		{
		}
		
		public ReqWFighterRoomListMsg_1805(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1805;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_roomlist = PWatcherInfo.ReadLoop(msdata);
		}
		
		/// <summary>
		/// sc_roomlist is null until Read assigns it, so Read must run before this method.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1805 :  sc_roomlist.Count = " + sc_roomlist.Count);
		}
	}
}
