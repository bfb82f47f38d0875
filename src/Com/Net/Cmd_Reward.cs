/*
 * Decodes messages with codes 2000 to 2004 from a binary stream into public fields. The INetData
 * constructor parses at once, while the parameterless one leaves defaults. Each Read uses NetUtils
 * readers in a fixed order. PRewardInfo.ReadLoop builds reward lists and NetUtils.ReadLoopUByte
 * builds byte lists, each of which stays null until Read runs.
 */
using System.IO;
using LitJson;

namespace Com.Net
{
public class GetSevenLoginRewardMsg_2004
{
	public byte reward_type = 0;
	/// <summary>
	/// Read with ReadByte as a signed byte, unlike the unsigned result bytes elsewhere, so it
	/// ranges from -128 to 127 and can hold negative results.
	/// </summary>
	public sbyte sc_result = 0;

	public GetSevenLoginRewardMsg_2004()
	{
	}
	
	public GetSevenLoginRewardMsg_2004(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 2004;
	}
	
	public void Read(MemoryStream msdata)
	{
		reward_type = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_2004 :  reward_type = " + reward_type + " sc_result = " + sc_result;
	}
}

public class RequestSevenLoginMsg_2003
{
	public byte sc_signed_days = 0;
	public byte sc_today = 0;
	public byte sc_today_ext = 0;
	public byte sc_day = 0;

	public RequestSevenLoginMsg_2003()
	{
	}
	
	public RequestSevenLoginMsg_2003(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 2003;
	}
	
	public void Read(MemoryStream msdata)
	{
		// Four single unsigned bytes are read in the order signed days, today, today_ext and day.
		// No value depends on another during parsing.
		sc_signed_days = NetUtils.ReadUByte(msdata);
		sc_today = NetUtils.ReadUByte(msdata);
		sc_today_ext = NetUtils.ReadUByte(msdata);
		sc_day = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_2003 :  sc_signed_days = " + sc_signed_days + " sc_today = " + sc_today + " sc_today_ext = " + sc_today_ext + " sc_day = " + sc_day;
	}
}

public class SignInMsg_2001
{
	public byte sign_type = 0;
	public byte date = 0;
	public byte sc_result = 0;
	public System.Collections.Generic.List<PRewardInfo> sc_rewards;

	public SignInMsg_2001()
	{
	}
	
	public SignInMsg_2001(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 2001;
	}
	
	public void Read(MemoryStream msdata)
	{
		// Three bytes come before the reward list. ToString reads sc_rewards.Count, so it must
		// follow a Read.
		sign_type = NetUtils.ReadUByte(msdata);
		date = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
		sc_rewards = PRewardInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_2001 :  sign_type = " + sign_type + " date = " + date + " sc_result = " + sc_result + " sc_rewards.Count = " + sc_rewards.Count;
	}
}

public class SignInfoMsg_2000
{
	public string sc_date = "";
	public uint sc_continues_sign = 0;
	public System.Collections.Generic.List<byte> sc_sign_dates;
	public System.Collections.Generic.List<byte> sc_sign_reward;

	public SignInfoMsg_2000()
	{
	}
	
	public SignInfoMsg_2000(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 2000;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_date = NetUtils.ReadString(msdata);
		sc_continues_sign = NetUtils.ReadUInt(msdata);
		// The two byte lists are read one after the other, so the first list's encoded length
		// decides where the second begins.
		sc_sign_dates = NetUtils.ReadLoopUByte(msdata);
		sc_sign_reward = NetUtils.ReadLoopUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_2000 :  sc_date = " + sc_date + " sc_continues_sign = " + sc_continues_sign + " sc_sign_dates.Count = " + sc_sign_dates.Count + " sc_sign_reward.Count = " + sc_sign_reward.Count;
	}
}

public class SignRewardMsg_2002
{
	public byte box_id = 0;
	public byte sc_result = 0;
	public System.Collections.Generic.List<PRewardInfo> sc_rewards;

	public SignRewardMsg_2002()
	{
	}
	
	public SignRewardMsg_2002(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 2002;
	}
	
	public void Read(MemoryStream msdata)
	{
		// Follows the 2001 layout without its leading type and date bytes: box id, then result,
		// then the reward list.
		box_id = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
		sc_rewards = PRewardInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_2002 :  box_id = " + box_id + " sc_result = " + sc_result + " sc_rewards.Count = " + sc_rewards.Count;
	}
}

}
