/*
 * Decodes message 1611, whose whole body is one list of PFriendPlayer entries built by
 * PFriendPlayer.ReadLoop.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class PlayerSearchByPidMsg_1611
	{
		public List<PFriendPlayer> sc_infos;
		
		
		public PlayerSearchByPidMsg_1611()
		{
		}
		
		public PlayerSearchByPidMsg_1611(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1611;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_infos = PFriendPlayer.ReadLoop(msdata);
		}
		
		/// <summary>
		/// Reports only the entry count, and sc_infos must already have been set by Read.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1611 :  sc_infos.Count = " + sc_infos.Count);
		}
	}
}
