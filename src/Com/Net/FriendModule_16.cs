/*
 * Sends messages 1600 to 1622. Each static method writes its arguments to msdata through the
 * NetUtils writer that matches the type, in parameter order, and finishes with NetUtils.Send and
 * the method's number. Lists of strings and of ulongs go through WriteLoopString and
 * WriteLoopULong. Several numbers, such as 1600, 1601, 1602, 1613, 1618, 1619 and 1620, carry the
 * same single-ulong payload, so only the number tells the receiver which request it is.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class FriendModule_16
{
	public static void Send_1600(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 1600);
	}


	public static void Send_1601(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 1601);
	}


	public static void Send_1602(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 1602);
	}


	public static void Send_1603(MemoryStream msdata, ulong cs_focus)
	{
		NetUtils.WriteULong(msdata, cs_focus);
		NetUtils.Send(msdata, 1603);
	}


	/// <summary>
	/// The content string comes before the pictures list, which is then written whole by
	/// WriteLoopString.
	/// </summary>
	public static void Send_1604(MemoryStream msdata, string content, List<string> pictures)
	{
		NetUtils.WriteString(msdata, content);
		NetUtils.WriteLoopString(msdata, pictures);
		NetUtils.Send(msdata, 1604);
	}


	/// <summary>
	/// Both fields are strings with blog_id first, so swapping the arguments still compiles but
	/// changes what is sent.
	/// </summary>
	public static void Send_1605(MemoryStream msdata, string blog_id, string like_type)
	{
		NetUtils.WriteString(msdata, blog_id);
		NetUtils.WriteString(msdata, like_type);
		NetUtils.Send(msdata, 1605);
	}


	public static void Send_1606(MemoryStream msdata, string blog_id, string content)
	{
		NetUtils.WriteString(msdata, blog_id);
		NetUtils.WriteString(msdata, content);
		NetUtils.Send(msdata, 1606);
	}


	public static void Send_1607(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1607);
	}


	public static void Send_1608(MemoryStream msdata, ulong cs_focus)
	{
		NetUtils.WriteULong(msdata, cs_focus);
		NetUtils.Send(msdata, 1608);
	}


	/// <summary>
	/// A ulong, a string and a byte in that order, with cs_force as the trailing byte.
	/// </summary>
	public static void Send_1609(MemoryStream msdata, ulong cs_pid, string cs_fight_room, byte cs_force)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.WriteString(msdata, cs_fight_room);
		NetUtils.WriteUByte(msdata, cs_force);
		NetUtils.Send(msdata, 1609);
	}


	public static void Send_1610(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1610);
	}


	public static void Send_1611(MemoryStream msdata, string cs_key)
	{
		NetUtils.WriteString(msdata, cs_key);
		NetUtils.Send(msdata, 1611);
	}


	/// <summary>
	/// index is written as a uint ahead of the pid list, and the list itself goes through
	/// WriteLoopULong.
	/// </summary>
	public static void Send_1612(MemoryStream msdata, uint index, List<ulong> pid)
	{
		NetUtils.WriteUInt(msdata, index);
		NetUtils.WriteLoopULong(msdata, pid);
		NetUtils.Send(msdata, 1612);
	}


	public static void Send_1613(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 1613);
	}


	/// <summary>
	/// Four fields: pid, then index and num as two uints, then friend_type as a byte. index and num
	/// share a type and are placed only by position.
	/// </summary>
	public static void Send_1614(MemoryStream msdata, ulong pid, uint index, uint num, byte friend_type)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.WriteUInt(msdata, index);
		NetUtils.WriteUInt(msdata, num);
		NetUtils.WriteUByte(msdata, friend_type);
		NetUtils.Send(msdata, 1614);
	}


	public static void Send_1615(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1615);
	}


	public static void Send_1616(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1616);
	}


	public static void Send_1617(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1617);
	}


	public static void Send_1618(MemoryStream msdata, ulong pid)
	{
		NetUtils.WriteULong(msdata, pid);
		NetUtils.Send(msdata, 1618);
	}


	public static void Send_1619(MemoryStream msdata, ulong cs_pid)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.Send(msdata, 1619);
	}


	public static void Send_1620(MemoryStream msdata, ulong cs_pid)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.Send(msdata, 1620);
	}


	/// <summary>
	/// Carries only the pids list, written by WriteLoopULong. Compare Send_1612, which puts a uint
	/// index ahead of the same kind of list.
	/// </summary>
	public static void Send_1621(MemoryStream msdata, List<ulong> pids)
	{
		NetUtils.WriteLoopULong(msdata, pids);
		NetUtils.Send(msdata, 1621);
	}


	public static void Send_1622(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1622);
	}
}
}
