// Message-code constants that views pass to CmdEventDispatcher and ListenCmd. NetManager fires a
// command event with the code of each message it has handled, so every value is a message code.

/// <summary>
/// LoginView's command events; each value is the message whose handler updates the data read.
/// </summary>
public static class CommandEnum
{
    public const int LoadMainSceneComplete = 1002;  // LoginStartMsg_1002 sets LoginModel.fightName
    public const int LogoutFight = 1104;            // LeaveFightMsg_1104
    public const int GetCompetitionCount = 1106;    // PlayerClickGameMsg_1106 sets CompetitionModel.State
    public const int UpdateCompetitonTime = 1110;   // PlayerRequestGameTickMsg_1110
    public const int RefreshTodayBest = 1304;       // TodayBestMsg_1304
    public const int RefreshActivityMark = 1506;    // PlayerSetInformationMsg_1506 sets the red-point versions
    public const int CacheChanged = 1929;           // NoticeClientMsg_1929 sets GuessModel.HasGift
    public const int GetGuessCache = 2605;          // MainRequestClutterMsg_2605 sets GuessModel.GuessTotal
}

public static class Command
{
    public const int SyvRedPoint1929 = 1929;
    public const int C2600 = 2600;
    public const int C2601 = 2601;
}

public static class Commands
{
    public const int C2DUpdateTeamInfo_1824 = 1824;
    public const int C2SGiftTotal_3001 = 3001;
}

public static class CMD
{
    public const int C1827 = 1827;
}

public static class CmdConstants
{
    public const int CMD_1801 = 1801;
}

/// <summary>
/// The codes of the Corps (power team) replies handled by CorpsControl.
/// </summary>
public static class ResponseType
{
    public const int Rece_2400 = 2400;
    public const int Rece_2401 = 2401;
    public const int Rece_2402 = 2402;
    public const int Rece_2403 = 2403;
    public const int Rece_2404 = 2404;
    public const int Rece_2405 = 2405;
    public const int Rece_2406 = 2406;
    public const int Rece_2407 = 2407;
    public const int Rece_2408 = 2408;
    public const int Rece_2409 = 2409;
    public const int Rece_2410 = 2410;
    public const int Rece_2411 = 2411;
    public const int Rece_2414 = 2414;
    public const int Rece_2415 = 2415;
    public const int Rece_2416 = 2416;
    public const int Rece_2417 = 2417;
    public const int Rece_2418 = 2418;
    public const int Rece_2419 = 2419;
}
