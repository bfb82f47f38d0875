/// <summary>
/// How this build of the client runs. These are the desktop player's values: no platform SDK
/// (RunMode 0, developer mode), data and views from Resources rather than asset bundles, the
/// online environment's cfg (TUrlCfg.cfgUrl), and not the production build.
/// </summary>
public static class AppStart
{
    /// 0: no SDK; 1: the Java SDK; 2: the Fengniao SDK; 3: the separate cfg-URL table
    public static int RunMode = 0;
    /// environment or channel: 0 release, 1 online, 2 debug, 3 dev, 4 exp, 5..10 channels
    public static int ServerType = 1;
    /// false: load Resources paths under AssetBundle/... through ResManager
    public static bool UseAssetbundle = false;
    /// production flag: hides GM and the AI button
    public static bool IsFormalServer = false;
}
