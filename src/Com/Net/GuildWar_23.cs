/*
 * Sends messages 2300 to 2315. Each static method writes its arguments to the caller's msdata
 * through NetUtils and then passes the stream with its number to NetUtils.Send. Several payload
 * shapes match those in CrossTeamModule_28 under different numbers: 2304 mirrors 2802, 2306
 * mirrors 2808 and 2309 mirrors 2812.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class GuildWar_23
{
	public static void Send_2300(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2300);
	}


	public static void Send_2301(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2301);
	}


	/// <summary>
	/// first_num and end_num are both ushort, so each is limited to 0 to 65535, and first_num is
	/// written first.
	/// </summary>
	public static void Send_2302(MemoryStream msdata, ushort first_num, ushort end_num)
	{
		NetUtils.WriteUShort(msdata, first_num);
		NetUtils.WriteUShort(msdata, end_num);
		NetUtils.Send(msdata, 2302);
	}


	public static void Send_2303(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2303);
	}


	public static void Send_2304(MemoryStream msdata, ulong cs_teamer_id)
	{
		NetUtils.WriteULong(msdata, cs_teamer_id);
		NetUtils.Send(msdata, 2304);
	}


	/// <summary>
	/// A single ulong team id; Send_2310 sends the same shape under its own number.
	/// </summary>
	public static void Send_2305(MemoryStream msdata, ulong cs_team_id)
	{
		NetUtils.WriteULong(msdata, cs_team_id);
		NetUtils.Send(msdata, 2305);
	}


	public static void Send_2306(MemoryStream msdata, string cs_name, ulong team_id)
	{
		NetUtils.WriteString(msdata, cs_name);
		NetUtils.WriteULong(msdata, team_id);
		NetUtils.Send(msdata, 2306);
	}


	public static void Send_2307(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2307);
	}


	public static void Send_2308(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2308);
	}


	/// <summary>
	/// A byte type followed by a ulong pid, the same order as Send_2812.
	/// </summary>
	public static void Send_2309(MemoryStream msdata, byte cs_type, ulong cs_pid)
	{
		NetUtils.WriteUByte(msdata, cs_type);
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.Send(msdata, 2309);
	}


	public static void Send_2310(MemoryStream msdata, ulong team_id)
	{
		NetUtils.WriteULong(msdata, team_id);
		NetUtils.Send(msdata, 2310);
	}


	public static void Send_2311(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2311);
	}


	public static void Send_2312(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2312);
	}


	public static void Send_2313(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 2313);
	}


	public static void Send_2314(MemoryStream msdata, byte ui_type)
	{
		NetUtils.WriteUByte(msdata, ui_type);
		NetUtils.Send(msdata, 2314);
	}


	public static void Send_2315(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2315);
	}
}
}
