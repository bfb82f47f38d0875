/*
 * Sends messages 9800 to 9802 by writing each argument into msdata with the NetUtils writer for
 * its type, in parameter order, then calling NetUtils.Send with the message number.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class FcgiModule_98
{
	public static void Send_9800(MemoryStream msdata, byte cs_type, string cs_voice)
	{
		NetUtils.WriteUByte(msdata, cs_type);
		NetUtils.WriteString(msdata, cs_voice);
		NetUtils.Send(msdata, 9800);
	}


	public static void Send_9801(MemoryStream msdata, string cs_voice_uid)
	{
		NetUtils.WriteString(msdata, cs_voice_uid);
		NetUtils.Send(msdata, 9801);
	}


	/// <summary>
	/// Six fields in parameter order: a byte, a ulong, a string, a uint and two strings. The three
	/// strings are told apart only by position.
	/// </summary>
	public static void Send_9802(MemoryStream msdata, byte cs_md5_check_result, ulong cs_uid, string cs_order_id, uint cs_amount, string cs_order_status, string cs_callback_info)
	{
		NetUtils.WriteUByte(msdata, cs_md5_check_result);
		NetUtils.WriteULong(msdata, cs_uid);
		NetUtils.WriteString(msdata, cs_order_id);
		NetUtils.WriteUInt(msdata, cs_amount);
		NetUtils.WriteString(msdata, cs_order_status);
		NetUtils.WriteString(msdata, cs_callback_info);
		NetUtils.Send(msdata, 9802);
	}
}
}
