/// <summary>
/// Named integer codes for game modes, social relations, sign-in status and notices, several of
/// them with aliases or negative values.
/// </summary>
public enum AttrType
{
    Len = 0,
    SpeedUp = 1,
    SpeedDown = 2,
}

public enum ChatMessageType
{
    Text = 1,
    Voice = 2,
}

public enum CorpsState
{
    End = 0,
    SignUp = 1,
    Prepare = 2,
    ReadyFight = 3,
    Fight = 4,
    CdTime = 5,
}

public enum DayLoginStatus
{
    CanSign = 0,
    Signed = 1,
    UnableSign = 2,
    /// <summary>
    /// NotSign is another name for CanSign, so both are 0 and compare equal.
    /// </summary>
    NotSign = CanSign,
}

/// <summary>
/// Numbering starts at 1, so the default value 0 has no name here.
/// </summary>
public enum DaySignStatus
{
    CanSign = 1,
    Signed = 2,
    LostSign = 3,
    UnableSign = 4,
}

public enum FamilyMemberSortType
{
    Name = 0,
    Grade = 1,
    Job = 2,
    Contribution = 3,
    Status = 4,
}

public enum FamilyMemberType
{
    Leader = 1,
    ViceLeader = 2,
    Elder = 3,
    Member = 4,
    StandbyMember = 5,
    Stranger = 6,
}

public enum FightMode
{
    Free = 0,
    Limit = 1,
    Team = 2,
    Kill = 3,
    AI = 4,
    FamilyWar = 5,
    TeamActivity = 6,
    Match = 7,
    TwoTeam = 8,
    EloTeam = 9,
}

public enum FriendSearchType
{
    Friend = 1,
    Chat = 2,
}

public enum FriendType
{
    /// <summary>
    /// Null is -1, so default(FriendType) is Follow, not Null.
    /// </summary>
    Null = -1,
    Follow = 0,
    Fans = 1,
    Each = 2,
    Near = 3,
    Defriend = 4,
}

public enum GameProgress
{
    Wait = 0,
    Start = 1,
    End = 2,
}

public enum MaterialsItemType
{
    Bag = 1,
    Formula = 2,
}

public enum NoticeType
{
    Normal = 0,
    MaintainServer = 1,
    NewServer = 2,
}
