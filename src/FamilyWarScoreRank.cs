/*
 * One family's entry in the war score ranking, copied from a PGuildWarGuildRank entry;
 * FamilyWarModel skips entries whose score is 0.
 */
using System;
using Com.Net;

public class FamilyWarScoreRank
{
    private UInt64 _fid;
    public UInt64 fid
    {
        get { return _fid; }
        set { _fid = value; }
    }
    private String _fname;
    public String fname
    {
        get { return _fname; }
        set { _fname = value; }
    }
    private UInt64 _score;
    public UInt64 score
    {
        get { return _score; }
        set { _score = value; }
    }
    private Int32 _rank;
    public Int32 rank
    {
        get { return _rank; }
        set { _rank = value; }
    }
    private UInt32 _isFailed;
    public UInt32 isFailed
    {
        get { return _isFailed; }
        set { _isFailed = value; }
    }
    private int _flag;
    public int flag
    {
        get { return _flag; }
        set { _flag = value; }
    }
    /// <summary>
    /// Each field is a direct copy, so rank, isFailed and flag keep the raw numbers from the
    /// message.
    /// </summary>
    public void SetData(PGuildWarGuildRank info)
    {
        fid = info.guild_id;
        fname = info.guild_name;
        score = info.war_score;
        rank = info.rank;
        isFailed = info.is_fail;
        flag = info.flag;

    }
}
