/// <summary>
/// TLanguage ids of the family views. SURE, CANCEL, the name errors, the cost description and the
/// balloon notice are the ids CorpsCreateView uses for the same texts; FAMILY_CREATE and
/// JOIN_FAMILY those of FamilyNearView's create and join buttons. The rest are free ids of the
/// family block.
/// </summary>
public enum TLanguageKey
{
    SURE = 230402,
    CANCEL = 230403,
    BALLCHANGE_TO_SommonChiefBALL = 240015,
    FAMILY_NAME_ERR_LENGTH = 240151,
    FAMILY_NAME_ERR_FILTER = 240152,
    FAMILY_NAME_ERR_NULL = 240197,
    FAMILY_CREATE = 240318,
    FAMILY_CREATE_NAME_DESC = 240325,
    FAMILY_CREATE_FALG_DESC = 240326,
    FAMILY_CREATE_COST_DESC = 240327,
    FAMILY_SELECT_FLAG = 240328,
    FAMILY_CREATE_COST_CANDY = 240330,
    FAMILY_CREATE_NO_COST = 240332,
    FAMILY_FLAG_SELECT_CONFIRM = 240333,
    JOIN_FAMILY = 240334,
    FAMILY_INVITE_OTHER = 240390,
    FAMILY_DESC_MYSELF = 240396,
    FAMILY_DESC_M1 = 240397,
    FAMILY_DESC_M1A = 240398,
    FAMILY_DESC_M1B = 240399,
    FAMILY_DESC_M1C = 240400,
    FAMILY_DESC_M2 = 240401,
    FAMILY_DESC_M2A = 240402,
    FAMILY_DESC_M2B = 240403,
    FAMILY_DESC_M2C = 240404,
    FAMILY_DESC_M3 = 240406,
    FAMILY_DESC_M3A = 240407,
    FAMILY_DESC_M4 = 240409,
    FAMILY_DESC_M4A = 240410,
}
