// Small value sets of the lobby and battle code.

/// <summary>
/// SettingCfg.playState: 0 before the first login, 1 for a new account until it has played
/// newPlayerTime (the newcomer period, also set by the @enter_new_period GM command), 2 after.
/// </summary>
public static class PlayState
{
    public const int NOT_IN_BATTLE = 1;
}

/// <summary>
/// TreasureData.state as TreasureControl uses it: 0 unopened, 1 opening, 2 finished (3204 claims
/// the reward), 3 reward claimed and being revealed.
/// </summary>
public enum TreasureState
{
    NotOpen = 0,
    Opening = 1,
    Opened = 2,
    NotOpenReward = 3,
}

public static class SoundId
{
    public const int SOUND_ID_20 = 240020;
}

/// <summary>
/// Big-light kind kept in LightVo.radius; 1 as for the lights a dead snake drops in UISnakeController.
/// </summary>
public enum LightSubType
{
    LIGHT_SUBTYTPE_NORMAL = 1,
}

/// <summary>
/// Flag of 1014: 1 stores a message received in battle, 2 asks for it back afterwards.
/// </summary>
public static class MessageCacheType
{
    public const byte Fight = 2;
}

/// <summary>
/// TMallDiscount.itemType of the mystery shop.
/// </summary>
public enum ProductIconType
{
    Balloon = 1,
    Items = 2,
    Ballon = 3,
    Candy = 4,
    Stamp = 5,
    Head = 6,
}

/// <summary>
/// sc_is_like of 1601: 1 once the player has liked today.
/// </summary>
public enum IsLikePcType
{
    ISLIKE_ADD = 1,
}

/// <summary>
/// sc_is_black of 1601: 1 when the player is on the blacklist.
/// </summary>
public enum DefriendType
{
    DEFRIEND_THIS = 1,
}

/// <summary>
/// TItems.type; DecorationBagView lists type 4 as decoration materials.
/// </summary>
public enum EItemType
{
    GARLAND = 5,
}

/// <summary>
/// Argument of the "Click_Button" event; SoundManager plays no sound for None.
/// </summary>
public enum ButtonClickSoundType
{
    None = 0,
    BattleApply,
    BattleBackLabby,
    BattleInLabby,
    ChangeSnake,
    LoginView,
}
