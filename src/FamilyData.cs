/*
 * Holds one family's details and fills them from three network records through the SetData
 * overloads. The full show-info message sets every property. The two search-result forms set only
 * a summary subset and leave the other properties at their earlier values.
 */
using System.Collections.Generic;

public class FamilyData
{
    public ulong fid
    {
        get; set;
    }
    public uint position
    {
        get; set;
    }
    public string name
    {
        get; set;
    }
    public string lastName
    {
        get; set;
    }
    public uint level
    {
        get; set;
    }
    public int flag
    {
        get; set;
    }
    public uint totalCup
    {
        get; set;
    }
    public uint curCup
    {
        get; set;
    }
    public uint cupRank
    {
        get; set;
    }
    public string declaration
    {
        get; set;
    }
    public uint memberNum
    {
        get; set;
    }
    public uint fansNum
    {
        get; set;
    }
    public List<ulong> majorMembers = new List<ulong>();
    public uint isFocus
    {
        get; set;
    }

    /// <summary>
    /// Copies every field of the full info message; it is the only overload that writes lastName,
    /// totalCup, declaration, majorMembers and isFocus.
    /// </summary>
    public void SetData(Com.Net.ShowGuildInfoMsg_1920 msg)
    {
        fid = msg.guild_id;
        position = msg.sc_position;
        name = msg.sc_name;
        lastName = msg.sc_last_name;
        level = msg.sc_level;
        flag = msg.sc_flag;
        totalCup = msg.sc_total_cup;
        curCup = msg.sc_cur_cup;
        cupRank = msg.sc_cup_rank;
        declaration = msg.sc_declaration;
        memberNum = msg.sc_member_num;
        fansNum = msg.sc_fans_num;
        // Replaces the list created at construction with whatever the message supplies, rather
        // than adding to it.
        majorMembers = msg.sc_major_members;
        isFocus = msg.sc_focus_flag;
    }

    /// <summary>
    /// Fills the summary fields: the id comes from the outer message, while the rest are read from
    /// its nested sc_guild_info record.
    /// </summary>
    public void SetData(Com.Net.FindGuildMsg_1924 msg)
    {
        var data = msg.sc_guild_info;
        fid = msg.guild_id;
        position = data.position;
        name = data.name;
        level = data.level;
        flag = data.flag;
        memberNum = data.member_num;
        fansNum = data.fans_num;
        curCup = data.cur_cup;
        cupRank = data.cup_rank;
    }

    public void SetData(Com.Net.PFindGuildInfo info)
    {
        fid = info.guild_id;
        position = info.position;
        name = info.name;
        level = info.level;
        flag = info.flag;
        memberNum = info.member_num;
        fansNum = info.fans_num;
        curCup = info.cur_cup;
        cupRank = info.cup_rank;
    }
}
