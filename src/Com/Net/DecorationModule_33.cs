/*
 * Sends messages 3300 to 3305. List arguments are serialized by PItemInfo.WriteLoop and scalar
 * ones by the NetUtils writers, and each method ends by passing msdata and its number to
 * NetUtils.Send.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class DecorationModule_33
{
	public static void Send_3300(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 3300);
	}


	public static void Send_3301(MemoryStream msdata, List<PItemInfo> cs_items)
	{
		PItemInfo.WriteLoop(msdata, cs_items);
		NetUtils.Send(msdata, 3301);
	}


	/// <summary>
	/// Same payload shape as Send_3301, a PItemInfo list written by WriteLoop; only the message
	/// number differs.
	/// </summary>
	public static void Send_3302(MemoryStream msdata, List<PItemInfo> cs_items)
	{
		PItemInfo.WriteLoop(msdata, cs_items);
		NetUtils.Send(msdata, 3302);
	}


	public static void Send_3303(MemoryStream msdata, uint cs_formula)
	{
		NetUtils.WriteUInt(msdata, cs_formula);
		NetUtils.Send(msdata, 3303);
	}


	/// <summary>
	/// op_flag is written before cs_formula, both as uint.
	/// </summary>
	public static void Send_3304(MemoryStream msdata, uint op_flag, uint cs_formula)
	{
		NetUtils.WriteUInt(msdata, op_flag);
		NetUtils.WriteUInt(msdata, cs_formula);
		NetUtils.Send(msdata, 3304);
	}


	public static void Send_3305(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 3305);
	}
}
}
