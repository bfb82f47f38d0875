/*
 * Decodes message 1615 into a list of ulong ids produced by NetUtils.ReadLoopULong.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class PlayerRequestRelationMsg_1615
	{
		public List<ulong> sc_focus;
		
		
		public PlayerRequestRelationMsg_1615()
		{
		}
		
		public PlayerRequestRelationMsg_1615(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1615;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_focus = NetUtils.ReadLoopULong(msdata);
		}
		
		/// <summary>
		/// sc_focus is null until Read assigns it, so Read must run before this method.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1615 :  sc_focus.Count = " + sc_focus.Count);
		}
	}
}
