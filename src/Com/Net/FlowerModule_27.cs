/*
 * Sends messages 2700 to 2704, writing each argument to msdata through NetUtils in parameter order
 * before NetUtils.Send. 2701 and 2703 carry the same single-ulong payload and differ only in
 * number.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class FlowerModule_27
{
	public static void Send_2700(MemoryStream msdata, byte cs_bottom_type, byte cs_flower_type)
	{
		NetUtils.WriteUByte(msdata, cs_bottom_type);
		NetUtils.WriteUByte(msdata, cs_flower_type);
		NetUtils.Send(msdata, 2700);
	}


	public static void Send_2701(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 2701);
	}


	public static void Send_2702(MemoryStream msdata, ulong cs_flower_id)
	{
		NetUtils.WriteULong(msdata, cs_flower_id);
		NetUtils.Send(msdata, 2702);
	}


	public static void Send_2703(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 2703);
	}


	/// <summary>
	/// The op byte comes first, then head_border as a uint.
	/// </summary>
	public static void Send_2704(MemoryStream msdata, byte op, uint head_border)
	{
		NetUtils.WriteUByte(msdata, op);
		NetUtils.WriteUInt(msdata, head_border);
		NetUtils.Send(msdata, 2704);
	}
}
}
