/*
 * Flattens one nearby-family record from the network into plain properties, with a single SetData
 * call copying each field across.
 */
using Com.Net;

public class FamilyListData
{
    public ulong fid
    {
        get; set;
    }
    public string name
    {
        get; set;
    }
    public int level
    {
        get; set;
    }
    public int flag
    {
        get; set;
    }
    public uint memberNum
    {
        get; set;
    }
    public uint distance
    {
        get; set;
    }
    public ulong leaderPid
    {
        get; set;
    }
    public string leaderName
    {
        get; set;
    }
    public int leaderSex
    {
        get; set;
    }   

    public void SetData(PNearbyFamily data)
    {
        fid = data.family_id;
        name = data.family_name;
        level = data.family_level;
        flag = data.family_flag;
        memberNum = data.member_num;
        // distance is stored unsigned, so it is never negative.
        distance = data.distance;
        leaderPid = data.leader_id;
        leaderName = data.leader_name;
        // The record's leader_gender is explicitly cast to int to fit leaderSex.
        leaderSex = (int)data.leader_gender;                        
    }
}
