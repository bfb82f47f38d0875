// Family (guild) values used by FamilyMemberView, FamilyMemberHead and FightControl.

/// <summary>
/// Sort direction of FamilyMemberView; 1 is the direction every column's first sort uses.
/// </summary>
public enum Tag
{
    down = 1,
}

/// <summary>
/// Family position byte of 1907 and the member data, as in FamilyMemberType.
/// </summary>
public enum Position
{
    LargeWarden = 1,
    Member = 4,
    Not_Family = 6,
}

/// <summary>
/// Options of the member menu, as FamilyMemberItem lists them. The appoint and abdicate options
/// are sent as the new position, so they equal positions 1, 2 and 3.
/// </summary>
public enum ExtendOptions
{
    Abdicate = 1,
    AppointMember = 2,
    AppointAmbassador = 3,
    ChargeFamily = 4,
    Leave = 5,
    Cancel = 6,
    Fire = 7,
    SendMsg = 8,
}

/// <summary>
/// Column index of FamilyMemberView.SortItemList.
/// </summary>
public enum MemberSortType
{
    Online = 4,
}

/// <summary>
/// sc_leader_flag of 1410/1415; 1 marks the family war team leader.
/// </summary>
public enum InFamilyWar
{
    Leader = 1,
}
