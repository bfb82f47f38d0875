/*
 * Decodes message 1621 into a list of player ids followed by a signed result byte.
 */
using System.IO;
using System.Collections.Generic;


namespace Com.Net
{
	public class batchSetCloseFriendMsg_1621
	{
		public List<ulong> pids;
		public sbyte sc_result = 0;
		
		
		public batchSetCloseFriendMsg_1621()
		{
		}
		
		public batchSetCloseFriendMsg_1621(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1621;
		}
		
		/// <summary>
		/// The list comes first, so the result byte is read only after ReadLoopULong has consumed
		/// the whole list; sc_result is an sbyte and can be negative.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pids = NetUtils.ReadLoopULong(msdata);
			sc_result = NetUtils.ReadByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1621 :  pids.Count = " + pids.Count + " sc_result = " + sc_result);
		}
	}
}
