/*
 * Holds one corps row for the list, search and rank views, filled from one of three server message
 * kinds. The recommend and search overloads set identity, leader, member count and password, and
 * mark viewType 1 or 2. The simple-info overload sets only id, name, length and score, so leader
 * fields keep their defaults. rank is not set here and is left to the caller.
 */
using UnityEngine;
using Com.Game.Data;
using Com.Net;

public class CorpsDataVo
{
    ulong _cid;
    public ulong cid
    {
        get { return _cid; }
        set { _cid = value; }
    }

    string _cname;
    public string cname
    {
        get { return _cname; }
        set { _cname = value; }
    }

    ulong _pid;
    public ulong pid
    {
        get { return _pid; }
        set { _pid = value; }
    }

    string _roleName;
    public string roleName
    {
        get { return _roleName; }
        set { _roleName = value; }
    }

    int _gender;
    public int gender
    {
        get { return _gender; }
        set { _gender = value; }
    }

    int _teamerNum;
    public int teamerNum
    {
        get { return _teamerNum; }
        set { _teamerNum = value; }
    }

    string _password;
    public string password
    {
        get { return _password; }
        set { _password = value; }
    }

    int _viewType;
    public int viewType
    {
        get { return _viewType; }
        set { _viewType = value; }
    }

    int _length;
    public int length
    {
        get { return _length; }
        set { _length = value; }
    }

    int _score;
    public int score
    {
        get { return _score; }
        set { _score = value; }
    }

    int _rank;
    public int rank
    {
        get { return _rank; }
        set { _rank = value; }
    }

    public void SetData(PRecommendPowerTeam msg)
    {
        cid = msg.power_team_id;
        cname = msg.team_name;
        pid = msg.leader_id;
        roleName = msg.leader_name;
        gender = msg.gender;
        teamerNum = msg.teamers_num;
        password = msg.team_password;

        // viewType 1 marks a row built from a recommended team entry; the search overload uses 2.
        viewType = 1;
    }

    public void SetData(FindPowerTeamMsg_2408 msg)
    {
        cid = msg.power_team_id;
        cname = msg.sc_team_name;
        pid = msg.sc_leader_id;
        roleName = msg.sc_leader_name;
        gender = msg.sc_gender;
        teamerNum = msg.sc_teamers_num;
        password = msg.sc_team_password;

        viewType = 2;
    }

    public void SetData(PPowerTeamSimpleInfo msg)
    {
        cid = msg.power_team_id;
        cname = msg.team_name;
        // team_length and team_score are cast to int.
        length = (int)msg.team_length;
        score = (int)msg.team_score;
    }
}
