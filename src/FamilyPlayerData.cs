/*
 * Describes one player in family lists, filled by four setters, one for each record type:
 * applicants, invited players, fans and members. Each setter writes only its own subset of
 * properties, and the rest keep whatever value they had before.
 */
using Com.Net;

public class FamilyPlayerData
{
    public ulong pid
    {
        get; set;
    }
    public string name
    {
        get;
        set;
    }
    public int sex
    {
        get;
        set;
    }
    public int allStar
    {
        get; set;
    }
    public int time
    {
        get;
        set;
    }
    public byte job
    {
        get;
        set;
    }
    public int status
    {
        get;
        set;
    }
    public uint weekContribution
    {
        get; set;
    }
    public uint totalContribution
    {
        get; set;
    }
    public bool isFans
    {
        get; set;
    }

    public void SetApplyData(PGuildApplyPlayer data)
    {
        pid = data.pid;
        name = data.name;
        sex = (int)data.gender;
        allStar = (int)data.score;
        time = (int)data.apply_interval;
    }

    public void SetInviteData(PGuildInvitedPlayer data)
    {
        pid = data.id;
        name = data.name;
        sex = (int)data.gender;
        allStar = (int)data.score;
        // Invited players have no interval, so time is set to 0 rather than left at an earlier
        // value.
        time = 0;
    }

    public void SetFamilyFansData(PGuildFansInfo data)
    {
        pid = data.pid;
        name = data.name;
        sex = (int)data.gender;
        allStar = (int)data.score;
        status = data.play_state;
        // Only this setter writes isFans; the other three leave it as it was, which is false on a
        // new object.
        isFans = true;
    }

    public void SetMemberData(PGuildMemberInfo data)
    {
        pid = data.pid;
        name = data.name;
        sex = (int)data.gender;
        allStar = (int)data.score;
        job = data.position;
        status = data.play_state;
        weekContribution = data.week_contribution;
        totalContribution = data.total_contribution;
    }
}
