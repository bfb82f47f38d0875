using UnityEngine;

/// <summary>
/// Thresholds, error and telemetry codes, and the messages shown to the player.
/// </summary>
public class CodeConst
{
    /// <summary>
    /// 最小启动上报时间 10秒才上报, 最小值10
    /// </summary>
    public const int MIN_UPLOAD_START_TIME = 10;
    /// <summary>
    /// 最小场景读取成功时间 10秒才上报, 最小值10
    /// </summary>
    public const int MIN_UPLOAD_LOAD_SCENE_TIME = 10;
    /// 最小延迟 300毫秒才有效, 最小值300
    public const int MIN_DELAY = 300;

    /// <summary>
    /// 加载配置失败
    /// </summary>
    public const string C1000_LoadCfgFail = "1000";
    /// <summary>
    /// 账号认证失败-账号问题
    /// </summary>
    public const string C1100_SDKLoginFail = "1100";
    /// <summary>
    ///  /// 账号验证失败-服务器错误1000
    /// </summary>
    public const string C1101_AccountVerifyFail_Server1000 = "1101";
    /// <summary>
    ///  /// 网络断开超3秒, 直接返回登陆页
    /// </summary>
    public const string C1102_NetConnectFail_Off = "1102";
    /// <summary>
    ///  /// 网络断开重连20秒失败。
    /// </summary>
    public const string C1103_NetConnectFail_20s = "1103";
    /// <summary>
    ///  /// 暂停时间过长。
    /// </summary>
    public const string C1104_PauseTooLong_3min = "1104";
    /// <summary>
    ///  网络断开tick超时
    /// </summary>
    public const string C1105_NetConnectFail_Tick = "1105";
    /// <summary>
    ///  账号验证失败-之前版本96 后来临时76
    /// </summary>
    public const string C1106_AccountVerifyFail_Server78 = "1106";
    /// <summary>
    ///  /// 账号验证失败-http请求失败
    /// </summary>
    public const string C1107_AccountVerifyFail_Http = "1107";
    /// <summary>
    ///  选服验证失败-服务器错误
    /// </summary>
    public const string C1108_SelectedVerifyFail_Server = "1108";
    /// <summary>
    ///  账号验证失败-选服请求失败
    /// </summary>
    public const string C1109_SelectedVerifyFail_Http = "1109";
    ///<summary>
    /// 服务器列表验证失败-服务器错误
    /// </summary>
    public const string C1110_ServerListFail_Server = "1110";
    /// <summary>
    /// 服务器列表验证失败-Http请求失败
    /// </summary> 
    public const string C1111_ServerListFail_Http = "1111";
    /// <summary>
    /// Loading到99停留45s以上
    /// </summary>
    public const string C1112_Loading99 = "1112";
    /// <summary>
    /// 账号未验证
    /// </summary>
    public const string C1113_AccountNotVerify = "1113";
    /// <summary>
    /// 日活DAU
    /// </summary>
    public const string C1114_DAU = "1114";
    /// <summary>
    /// SDK初始化失败
    /// </summary>
    public const string C1115_SDK_Init_Failed = "1115";
    /// <summary>
    /// 热更新或包SDK更新失败
    /// </summary>
    public const string C1116_SDK_Update_Failed = "1116";
    /// <summary>
    /// 热更失败
    /// </summary>
    public const string C1117_Hot_Update_Failed = "1117";
    /// <summary>
    /// 开始BGP测试
    /// </summary>
    public const string C1200_BGPStart = "1200";
    /// <summary>
    /// BGP测试超时
    /// </summary>
    public const string C1201_BGPFailed = "1201";
    /// <summary>
    /// 启动10秒
    /// </summary>
    public const string C1202_StartUpTime_10s = "1202";
    /// <summary>
    /// 加载场景超过15s
    /// </summary>
    public const string C1203_EnterScene_99 = "1203";
    /// <summary>
    /// 进入游戏超过15s
    /// </summary>
    public const string C1204_EnterGame_99 = "1204";
    /// <summary>
    /// 延迟大于300ms
    /// </summary>
    public const string C1205_Delay_300ms = "1205";
    /// <summary>
    /// 加载场景超过5s
    /// </summary>
    public const string C1206_EnterScene_5s = "1206";
    /// <summary>
    /// 语音验证失败
    /// </summary>
    public const string C1207_Voice_Error = "1207";
    /// <summary>
    /// 语音上传失败
    /// </summary>
    public const string C1208_UploadVoice_Failed = "1208";
    /// <summary>
    /// 聊天下载语音失败
    /// </summary>
    public const string C1209_DownloadVoice_Failed = "1209";
    /// <summary>
    /// 图片下载失败
    /// </summary>
    public const string C1210_DownloadImg_Failed = "1210";

    /// <summary>
    /// This is a separate code from 1209, even though the names look alike.
    /// </summary>
    public const string C1211_DownloadVoice_Failed = "1211";
    /// <summary>
    /// 聊天下载语音成功
    /// </summary>
    public const string C1212_DownloadVoice_Sucess = "1212";

    /// <summary>
    /// DEAD界面没有显示
    /// </summary>
    public const string C1213_DEAD_NO_ENDVIEW = "1213";
    /// <summary>
    /// 复活失败
    /// </summary>
    public const string C1214_Relive_Failed = "1214";
    /// <summary>
    /// 检查账号失败
    /// </summary>
    public const string C1215_CheckAccount_Faild = "1215";
    /// <summary>
    /// 支付失败
    /// </summary>
    public const string C1216_Pay_Failed = "1216";
    /// <summary>
    /// 死亡信息错误
    /// </summary>
    public const string C1217_Dead_Error = "1217";


    /// <summary>
    ///战斗socket没有链接
    /// </summary>
    public const string C5010_FightDelay = "10";
    /// <summary>
    /// 战斗延迟(平均) 300ms-999ms
    /// </summary>
    public const string C5011_FightAvgDelay_300ms = "11";
    /// <summary>
    ///  战斗延迟(检测到超过2次>300ms )300ms -1000ms 
    /// </summary>
    public const string C5012_FightDelay_300ms = "12";
    /// <summary>
    /// 战斗延迟(平均)500ms-999ms
    /// </summary>
    public const string C5013_FightAvgDelay_500ms = "13";
    /// <summary>
    /// 战斗延迟(检测到>500ms)500ms-999ms
    /// </summary>
    public const string C5014_FightDelay_500ms = "14";
    /// <summary>
    /// 战斗Silent状态
    /// </summary>
    public const string C5015_FightSocket_Close = "15";
    /// <summary>
    ///  战斗Ping延迟>300ms
    /// </summary>
    public const string C5016_Ping_300ms = "16";
    /// <summary>
    /// 战斗Ping延迟>500ms
    /// </summary>
    public const string C5017_Ping_500ms = "17";



    /// <summary>
    /// 战斗延迟(平均) 150ms-299ms
    /// </summary>
    public const string C5018_FightAvgDelay_150ms = "18";
    /// <summary>
    /// 战斗延迟(检测到超过2次>150ms )150ms -299ms 
    /// </summary>
    public const string C5019_FightDelay_150ms = "19";
    /// <summary>
    /// 1430上报
    /// </summary>
    public const string C5020_1430Relive = "20";
    /// <summary>
    /// 游戏运行在模拟器上
    /// </summary>
    public const string C5021_RunInEmulator = "21";

    /// <summary>
    /// 战斗Socket重连
    /// </summary>
    public const string C5030_Reconnect = "30";
    /// <summary>
    /// 游戏过程中卡顿
    /// </summary>
    public const string C5040_LowSpeed = "40";
    /// <summary>
    /// 跨场景时卡顿
    /// </summary>
    public const string C5050_EnterMap = "50";

    /// <summary>
    /// 升级过程加载配置
    /// </summary>
    public const string C6010_UpdateLoadedCfg = "6010";
    /// <summary>
    /// 升级过程加载版本
    /// </summary>
    public const string C6020_UpdateLoadedVersion = "6020";
    /// <summary>
    /// 升级过程加载资源
    /// </summary>
    public const string C6030_UpdateLoadedRes = "6030";
    /// <summary>
    /// 升级过程结束(升级对比事件)
    /// </summary>
    public const string C6040_UpdateEnd = "6040";
    /// <summary>
    /// main启动加载配置
    /// </summary>
    public const string C6100_MainLoadedCfg = "6100";
    /// <summary>
    /// main启动加载服务器列表完成
    /// </summary>
    public const string C6120_MainLoadedServerList = "6110";
    /// <summary>
    /// Main启动SDK初始化成功
    /// </summary>
    public const string C6120_MainSdkInitSucess = "6120";
    /// <summary>
    /// Main启动SDK开始登陆
    /// </summary>
    public const string C6130_MainSdkLogin = "6130";
    /// <summary>
    /// Main启动SDK登陆成功
    /// </summary>
    public const string C6150_MainSdkLoginSuccess = "6150";
    /// <summary>
    /// Main启动验证账号成功
    /// </summary>
    public const string C6180_MainServerVerifySuccess = "6180";
    /// <summary>
    /// 主登陆界面打开
    /// </summary>
    public const string C6200_MainLoginViewOpen = "6200";
    /// <summary>
    /// 开始连接服务器
    /// </summary>
    public const string C6300_ConnectToServer = "6300";
    /// <summary>
    /// 连接服务器完成
    /// </summary>
    public const string C6400_ConnectFinish = "6400";
    /// <summary>
    /// 主登陆界面点击模式
    /// </summary>
    public const string C6450_ClickModeBtn = "6450";
    /// <summary>
    /// 主登陆界面点击其他
    /// </summary>
    public const string C6460_ClickOtherBtn = "6460";
    /// <summary>
    /// 开始加载地图
    /// </summary>
    public const string C6480_StartLoadMap = "6480";
    /// <summary>
    /// 地图进入场景
    /// </summary>
    public const string C6500_EnterAI = "6500";
    /// <summary>
    /// 人机模式进入场景死过后
    /// </summary>
    public const string C6550_EnterAIFirstDead = "6550";
    /// <summary>
    /// 玩家进入后30s
    /// </summary>
    public const string C6580_EnterAITimeEnugh = "6580";
    /// <summary>
    /// 地图进入游戏
    /// </summary>
    public const string C6600_EnterGame = "6600";
    /// <summary>
    /// 进入游戏死亡一次直接报出
    /// </summary>
    public const string C6700_EnterGameFirstDead = "6700";

    /// <summary>
    /// Known login and network codes get a player-facing message, and only 1000 and 1100 add msg to
    /// it. Other codes come back as the bare code, and a null code gives "".
    /// </summary>
    public static string GetCodeShowMsg(string code, string msg ="")
    {
        switch (code)
        {
            case C1000_LoadCfgFail:
                return string.Format("网络不良或其他原因, 加载配置失败, 请尝试重启游戏（{0}）\n{1}", code,msg);
            case C1100_SDKLoginFail:
                return string.Format("账号登录失败，请重新登录试试\n（{0}）\n{1}", code,msg);
            case C1101_AccountVerifyFail_Server1000:
            // These three account checks share one message, so the code in brackets is the only
            // thing that tells them apart.
            case C1106_AccountVerifyFail_Server78:
            case C1107_AccountVerifyFail_Http:
                return string.Format("账号验证失败，请重新登录试试\n（{0}）", code);
            case C1102_NetConnectFail_Off:
            case C1105_NetConnectFail_Tick:
                return string.Format("网络已断开，请重新登录试试\n（{0}）", code);
            case C1103_NetConnectFail_20s:
                return string.Format("重连失败，请重新登录试试\n（{0}）", code);
            case C1104_PauseTooLong_3min:
                return string.Format("离开时间过长，请重新登录试试\n（{0}）", code);
            case C1108_SelectedVerifyFail_Server:
            case C1109_SelectedVerifyFail_Http:
                return string.Format("选服验证失败，请重新登录试试\n（{0}）", code);
            case C1113_AccountNotVerify:
                return string.Format("账号未验证，请重新登录试试\n（{0}）", code);
            default:
                return code ?? "";
        }
    }
}
