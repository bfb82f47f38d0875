/*
 * One player's line in a fight result, filled by one of three SetData overloads: for guild war,
 * point fight and Elo fight result entries. Each overload assigns only the fields its message
 * carries, so the other fields keep whatever values they already had.
 */
using System;
using Com.Net;

public class WarResultPlayer
{
    private UInt64 _pid;
    public UInt64 pid
    {
        get { return _pid; }
        set { _pid = value; }
    }
    private String _name;
    public String name
    {
        get { return _name; }
        set { _name = value; }
    }
    private Boolean _isMyFamily;
    public Boolean isMyFamily
    {
        get { return _isMyFamily; }
        set { _isMyFamily = value; }
    }
    private UInt32 _position;
    public UInt32 position
    {
        get { return _position; }
        set { _position = value; }
    }

    private UInt32 _sex;
    public UInt32 sex
    {
        get { return _sex; }
        set { _sex = value; }
    }

    private UInt32 _kill;
    public UInt32 kill
    {
        get { return _kill; }
        set { _kill = value; }
    }

    private UInt32 _score;
    public UInt32 score
    {
        get { return _score; }
        set { _score = value; }
    }

    private UInt32 _dead;
    public UInt32 dead
    {
        get { return _dead; }
        set { _dead = value; }
    }

    private UInt32 _length;
    public UInt32 length
    {
        get { return _length; }
        set { _length = value; }
    }

    private bool _isMvp;
    public bool isMvp
    {
        get { return _isMvp; }
        set { _isMvp = value; }
    }

    private int _scoreChange;
    public int scoreChange
    {
        get { return _scoreChange; }
        set { _scoreChange = value; }
    }

    public void SetData(PGuildWarOverPlayer info)
    {
        pid = info.pid;
        name = info.name;
        position = info.position;
        kill = info.kill_num;
        // The guild war overload sets position but leaves dead, length, isMvp and scoreChange
        // untouched.
        score = info.score;
    }

    public void SetData(PPointOverPlayer info)
    {
        pid = info.pid;
        name = info.name;
        kill = info.kill_num;
        dead = info.dead_num;
        length = info.length;
        score = info.score;
        // isMvp is true only when mvp equals 1; any other value gives false.
        isMvp = (info.mvp == 1);
    }

    public void SetData(PEloOverPlayer info)
    {
        pid = info.pid;
        name = info.name;
        kill = info.kill_num;
        dead = info.dead_num;
        length = info.length;
        // For Elo results, score holds elo_score, and scoreChange is set only by this overload.
        score = info.elo_score;
        isMvp = (info.mvp == 1);
        scoreChange = info.change_value;
    }

}
