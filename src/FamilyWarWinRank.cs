/*
 * One player's entry in the family war win ranking, built by FamilyWarModel.GetFamilyWinRank from
 * a PGuildWarPlayerRank. It carries the player and family ids and names, the position, the rank
 * and the win count.
 */
using System;
using Com.Net;
using UnityEngine;

public class FamilyWarWinRank
{
    private UInt64 _pid;
    public UInt64 pid
    {
        get { return _pid; }
        set { _pid = value; }
    }
    private UInt64 _fid;
    public UInt64 fid
    {
        get { return _fid; }
        set { _fid = value; }
    }
    private String _name;
    public String name
    {
        get { return _name; }
        set { _name = value; }
    }
    private String _fname;
    public String fname
    {
        get { return _fname; }
        set { _fname = value; }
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
    private Int32 _rank;
    public Int32 rank
    {
        get { return _rank; }
        set { _rank = value; }
    }
    private Int32 _win;
    public Int32 win
    {
        get { return _win; }
        set { _win = value; }
    }


    /// <summary>
    /// Copies the message fields one by one: fid comes from guild_id, fname from guild_name and win
    /// from win_count.
    /// </summary>
    public void SetData(PGuildWarPlayerRank info)
    {
        pid = info.pid;
        fid = info.guild_id;
        name = info.name;
        fname = info.guild_name;
        position = info.position;
        rank = info.rank;
        win = info.win_count;
    }

}
