/*
 * Sends message 3000 with a uint gift id followed by a ulong recipient id, and message 3001 with a
 * single ulong, each through the NetUtils writers and NetUtils.Send.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class GiftModule_30
{
	public static void Send_3000(MemoryStream msdata, uint gift_id, ulong recv_pid)
	{
		NetUtils.WriteUInt(msdata, gift_id);
		NetUtils.WriteULong(msdata, recv_pid);
		NetUtils.Send(msdata, 3000);
	}


	public static void Send_3001(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 3001);
	}
}
}
