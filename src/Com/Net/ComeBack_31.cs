/*
 * Sends messages 3100 to 3104 by appending arguments to msdata with the NetUtils writers and then
 * passing the stream and its number to NetUtils.Send. 3101 writes two bytes, type before
 * reward_index, and 3102 writes a single ulong.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class ComeBack_31
{
	public static void Send_3100(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 3100);
	}


	public static void Send_3101(MemoryStream msdata, byte type, byte reward_index)
	{
		NetUtils.WriteUByte(msdata, type);
		NetUtils.WriteUByte(msdata, reward_index);
		NetUtils.Send(msdata, 3101);
	}


	public static void Send_3102(MemoryStream msdata, ulong cs_pid)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.Send(msdata, 3102);
	}


	public static void Send_3103(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 3103);
	}


	public static void Send_3104(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 3104);
	}
}
}
