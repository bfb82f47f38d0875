/// <summary>
/// Integer codes for view kinds and tab selections. ActViewType uses the consecutive codes 760001
/// to 760009. The tab enums count from 1, so their default value 0 has no name. Several enums give
/// a second name to a value.
/// </summary>
public enum ActViewType
{
    Mall = 760001,
    Chest = 760002,
    Decoration = 760003,
    FormulaView = 760004,
    Stamp = 760005,
    Activity = 760006,
    Watch = 760007,
    Corps = 760008,
    Beauty = 760009,
}

public enum BeautyDescType
{
    Garland = 0,
    Name = 1,
    Image = 2,
}

public enum ChestSTabType
{
    Chest = 1,
    SpeedFx = 2,
    Light = 3,
    Mall = 4,
    Wings = 5,
}

/// <summary>
/// Values run from 0 to 20 without gaps, and Ok is the default value. OK, Type6, Type7, Quit and
/// BindPhone are other names for Ok, NewGame, OldGame, ExitTeam and Recharge.
/// </summary>
public enum ConfirmBtnType
{
    Ok = 0,
    Sure = 1,
    Relive = 2,
    Cancel = 3,
    Continue = 4,
    Share = 5,
    NewGame = 6,
    OldGame = 7,
    Exit = 8,
    ExitWatch = 9,
    Restart = 10,
    ExitTeam = 11,
    Recharge = 12,
    Download = 13,
    ToSee = 14,
    ContinuePlay = 15,
    Delete = 16,
    Buy = 17,
    Know = 18,
    LeftMoney = 19,
    Yes = 20,
    OK = Ok,
    Type6 = NewGame,
    Type7 = OldGame,
    Quit = ExitTeam,
    BindPhone = Recharge,
}

public enum FamilyCreateTab
{
    Near = 1,
    Friend = 2,
    Focus = 3,
}

public enum FamilyNoticeType
{
    FamilyNoticeList = 1,
    PersonNotice = 2,
    InviteNotice = 3,
    /// <summary>
    /// The lowercase names are aliases and equal their counterparts above.
    /// </summary>
    main = FamilyNoticeList,
    person = PersonNotice,
    invite = InviteNotice,
}

public enum FamilyViewTab
{
    Main = 1,
    Member = 2,
    Notice = 3,
    Focus = 4,
}

public enum FlagViewType
{
    Create = 1,
    MainView = 2,
}

public enum FlowerViewType
{
    Buy = 0,
    Gift = 1,
    Horn = 2,
    GiftSelect = 3,
}

public enum GetTabType
{
    All = 1,
    Get = 2,
    UnGet = 3,
}

public enum GradeDetailViewTab
{
    Team = 1,
    Limit = 2,
}

public enum InviteViewTab
{
    Friend = 1,
    Near = 2,
    Family = 3,
}

public enum LiveTab
{
    Anchor = 1,
    Week = 2,
    AllRank = 3,
    /// <summary>
    /// ReceiveGift has the same value as Anchor, so the two compare equal and cannot be told apart
    /// at run time.
    /// </summary>
    ReceiveGift = 1,
}

public enum PcViewTab
{
    Pc = 1,
    Game = 2,
    Honor = 3,
    Photo = 4,
}
