// Values of AppStart.ServerType (an int) that some code names. 5 and 7 are the "tcs" builds (their
// own loading and login backgrounds, platform id 2); 1 and 8 read *_cfg_online files, 0 and 9
// *_cfg_release files (TUrlCfg.cfgUrl).

/// <summary>
/// ChatManager maps SS1/SCCD1 to the chat service's production URL and N/C to its release URL.
/// </summary>
public static class ServerType
{
    public const int N = 0;
    public const int SS1 = 1;
    public const int SCCD1 = 8;
    public const int C = 9;
}

public static class ServiceType
{
    public const int ZHEJIANGMOBILE = 5;
    public const int AIHAOYOU = 7;
}

/// <summary>
/// The builds that take the "tcs" iOS product ids in TRecharge.GetIAPID.
/// </summary>
public static class SourceServer
{
    public const int IOS_FZYW = 5;
    public const int IOS_WB_FZYW = 7;
}
