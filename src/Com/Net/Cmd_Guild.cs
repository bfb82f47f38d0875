/*
 * Decodes guild-related server messages with codes 1900 to 1936 from binary streams into public
 * fields. Constructing from an INetData hands its memory stream to Read at once, while the
 * parameterless constructor leaves fields at their defaults. Each Read calls NetUtils readers and
 * nested types' Read or ReadLoop in sequence on the same stream, so statement order fixes the byte
 * layout and one misplaced read shifts every later field. Fields without the sc_ prefix are
 * decoded from the stream just like the prefixed ones. ToString prints scalars and list counts, so
 * it needs list fields filled by Read first.
 */
using System.IO;
using LitJson;

namespace Com.Net
{
/// <summary>
/// The action type is read before the result. Both are unsigned single bytes, so each ranges from 0
/// to 255.
/// </summary>
public class AnswerGuildInviteResultMsg_1903
{
	public byte sc_action_type = 0;
	public byte sc_result = 0;

	public AnswerGuildInviteResultMsg_1903()
	{
	}
	
	public AnswerGuildInviteResultMsg_1903(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1903;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_action_type = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1903 :  sc_action_type = " + sc_action_type + " sc_result = " + sc_result;
	}
}

/// <summary>
/// Carries only one result byte. Codes 1908, 1910, 1902, 1901, 1906, 1933 and 1934 share this
/// one-byte shape and differ only in the code they return and print.
/// </summary>
public class ChangeGuildDeclarationMsg_1909
{
	public byte sc_result = 0;

	public ChangeGuildDeclarationMsg_1909()
	{
	}
	
	public ChangeGuildDeclarationMsg_1909(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1909;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1909 :  sc_result = " + sc_result;
	}
}

public class ChangeGuildFlagMsg_1908
{
	public byte sc_result = 0;

	public ChangeGuildFlagMsg_1908()
	{
	}
	
	public ChangeGuildFlagMsg_1908(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1908;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1908 :  sc_result = " + sc_result;
	}
}

public class ChangeGuildNameMsg_1911
{
	public string name = "";
	public byte sc_result = 0;

	public ChangeGuildNameMsg_1911()
	{
	}
	
	public ChangeGuildNameMsg_1911(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1911;
	}
	
	/// <summary>
	/// The name string comes before the result byte, so the result is read only after the whole
	/// string has been taken from the stream.
	/// </summary>
	public void Read(MemoryStream msdata)
	{
		name = NetUtils.ReadString(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1911 :  name = " + name + " sc_result = " + sc_result;
	}
}

public class ChangeMemberPositionMsg_1907
{
	public ulong pid = 0;
	public byte new_position = 0;
	public byte sc_result = 0;

	public ChangeMemberPositionMsg_1907()
	{
	}
	
	public ChangeMemberPositionMsg_1907(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1907;
	}
	
	/// <summary>
	/// Player id, new position and result are read in that order from one stream. Moving the ulong
	/// read would misplace both bytes after it.
	/// </summary>
	public void Read(MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		new_position = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1907 :  pid = " + pid + " new_position = " + new_position + " sc_result = " + sc_result;
	}
}

public class CreateGuildMsg_1900
{
	public byte sc_result = 0;
	public ulong sc_guild_id = 0;

	public CreateGuildMsg_1900()
	{
	}
	
	public CreateGuildMsg_1900(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1900;
	}
	
	/// <summary>
	/// The result byte comes first and the guild id second. This is the reverse of messages here
	/// that lead with an id, so the order must not be aligned with them.
	/// </summary>
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
		sc_guild_id = NetUtils.ReadULong(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1900 :  sc_result = " + sc_result + " sc_guild_id = " + sc_guild_id;
	}
}

public class DeleteFocusFamilyMsg_1934
{
	public byte sc_result = 0;

	public DeleteFocusFamilyMsg_1934()
	{
	}
	
	public DeleteFocusFamilyMsg_1934(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1934;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1934 :  sc_result = " + sc_result;
	}
}

/// <summary>
/// Has no fields. Read takes nothing from the stream and ToString prints only the code prefix, so
/// the code alone carries the message.
/// </summary>
public class EventResponseMsg_1931
{
	

	public EventResponseMsg_1931()
	{
	}
	
	public EventResponseMsg_1931(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1931;
	}
	
	public void Read(MemoryStream msdata)
	{
	}

	public override string ToString()
	{
		return "Cmd.C_1931 : ";
	}
}

public class FindGuildMsg_1924
{
	public ulong guild_id = 0;
	/// <summary>
	/// Created with the object, unlike the list fields, so it is never null. Read fills this same
	/// instance instead of replacing it. ToString does not print its contents.
	/// </summary>
	public PFindGuildInfo sc_guild_info = new PFindGuildInfo();

	public FindGuildMsg_1924()
	{
	}
	
	public FindGuildMsg_1924(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1924;
	}
	
	public void Read(MemoryStream msdata)
	{
		guild_id = NetUtils.ReadULong(msdata);
		// The nested info is parsed from the same stream right after guild_id, so its bytes must
		// follow the id directly.
		sc_guild_info.Read(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1924 :  guild_id = " + guild_id;
	}
}

public class FocusFamilyMsg_1933
{
	public byte sc_result = 0;

	public FocusFamilyMsg_1933()
	{
	}
	
	public FocusFamilyMsg_1933(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1933;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1933 :  sc_result = " + sc_result;
	}
}

/// <summary>
/// The unprefixed fields type, unique_id, index and num lead the payload. The total, the event list
/// and a trailing response flag follow them.
/// </summary>
public class GetEventListMsg_1928
{
	public byte type = 0;
	public ulong unique_id = 0;
	public uint index = 0;
	public uint num = 0;
	public uint sc_total = 0;
	public System.Collections.Generic.List<PEventInfo> sc_events;
	public byte sc_need_response = 0;

	public GetEventListMsg_1928()
	{
	}
	
	public GetEventListMsg_1928(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1928;
	}
	
	public void Read(MemoryStream msdata)
	{
		type = NetUtils.ReadUByte(msdata);
		unique_id = NetUtils.ReadULong(msdata);
		index = NetUtils.ReadUInt(msdata);
		num = NetUtils.ReadUInt(msdata);
		sc_total = NetUtils.ReadUInt(msdata);
		// The list sits mid-payload, so sc_need_response can be read only after ReadLoop has moved
		// the stream past every event entry.
		sc_events = PEventInfo.ReadLoop(msdata);
		sc_need_response = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1928 :  type = " + type + " unique_id = " + unique_id + " index = " + index + " num = " + num + " sc_total = " + sc_total + " sc_need_response = " + sc_need_response + " sc_events.Count = " + sc_events.Count;
	}
}

public class GetFocusFamilyListMsg_1935
{
	public uint index = 0;
	public uint num = 0;
	public uint sc_total = 0;
	public System.Collections.Generic.List<PFindGuildInfo> sc_family_list;

	public GetFocusFamilyListMsg_1935()
	{
	}
	
	public GetFocusFamilyListMsg_1935(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1935;
	}
	
	/// <summary>
	/// index and num come before sc_total, which comes before the list. sc_total is a separate
	/// decoded value, and nothing compares it with the list's Count, which ToString also prints.
	/// </summary>
	public void Read(MemoryStream msdata)
	{
		index = NetUtils.ReadUInt(msdata);
		num = NetUtils.ReadUInt(msdata);
		sc_total = NetUtils.ReadUInt(msdata);
		sc_family_list = PFindGuildInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1935 :  index = " + index + " num = " + num + " sc_total = " + sc_total + " sc_family_list.Count = " + sc_family_list.Count;
	}
}

public class GetNearbyFamilyListMsg_1927
{
	public System.Collections.Generic.List<PNearbyFamily> sc_familys;

	public GetNearbyFamilyListMsg_1927()
	{
	}
	
	public GetNearbyFamilyListMsg_1927(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1927;
	}
	
	public void Read(MemoryStream msdata)
	{
		// The whole payload is this list. Messages 1929, 1926 and 1925 follow the same pattern
		// with their own element type's ReadLoop.
		sc_familys = PNearbyFamily.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1927 :  sc_familys.Count = " + sc_familys.Count;
	}
}

public class GuildSeasonInfoListMsg_1936
{
	public ulong guild_id = 0;
	public System.Collections.Generic.List<PGuildSeasonInfo> sc_season_info_list;

	public GuildSeasonInfoListMsg_1936()
	{
	}
	
	public GuildSeasonInfoListMsg_1936(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1936;
	}
	
	public void Read(MemoryStream msdata)
	{
		guild_id = NetUtils.ReadULong(msdata);
		// The season list follows the guild id on the same stream and is null until Read runs.
		sc_season_info_list = PGuildSeasonInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1936 :  guild_id = " + guild_id + " sc_season_info_list.Count = " + sc_season_info_list.Count;
	}
}

public class HandleApplyJoinMsg_1910
{
	public byte sc_result = 0;

	public HandleApplyJoinMsg_1910()
	{
	}
	
	public HandleApplyJoinMsg_1910(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1910;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1910 :  sc_result = " + sc_result;
	}
}

public class InviteJoinMsg_1902
{
	public byte sc_result = 0;

	public InviteJoinMsg_1902()
	{
	}
	
	public InviteJoinMsg_1902(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1902;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1902 :  sc_result = " + sc_result;
	}
}

public class JoinGuildMsg_1901
{
	public byte sc_result = 0;

	public JoinGuildMsg_1901()
	{
	}
	
	public JoinGuildMsg_1901(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1901;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1901 :  sc_result = " + sc_result;
	}
}

public class LeaveGuildMsg_1906
{
	public byte sc_result = 0;

	public LeaveGuildMsg_1906()
	{
	}
	
	public LeaveGuildMsg_1906(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1906;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1906 :  sc_result = " + sc_result;
	}
}

public class NoticeClientMsg_1929
{
	public System.Collections.Generic.List<PRedPointInfo> sc_notices;

	public NoticeClientMsg_1929()
	{
	}
	
	public NoticeClientMsg_1929(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1929;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_notices = PRedPointInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1929 :  sc_notices.Count = " + sc_notices.Count;
	}
}

public class ShowApplyListMsg_1926
{
	public System.Collections.Generic.List<PGuildApplyPlayer> sc_apply_list;

	public ShowApplyListMsg_1926()
	{
	}
	
	public ShowApplyListMsg_1926(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1926;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_apply_list = PGuildApplyPlayer.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1926 :  sc_apply_list.Count = " + sc_apply_list.Count;
	}
}

public class ShowFriendsGuildMsg_1925
{
	public System.Collections.Generic.List<PFriendGuildInfo> sc_guild_list;

	public ShowFriendsGuildMsg_1925()
	{
	}
	
	public ShowFriendsGuildMsg_1925(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1925;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_guild_list = PFriendGuildInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1925 :  sc_guild_list.Count = " + sc_guild_list.Count;
	}
}

public class ShowGuildFansListMsg_1921
{
	public ulong guild_id = 0;
	public uint index = 0;
	public uint num = 0;
	public uint sc_total = 0;
	public System.Collections.Generic.List<PGuildFansInfo> sc_fans_list;

	public ShowGuildFansListMsg_1921()
	{
	}
	
	public ShowGuildFansListMsg_1921(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1921;
	}
	
	/// <summary>
	/// The paging values index and num and the count sc_total are read before the fan list. The
	/// list's own Count is what actually arrived, and it is not checked against sc_total or num.
	/// </summary>
	public void Read(MemoryStream msdata)
	{
		guild_id = NetUtils.ReadULong(msdata);
		index = NetUtils.ReadUInt(msdata);
		num = NetUtils.ReadUInt(msdata);
		sc_total = NetUtils.ReadUInt(msdata);
		sc_fans_list = PGuildFansInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1921 :  guild_id = " + guild_id + " index = " + index + " num = " + num + " sc_total = " + sc_total + " sc_fans_list.Count = " + sc_fans_list.Count;
	}
}

/// <summary>
/// Has the largest layout in this file: fourteen fields mixing ulong, ushort, byte and uint values,
/// three strings and a ulong list, all read in declaration order.
/// </summary>
public class ShowGuildInfoMsg_1920
{
	public ulong guild_id = 0;
	public byte sc_position = 0;
	public string sc_name = "";
	public string sc_last_name = "";
	public ushort sc_level = 0;
	public byte sc_flag = 0;
	public uint sc_total_cup = 0;
	public uint sc_cur_cup = 0;
	/// <summary>
	/// A single unsigned byte, so ranks above 255 cannot be carried.
	/// </summary>
	public byte sc_cup_rank = 0;
	public string sc_declaration = "";
	public uint sc_member_num = 0;
	public System.Collections.Generic.List<ulong> sc_major_members;
	public uint sc_fans_num = 0;
	public byte sc_focus_flag = 0;

	public ShowGuildInfoMsg_1920()
	{
	}
	
	public ShowGuildInfoMsg_1920(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1920;
	}
	
	public void Read(MemoryStream msdata)
	{
		guild_id = NetUtils.ReadULong(msdata);
		sc_position = NetUtils.ReadUByte(msdata);
		sc_name = NetUtils.ReadString(msdata);
		sc_last_name = NetUtils.ReadString(msdata);
		sc_level = NetUtils.ReadUShort(msdata);
		sc_flag = NetUtils.ReadUByte(msdata);
		sc_total_cup = NetUtils.ReadUInt(msdata);
		sc_cur_cup = NetUtils.ReadUInt(msdata);
		sc_cup_rank = NetUtils.ReadUByte(msdata);
		sc_declaration = NetUtils.ReadString(msdata);
		sc_member_num = NetUtils.ReadUInt(msdata);
		// This list sits between sc_member_num and sc_fans_num, so its encoded length decides
		// where sc_fans_num begins. Its Count is not compared with sc_member_num.
		sc_major_members = NetUtils.ReadLoopULong(msdata);
		sc_fans_num = NetUtils.ReadUInt(msdata);
		sc_focus_flag = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		// Lists appear only as their Count, so this throws unless Read has already filled
		// sc_major_members.
		return "Cmd.C_1920 :  guild_id = " + guild_id + " sc_position = " + sc_position + " sc_name = " + sc_name + " sc_last_name = " + sc_last_name + " sc_level = " + sc_level + " sc_flag = " + sc_flag + " sc_total_cup = " + sc_total_cup + " sc_cur_cup = " + sc_cur_cup + " sc_cup_rank = " + sc_cup_rank + " sc_declaration = " + sc_declaration + " sc_member_num = " + sc_member_num + " sc_major_members.Count = " + sc_major_members.Count + " sc_fans_num = " + sc_fans_num + " sc_focus_flag = " + sc_focus_flag;
	}
}

public class ShowGuildInviteListMsg_1930
{
	public ulong pid = 0;
	public System.Collections.Generic.List<PGuildInvitedPlayer> sc_list;

	public ShowGuildInviteListMsg_1930()
	{
	}
	
	public ShowGuildInviteListMsg_1930(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1930;
	}
	
	public void Read(MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		// pid is read before the invited list. The list field stays null on an instance that was
		// never read.
		sc_list = PGuildInvitedPlayer.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1930 :  pid = " + pid + " sc_list.Count = " + sc_list.Count;
	}
}

public class ShowGuildMemberListMsg_1923
{
	public ulong guild_id = 0;
	public System.Collections.Generic.List<PGuildMemberInfo> sc_member_list;

	public ShowGuildMemberListMsg_1923()
	{
	}
	
	public ShowGuildMemberListMsg_1923(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1923;
	}
	
	public void Read(MemoryStream msdata)
	{
		guild_id = NetUtils.ReadULong(msdata);
		sc_member_list = PGuildMemberInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1923 :  guild_id = " + guild_id + " sc_member_list.Count = " + sc_member_list.Count;
	}
}

public class ShowGuildMembersInfoMsg_1922
{
	public ulong guild_id = 0;
	public uint sc_online_member_num = 0;
	public uint sc_member_num = 0;

	public ShowGuildMembersInfoMsg_1922()
	{
	}
	
	public ShowGuildMembersInfoMsg_1922(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1922;
	}
	
	public void Read(MemoryStream msdata)
	{
		// The online count is read before the total member count. Parsing does not require the
		// first to be at most the second.
		guild_id = NetUtils.ReadULong(msdata);
		sc_online_member_num = NetUtils.ReadUInt(msdata);
		sc_member_num = NetUtils.ReadUInt(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1922 :  guild_id = " + guild_id + " sc_online_member_num = " + sc_online_member_num + " sc_member_num = " + sc_member_num;
	}
}

public class ShowPlayerGuildInfoMsg_1932
{
	public ulong pid = 0;
	public ulong sc_guild_id = 0;
	public byte sc_position = 0;
	public string sc_name = "";
	public byte sc_flag = 0;

	public ShowPlayerGuildInfoMsg_1932()
	{
	}
	
	public ShowPlayerGuildInfoMsg_1932(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1932;
	}
	
	public void Read(MemoryStream msdata)
	{
		// Two ulong ids lead the payload, pid first and then sc_guild_id. Because they are the
		// same size, swapping the reads would still parse but would yield each other's values.
		pid = NetUtils.ReadULong(msdata);
		sc_guild_id = NetUtils.ReadULong(msdata);
		sc_position = NetUtils.ReadUByte(msdata);
		sc_name = NetUtils.ReadString(msdata);
		sc_flag = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1932 :  pid = " + pid + " sc_guild_id = " + sc_guild_id + " sc_position = " + sc_position + " sc_name = " + sc_name + " sc_flag = " + sc_flag;
	}
}

}
