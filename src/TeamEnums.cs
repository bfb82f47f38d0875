// Values TeamControl and InviteView send in, or compare with, the team messages (17xx, 28xx).

/// <summary>
/// Team type byte of 2801/2804; TeamModel.CreateTeam sends 1 for Activity and 2 for Elo.
/// </summary>
public enum EnumTeamType
{
    COLLECT_OPEN_ACTIVITY = 1,
    ELO_BATTLE = 2,
}

/// <summary>
/// Team type byte of the 2806 invite, the same codes as EnumTeamType.
/// </summary>
public enum EnumCrossTeamType
{
    COLLECT_OPEN_ACTIVITY = 1,
}

/// <summary>
/// Answer byte of 1707/2807; LoginControl resends an accepted answer with 1.
/// </summary>
public enum EnumAnswerInviteRet
{
    ACCEPT_INVITE = 1,
    REFUSE_INVITE = 2,
}

/// <summary>
/// Result of the 1707/2807 replies.
/// </summary>
public enum EnumAnswerInviteRequestRet
{
    CONFIRM = 1,
}

/// <summary>
/// Result of the 1701/2801 replies.
/// </summary>
public enum EnumCreateRet
{
    BEGIN_CREATE = 0,
    CREATE_SUCESS = 1,
    CREATE_FORBIDDEN = 2,
}

/// <summary>
/// FightModel.mode values for team play.
/// </summary>
public static class EnumFightMode
{
    public const FightMode TeamFightMode = FightMode.Team;
}

/// <summary>
/// Gender byte of the player messages; the views show the boy icon for 1.
/// </summary>
public enum EnumSex
{
    BOY = 1,
}
