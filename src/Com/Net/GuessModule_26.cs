/*
 * Sends messages 2600 to 2605 by writing arguments to msdata through NetUtils in parameter order
 * and then calling NetUtils.Send with the number.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class GuessModule_26
{
	public static void Send_2600(MemoryStream msdata, byte fight_type, uint index, uint num)
	{
		NetUtils.WriteUByte(msdata, fight_type);
		NetUtils.WriteUInt(msdata, index);
		NetUtils.WriteUInt(msdata, num);
		NetUtils.Send(msdata, 2600);
	}


	/// <summary>
	/// Same byte, uint, uint layout as Send_2600; only the number differs.
	/// </summary>
	public static void Send_2601(MemoryStream msdata, byte fight_type, uint index, uint num)
	{
		NetUtils.WriteUByte(msdata, fight_type);
		NetUtils.WriteUInt(msdata, index);
		NetUtils.WriteUInt(msdata, num);
		NetUtils.Send(msdata, 2601);
	}


	public static void Send_2602(MemoryStream msdata, byte cs_fight_type, ulong cs_pid)
	{
		NetUtils.WriteUByte(msdata, cs_fight_type);
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.Send(msdata, 2602);
	}


	/// <summary>
	/// A byte, a uint, a ulong and a byte, in that order. The two bytes, cs_fight_type and
	/// cs_bet_id, sit at opposite ends of the payload.
	/// </summary>
	public static void Send_2603(MemoryStream msdata, byte cs_fight_type, uint cs_odds, ulong cs_game_pid, byte cs_bet_id)
	{
		NetUtils.WriteUByte(msdata, cs_fight_type);
		NetUtils.WriteUInt(msdata, cs_odds);
		NetUtils.WriteULong(msdata, cs_game_pid);
		NetUtils.WriteUByte(msdata, cs_bet_id);
		NetUtils.Send(msdata, 2603);
	}


	public static void Send_2604(MemoryStream msdata, ulong cs_guess_id)
	{
		NetUtils.WriteULong(msdata, cs_guess_id);
		NetUtils.Send(msdata, 2604);
	}


	public static void Send_2605(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 2605);
	}
}
}
