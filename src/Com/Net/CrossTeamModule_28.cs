/*
 * Sends messages 2800 to 2814. Each static method appends its arguments to the caller's stream
 * through NetUtils, then passes the stream with its fixed number to NetUtils.Send. The class keeps
 * no state, and the write order in each method is the field layout of that message.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class CrossTeamModule_28
{
	public static void Send_2800(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2800);
	}


	public static void Send_2801(MemoryStream msdata, byte team_type)
	{
		NetUtils.WriteUByte(msdata, team_type);
		NetUtils.Send(msdata, 2801);
	}


	public static void Send_2802(MemoryStream msdata, ulong cs_teamer_id)
	{
		NetUtils.WriteULong(msdata, cs_teamer_id);
		NetUtils.Send(msdata, 2802);
	}


	public static void Send_2803(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2803);
	}


	/// <summary>
	/// Writes the ulong id and then the byte type. Send_2812 writes the same two kinds of field in
	/// the opposite order, so the two layouts are not interchangeable.
	/// </summary>
	public static void Send_2804(MemoryStream msdata, ulong cs_pid, byte cs_team_type)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.WriteUByte(msdata, cs_team_type);
		NetUtils.Send(msdata, 2804);
	}


	public static void Send_2805(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2805);
	}


	public static void Send_2806(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2806);
	}


	/// <summary>
	/// Five fields in fixed order: the name string, a uint, a byte, and then the two ulong ids
	/// team_id and invite_pid. Those two share a type, so they are distinguished only by position.
	/// </summary>
	public static void Send_2807(MemoryStream msdata, string cs_name, uint cs_model, byte cs_type, ulong team_id, ulong invite_pid)
	{
		NetUtils.WriteString(msdata, cs_name);
		NetUtils.WriteUInt(msdata, cs_model);
		NetUtils.WriteUByte(msdata, cs_type);
		NetUtils.WriteULong(msdata, team_id);
		NetUtils.WriteULong(msdata, invite_pid);
		NetUtils.Send(msdata, 2807);
	}


	/// <summary>
	/// Keeps the name string first and then writes team_id, dropping the three middle fields of
	/// Send_2807.
	/// </summary>
	public static void Send_2808(MemoryStream msdata, string cs_name, ulong team_id)
	{
		NetUtils.WriteString(msdata, cs_name);
		NetUtils.WriteULong(msdata, team_id);
		NetUtils.Send(msdata, 2808);
	}


	public static void Send_2809(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2809);
	}


	public static void Send_2810(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2810);
	}


	public static void Send_2811(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2811);
	}


	public static void Send_2812(MemoryStream msdata, byte cs_type, ulong cs_pid)
	{
		NetUtils.WriteUByte(msdata, cs_type);
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.Send(msdata, 2812);
	}


	public static void Send_2813(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2813);
	}


	public static void Send_2814(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 2814);
	}
}
}
