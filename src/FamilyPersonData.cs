/*
 * Records which family a player belongs to, along with their position and flag there, copied from
 * a player-guild info message.
 */
using UnityEngine;
using Com.Net;
using Com.Data;

public class FamilyPersonData
{
    public ulong pid
    {
        get; set;
    }
    public ulong fid
    {
        get; set;
    }
    public string fname
    {
        get; set;
    }
    public uint position
    {
        get; set;
    }
    public int flag
    {
        get; set;
    }

    /// <summary>
    /// Sets zero ids and an empty name, so a new object has no null fname before SetData runs.
    /// </summary>
    public FamilyPersonData()
    {
        pid = 0;
        fid = 0;
        position = 0;
        fname = "";
        flag = 0;
    }

    public void SetData(ShowPlayerGuildInfoMsg_1932 msg)
    {
        pid = msg.pid;
        fid = msg.sc_guild_id;
        position = msg.sc_position;
        fname = msg.sc_name;
        flag = msg.sc_flag;
    }
}
