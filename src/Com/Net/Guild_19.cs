/*
 * Sends messages numbered from 1900 to 1936. Each static method appends its arguments to msdata
 * with the NetUtils writer for the type, in parameter order, then passes the stream and its number
 * to NetUtils.Send, and the class holds no state. A recurring shape is a ulong id followed by
 * index and num as two uints. Send_1921 uses it, Send_1928 extends it with a leading byte type,
 * and Send_1935 sends index and num alone.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class Guild_19
{
	/// <summary>
	/// The name string comes first, then cs_flag and cs_cost_type as two bytes that are placed only
	/// by position.
	/// </summary>
	public static void Send_1900(MemoryStream msdata, string cs_name, byte cs_flag, byte cs_cost_type)
	{
		NetUtils.WriteString(msdata, cs_name);
		NetUtils.WriteUByte(msdata, cs_flag);
		NetUtils.WriteUByte(msdata, cs_cost_type);
		NetUtils.Send(msdata, 1900);
	}


	public static void Send_1901(MemoryStream msdata, ulong cs_guild_id)
	{
		NetUtils.WriteULong(msdata, cs_guild_id);
		NetUtils.Send(msdata, 1901);
	}


	public static void Send_1902(MemoryStream msdata, ulong cs_pid)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.Send(msdata, 1902);
	}


	public static void Send_1903(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1903);
	}


	public static void Send_1906(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1906);
	}


	/// <summary>
	/// The ulong pid comes first, then new_position as one byte.
	/// </summary>
	public static void Send_1907(MemoryStream msdata, ulong pid, byte new_position)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.WriteUByte(msdata, new_position);
		NetUtils.Send(msdata, 1907);
	}


	public static void Send_1908(MemoryStream msdata, byte cs_flag)
	{
		NetUtils.WriteUByte(msdata, cs_flag);
		NetUtils.Send(msdata, 1908);
	}


	public static void Send_1909(MemoryStream msdata, string cs_declaration)
	{
		NetUtils.WriteString(msdata, cs_declaration);
		NetUtils.Send(msdata, 1909);
	}


	/// <summary>
	/// A byte and then a ulong, the reverse of Send_1907's ulong-then-byte order.
	/// </summary>
	public static void Send_1910(MemoryStream msdata, byte cs_type, ulong cs_pid)
	{
		NetUtils.WriteUByte(msdata, cs_type);
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.Send(msdata, 1910);
	}


	public static void Send_1911(MemoryStream msdata, string name)
	{
		NetUtils.WriteString(msdata, name);
		NetUtils.Send(msdata, 1911);
	}


	public static void Send_1920(MemoryStream msdata, ulong guild_id)
	{
		NetUtils.WriteULong(msdata, guild_id);
		NetUtils.Send(msdata, 1920);
	}


	/// <summary>
	/// guild_id as a ulong, then index and num as uints. Swapping index and num still compiles but
	/// changes the request.
	/// </summary>
	public static void Send_1921(MemoryStream msdata, ulong guild_id, uint index, uint num)
	{
		NetUtils.WriteULong(msdata, guild_id);
		NetUtils.WriteUInt(msdata, index);
		NetUtils.WriteUInt(msdata, num);
		NetUtils.Send(msdata, 1921);
	}


	/// <summary>
	/// Send_1920, Send_1922, Send_1923, Send_1924 and Send_1936 all carry one ulong guild_id; only
	/// the number differs.
	/// </summary>
	public static void Send_1922(MemoryStream msdata, ulong guild_id)
	{
		NetUtils.WriteULong(msdata, guild_id);
		NetUtils.Send(msdata, 1922);
	}


	public static void Send_1923(MemoryStream msdata, ulong guild_id)
	{
		NetUtils.WriteULong(msdata, guild_id);
		NetUtils.Send(msdata, 1923);
	}


	public static void Send_1924(MemoryStream msdata, ulong guild_id)
	{
		NetUtils.WriteULong(msdata, guild_id);
		NetUtils.Send(msdata, 1924);
	}


	public static void Send_1925(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1925);
	}


	public static void Send_1926(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1926);
	}


	public static void Send_1927(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1927);
	}


	/// <summary>
	/// Four fields: a byte type, a ulong unique_id, then uint index and uint num.
	/// </summary>
	public static void Send_1928(MemoryStream msdata, byte type, ulong unique_id, uint index, uint num)
	{
		NetUtils.WriteUByte(msdata, type);
		NetUtils.WriteULong(msdata, unique_id);
		NetUtils.WriteUInt(msdata, index);
		NetUtils.WriteUInt(msdata, num);
		NetUtils.Send(msdata, 1928);
	}


	public static void Send_1929(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1929);
	}


	public static void Send_1930(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 1930);
	}


	/// <summary>
	/// Bytes sit at both ends, cs_type first and cs_op last, with a ulong and a uint between them.
	/// </summary>
	public static void Send_1931(MemoryStream msdata, byte cs_type, ulong cs_unique_id, uint cs_event_id, byte cs_op)
	{
		NetUtils.WriteUByte(msdata, cs_type);
		NetUtils.WriteULong(msdata, cs_unique_id);
		NetUtils.WriteUInt(msdata, cs_event_id);
		NetUtils.WriteUByte(msdata, cs_op);
		NetUtils.Send(msdata, 1931);
	}


	public static void Send_1932(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 1932);
	}


	/// <summary>
	/// A single ulong id, the same layout that Send_1934 sends under a different number.
	/// </summary>
	public static void Send_1933(MemoryStream msdata, ulong cs_family_id)
	{
		NetUtils.WriteULong(msdata, cs_family_id);
		NetUtils.Send(msdata, 1933);
	}


	public static void Send_1934(MemoryStream msdata, ulong cs_family_id)
	{
		NetUtils.WriteULong(msdata, cs_family_id);
		NetUtils.Send(msdata, 1934);
	}


	public static void Send_1935(MemoryStream msdata, uint index, uint num)
	{
		NetUtils.WriteUInt(msdata, index);
		NetUtils.WriteUInt(msdata, num);
		NetUtils.Send(msdata, 1935);
	}


	public static void Send_1936(MemoryStream msdata, ulong guild_id)
	{
		NetUtils.WriteULong(msdata, guild_id);
		NetUtils.Send(msdata, 1936);
	}
}
}
