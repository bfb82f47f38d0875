/// <summary>
/// Static debug switches for the game master. The -1 and 0f defaults appear to mean that no
/// override is set.
/// </summary>
public class GmCfg
{
    public static bool isShowMonitor = false;//是否显示蛇总管理列表
    public static bool isHideLight = false;//是否隐藏光点
    public static bool isHideBillboard = false;//是否隐藏飞字   
    public static bool isOpenAI = false; // 是否开启机器人
    public static int aiLevel = -1; // 机器人策略
    public static int aiNum = -1; // 机器人数量
    public static int aiTime = -1; // 机器人策略切换时间
    public static int aiInitLen = -1; // 机器人初始长度
    public static int aiInitNode = -1; // 机器人初始节点
    public static float aiSpeed = 0f; // 机器人移动速度
    public static float aiSpeedRate = 0f; // 机器人速度倍数
    public static float minTurnAngle = 0f; // 机器人转弯最小限制
    public static float maxTurnAngle = 0f; // 机器人转弯最大限制
	/// <summary>
	/// Unlike the other fields, this one and isStop have no explicit default, so they start at 0
	/// and false.
	/// </summary>
	public static int disconnectTime;// 断开
	public static int stickMoveRadius = 0;// 手柄移动半径
	public static bool isStop;
}
