/*
 * Decodes message 1316, a full profile record, by reading scalars, strings and one nested list in
 * a single pass over the stream. The field declarations follow the same order as the reads in
 * Read. ToString prints every scalar and string, but only the size of the season list.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class PersonalCenterInfoMsg_1316
{
	public ulong pid = 0;
	public string sc_head_url = "";
	public uint sc_head_border = 0;
	public string sc_name = "";
	public string sc_signature = "";
	public uint sc_personal_record = 0;
	public uint sc_all_star = 0;
	public byte sc_head_state = 0;
	public uint sc_free_longest = 0;
	public byte sc_gender = 0;
	public byte sc_hide_true_location = 0;
	public string sc_location = "";
	public byte sc_self_constellation = 0;
	public byte sc_love_constellation = 0;
	public byte sc_focus_flag = 0;
	public byte sc_push_flag = 0;
	public ulong sc_total_online_time = 0;
	public ulong sc_champion_num = 0;
	public uint sc_max_kill_num = 0;
	public ulong sc_total_kill_num = 0;
	public string sc_fight_room = "";
	/// <summary>
	/// Unlike the other fields, this list has no initial value, so it stays null until Read fills
	/// it.
	/// </summary>
	public List<PSeasonInfo> sc_season_info_list;
	public ulong sc_guild_id = 0;
	public uint sc_mvp_num = 0;
	public uint sc_recv_gift = 0;
	public uint sc_send_gift = 0;
	public uint sc_member_exp = 0;
	public uint sc_repute_score = 0;
	public uint sc_achievement_score = 0;


	public PersonalCenterInfoMsg_1316()
	{
	}
	
	public PersonalCenterInfoMsg_1316(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1316; }
	
	/// <summary>
	/// The reads are strictly positional: strings, bytes, uints and ulongs are interleaved, and
	/// changing the order or the width of any one of them corrupts every field after it.
	/// </summary>
	public void Read( System.IO.MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		sc_head_url = NetUtils.ReadString(msdata);
		sc_head_border = NetUtils.ReadUInt(msdata);
		sc_name = NetUtils.ReadString(msdata);
		sc_signature = NetUtils.ReadString(msdata);
		sc_personal_record = NetUtils.ReadUInt(msdata);
		sc_all_star = NetUtils.ReadUInt(msdata);
		sc_head_state = NetUtils.ReadUByte(msdata);
		sc_free_longest = NetUtils.ReadUInt(msdata);
		sc_gender = NetUtils.ReadUByte(msdata);
		sc_hide_true_location = NetUtils.ReadUByte(msdata);
		sc_location = NetUtils.ReadString(msdata);
		sc_self_constellation = NetUtils.ReadUByte(msdata);
		sc_love_constellation = NetUtils.ReadUByte(msdata);
		sc_focus_flag = NetUtils.ReadUByte(msdata);
		sc_push_flag = NetUtils.ReadUByte(msdata);
		sc_total_online_time = NetUtils.ReadULong(msdata);
		sc_champion_num = NetUtils.ReadULong(msdata);
		sc_max_kill_num = NetUtils.ReadUInt(msdata);
		sc_total_kill_num = NetUtils.ReadULong(msdata);
		sc_fight_room = NetUtils.ReadString(msdata);
		// The season list sits in the middle of the payload, and the guild id and six uint
		// counters follow it. PSeasonInfo.ReadLoop must therefore consume exactly its own entries
		// for those later reads to line up.
		sc_season_info_list = PSeasonInfo.ReadLoop( msdata);
		sc_guild_id = NetUtils.ReadULong(msdata);
		// In this message the MVP count is unsigned, while PersonGradeUpdateMsg_1308 reads the
		// same kind of value as a signed int.
		sc_mvp_num = NetUtils.ReadUInt(msdata);
		sc_recv_gift = NetUtils.ReadUInt(msdata);
		sc_send_gift = NetUtils.ReadUInt(msdata);
		sc_member_exp = NetUtils.ReadUInt(msdata);
		sc_repute_score = NetUtils.ReadUInt(msdata);
		sc_achievement_score = NetUtils.ReadUInt(msdata);
	}

	/// <summary>
	/// This dereferences sc_season_info_list.Count, so it expects a decoded message rather than one
	/// made with the empty constructor.
	/// </summary>
	public override string ToString(){
		return "Cmd.C_1316 :  pid = " + pid +
			 " sc_head_url = " + sc_head_url +
			 " sc_head_border = " + sc_head_border +
			 " sc_name = " + sc_name +
			 " sc_signature = " + sc_signature +
			 " sc_personal_record = " + sc_personal_record +
			 " sc_all_star = " + sc_all_star +
			 " sc_head_state = " + sc_head_state +
			 " sc_free_longest = " + sc_free_longest +
			 " sc_gender = " + sc_gender +
			 " sc_hide_true_location = " + sc_hide_true_location +
			 " sc_location = " + sc_location +
			 " sc_self_constellation = " + sc_self_constellation +
			 " sc_love_constellation = " + sc_love_constellation +
			 " sc_focus_flag = " + sc_focus_flag +
			 " sc_push_flag = " + sc_push_flag +
			 " sc_total_online_time = " + sc_total_online_time +
			 " sc_champion_num = " + sc_champion_num +
			 " sc_max_kill_num = " + sc_max_kill_num +
			 " sc_total_kill_num = " + sc_total_kill_num +
			 " sc_fight_room = " + sc_fight_room +
			 " sc_season_info_list.Count = "  + sc_season_info_list.Count +
			 " sc_guild_id = " + sc_guild_id +
			 " sc_mvp_num = " + sc_mvp_num +
			 " sc_recv_gift = " + sc_recv_gift +
			 " sc_send_gift = " + sc_send_gift +
			 " sc_member_exp = " + sc_member_exp +
			 " sc_repute_score = " + sc_repute_score +
			 " sc_achievement_score = " + sc_achievement_score+""
			;
	}
}
}
