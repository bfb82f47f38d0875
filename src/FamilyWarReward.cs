/*
 * Holds the player's family war reward from message 2313: guild rank, score, win count and the
 * candy and balloon amounts. FamilyWarModel fills it and then opens FamilyWarRewardView to show
 * it.
 */
using System;
using Com.Net;

public class FamilyWarReward
{
    private UInt64 _pid;
    public UInt64 pid
    {
        get { return _pid; }
        set { _pid = value; }
    }
    private UInt32 _rank;
    public UInt32 rank
    {
        get { return _rank; }
        set { _rank = value; }
    }
    private UInt32 _score;
    public UInt32 score
    {
        get { return _score; }
        set { _score = value; }
    }
    private UInt32 _winCount;
    public UInt32 winCount
    {
        get { return _winCount; }
        set { _winCount = value; }
    }
    private UInt32 _candy;
    public UInt32 candy
    {
        get { return _candy; }
        set { _candy = value; }
    }
    private UInt32 _ballon;
    public UInt32 ballon
    {
        get { return _ballon; }
        set { _ballon = value; }
    }
    
    /// <summary>
    /// Overwrites every field, so the object reflects the latest reward message.
    /// </summary>
    public void SetData(GuildWarRewardMsg_2313 info)
    {
        pid = info.pid;
        rank = info.sc_guild_rank;
        score = info.sc_score;
        winCount = info.sc_win_num;
        candy = info.sc_candy_num;
        ballon = info.sc_ballon_num;
    }

}
