/*
 * Holds the client's team state and time-window checks, plus a map marker that recolours itself by
 * who holds it. TeamModel keeps the team kind, the member list and the leader id; UpdateTeamData
 * replaces the members and leader, and TeamView reads them back. CreateTeam records the kind
 * before sending the matching create request, so teamType already holds the requested kind when
 * later code reads it. A pending-invite flag is consumed the next time the login view opens, and
 * that opens TeamView. The static checks compare the server clock with global config values,
 * either as minutes since midnight or as timestamps.
 */
using UnityEngine;
using System;
using Com.Data;
using System.Collections.Generic;
using DORVOZA.Common;
using Com.Game.Data;

#region teamData
public enum TeamType
{
	Normal,	//普通组队
	Activity,//活动组队
    Elo
}

public class TeamModel : BaseModel<TeamModel>
{
    public ulong lasTeamId = 0;
    public ulong lasInviteId = 0;
    public uint lasCfgid = 0;
    public uint inviteID = 0;
    private TeamType _teamType = TeamType.Normal;
    public TeamType teamType
    {
        get { return _teamType; }
        set { _teamType = value; }
    }

    public bool ResendFlag = false;

    //是否已经在组队中
    public bool isInTeam = false;
    //是否收到组队邀请
    public bool isReceiveTeamInvite = false;

    //队员信息
    public List<TeamData> MemberList = new List<TeamData>();
    public ulong teamLeaderId = 0;

    public TeamModel()
    {
        // The flag is cleared before the events fire, so opening the login view a second time does
        // not reopen the team view.
        EventDispatcher.AddEventListener(GameEvent.UI_Open_LoginView, () =>
        {
            if (isReceiveTeamInvite)
            {
                isReceiveTeamInvite = false;
                EventDispatcher.TriggerEvent<bool>(GameEvent.Enter_Team_Room, true);
                EventDispatcher.TriggerEvent<bool>(GameEvent.Hide_Fx_View, true);
                Singleton<TeamView>.Instance.OpenView();
            }
        });
    }

    //1701 组队创建
    public void CreateTeam(TeamType type)
    {
        // The kind is stored before any request goes out. Normal sends 1701; Activity sends 2801
        // with 1; every other kind (Elo) sends 2801 with 2.
        teamType = type;
        Singleton<WaitingView>.Instance.OpenView();
        if (type == TeamType.Normal)
            Singleton<TeamControl>.Instance.Send1701_TeamCreate();
        else if (type == TeamType.Activity)
            Singleton<TeamControl>.Instance.Send2801_TeamCreate(1);
        else
            Singleton<TeamControl>.Instance.Send2801_TeamCreate(2);
    }

    /// <summary>
    /// 更新组队信息
    /// </summary>
    /// <param name="memberList">组队成员信息</param>
    /// <param name="leader">队长Pid</param>
    public void UpdateTeamData(List<TeamData> memberList, ulong leader)
    {
        // The old list is emptied in place, and then the field is pointed at the caller's list.
        // From then on the model and the caller share one list, so anyone still holding the
        // previous list sees it empty.
        MemberList.Clear();
        MemberList = memberList;
        teamLeaderId = leader;
    }
    #region 活动组队
    /// <summary>
    /// 当前时间是否为组队PK小时活动时间
    /// </summary>
    public static bool IsTeamActHourOpen()
    {
        bool isOpen = false;
        // The entry holds start and end in minutes since midnight. For example, 600 and 1320 open
        // the window from 10:00 up to 22:00. With fewer than two entries the result stays closed.
        List<string> time = Com.Data.TGlobalParam.GetList("territory_daily_opentime");
        if (time.Count > 1)
        {
            int start = int.Parse(time[0]);
            int end = int.Parse(time[1]);
            DateTime serverTime = CommonUtils.GetDateTimeBySecond(ServerTime.Instance.Timestamp).ToLocalTime();
            int timeVal = serverTime.Hour * 60 + serverTime.Minute;
            // Start is inclusive and end is exclusive, so at exactly the end minute the check is
            // already closed.
            if (timeVal >= start && timeVal < end)
                isOpen = true;
        }
        return isOpen;
    }

	private string Int2Str(int i)
	{
		// Pads single digits to two characters, so 5 becomes "05". Values of 10 or more, and
		// negative values, come back unchanged.
		if (i >= 0 && i < 10)
			return "0" + i;
		return i.ToString();
	}
	
	public string GetTeamOpenTime()
	{
		string time;
		
		int start = Com.Data.TGlobalParam.GetInt("team_start_time");
		int end = Com.Data.TGlobalParam.GetInt("team_end_time");
		// The config values are minutes since midnight. For example, a start of 570 splits into 9
		// and 30, and with an end of 1350 the method returns "09:30~22:30".
		int beginHour = start / 60;
		int beginMinute = start % 60;
		int endHour = end / 60;
		int endMinute = end % 60;
		time = string.Format("{0}:{1}~{2}:{3}", Int2Str(beginHour), Int2Str(beginMinute), Int2Str(endHour), Int2Str(endMinute));
		return time;
	}

    public static bool IsTeamDayOpen()
    {
        bool isOpen = false;
        int start = Com.Data.TGlobalParam.GetInt("team_start_time");
        int end = Com.Data.TGlobalParam.GetInt("team_end_time");
        // serverTick is divided by 1000, so it is treated as milliseconds before conversion. The
        // result is compared with the team_start_time and team_end_time window, start inclusive
        // and end exclusive.
        DateTime serverTime = CommonUtils.GetDateTimeBySecond(World.serverTick / 1000);
        int timeVal = serverTime.Hour * 60 + serverTime.Minute;
        if (timeVal >= start && timeVal < end)
            isOpen = true;
        return isOpen;
    }
    /// <summary>
    /// 当前时间是否为组队PK 开放日
    /// </summary>
    public static bool IsTeamActDayOpen()
    {
        bool isOpen = false;
        DateTime start = DateTime.Parse(Com.Data.TGlobalParam.GetString("territory_open"));
        DateTime end = DateTime.Parse(Com.Data.TGlobalParam.GetString("territory_end"));
        // The Unix epoch is converted to local time so that subtracting it from the locally parsed
        // config dates gives seconds comparable with the server timestamp. The window is
        // start-inclusive and end-exclusive.
        DateTime time1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
        double startTimestamp = (start - time1970).TotalSeconds;
        double endTimestamp = (end - time1970).TotalSeconds;
        if (ServerTime.Instance.Timestamp >= startTimestamp && ServerTime.Instance.Timestamp < endTimestamp)
            isOpen = true;
        return isOpen;
    }
    #endregion

    //组队匹配中
    public void OpenEloView()
    {
        // Players below the configured grade-star limit get a two-second notice, and the Elo view
        // is not opened.
        if (Singleton<PersonCenterModule>.Instance.GetMyGradeStar() < TGlobalParam.GetInt("newgroupteam_grade_limit"))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241248), 2f);
            return;
        }

        Singleton<TeamEloView>.Instance.OpenView();
    }

}

/// <summary>
/// Each instance receives every Team_Point_Info event and reacts only when the event's pointId
/// equals its own ID.
/// </summary>
public class TeamPoint:MonoBehaviour
{
    public int ID = 0;
    private SpriteRenderer spRender;
    private void Awake()
    {
        spRender = transform.GetComponent<SpriteRenderer>();
        spRender.color = Color.white;
        EventDispatcher.AddEventListener<TeamPointData>(GameEvent.Team_Point_Info, UpdatePoint);
    }

    public void SetID(int id)
    {
        ID = id;
        // The position comes from the world config, keyed by the same id that UpdatePoint uses to
        // filter events.
        transform.localPosition = World.cfg.GetTeamPointPos(id);
    }

    private void UpdatePoint(TeamPointData data)
    {
        // Ignores updates until Awake has fetched the renderer.
        if (spRender == null) return;
        if (ID != data.pointId) return;
        // There are three states: an id of 0 gives white, the player's own team gives one tint,
        // and any other team gives a second tint.
        if (data.occuptTeamId == 0)//没有占据
        {
            spRender.color = Color.white;
        }
        else if (data.occuptTeamId == data.myTeamId)//自己队伍占据
        {
            spRender.color = new Color(130 / 255f, 171 / 255f, 253 / 255f);
        }
        else
        {
            spRender.color = new Color(255 / 255f, 127 / 255f, 146 / 255f);
        }
    }
}
#endregion
