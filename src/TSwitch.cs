/// <summary>
/// Holds a set of runtime switches and settings: debug and display toggles, logging and reporting
/// intervals, a default snake id, login identifiers and a location string. Each member is a plain
/// backing field with a public getter and setter and no checks, so any code can read or change it
/// while the game runs. It derives from the non-generic Com.Data.TData. Unlike the generic table
/// classes in this folder, it declares no fileName or static lookup helpers.
/// </summary>
public class TSwitch : Com.Data.TData
{
    //----SwitchTable
    private bool m_ingoreServerState;//无视服务器状态
    public bool ingoreServerState
    {
        get { return this.m_ingoreServerState; }
        set { this.m_ingoreServerState = value; }
    }
    private bool m_isOpenFps;//FPS开关
    public bool isOpenFps
    {
        get { return this.m_isOpenFps; }
        set { this.m_isOpenFps = value; }
    }
    private bool m_isOpenViewDebug;//打开UI Debug模式
    public bool isOpenViewDebug
    {
        get { return this.m_isOpenViewDebug; }
        set { this.m_isOpenViewDebug = value; }
    }
    private bool m_isOpenStat;//打开打点数据开关
    public bool isOpenStat
    {
        get { return this.m_isOpenStat; }
        set { this.m_isOpenStat = value; }
    }
    private bool m_isOpenTrack;//打开打点标识开关
    public bool isOpenTrack
    {
        get { return this.m_isOpenTrack; }
        set { this.m_isOpenTrack = value; }
    }
    private bool m_isOpenPing;//ping开关
    public bool isOpenPing
    {
		get {return this.m_isOpenPing;}
        set { this.m_isOpenPing = value; }
    }
    private bool m_isOpenData;//打开数据统计显示开关
    public bool isOpenData
    {
        get { return this.m_isOpenData; }
        set { this.m_isOpenData = value; }
    }
    private bool m_isOpenDrawLine;//打开画线
    public bool isOpenDrawLine
    {
        get { return this.m_isOpenDrawLine; }
        set { this.m_isOpenDrawLine = value; }
    }
    /// <summary>
    /// Like every bool switch here, it is false until something sets it. Code reading it must treat
    /// true as the active state named by the property.
    /// </summary>
    private bool m_isDontShowGm;
    public bool isDontShowGm
    {
        get { return this.m_isDontShowGm; }
        set { this.m_isDontShowGm = value; }
    }
    private bool m_isShowAiBtn;
    public bool isShowAiBtn
    {
        get { return this.m_isShowAiBtn; }
        set { this.m_isShowAiBtn = value; }
    }
    private bool m_isReportBug;
    public bool isReportBug
    {
        get { return this.m_isReportBug; }
        set { this.m_isReportBug = value; }
    }
    private bool m_isPrintCmd;
    public bool isPrintCmd
    {
        get { return this.m_isPrintCmd; }
        set { this.m_isPrintCmd = value; }
    }
    private bool m_IsOpenNameInfo;
    public bool isOpenNameInfo
    {
        get { return this.m_IsOpenNameInfo; }
        set { this.m_IsOpenNameInfo = value; }
    }

    private bool m_isOpenSpaceDead;
    public bool isOpenSpaceDead
    {
        get { return this.m_isOpenSpaceDead; }
        set { this.m_isOpenSpaceDead = value; }
    }
    

    private bool m_isCloseOutLog;
    public bool isCloseOutLog
    {
        get { return this.m_isCloseOutLog; }
        set { this.m_isCloseOutLog = value; }
    }
    /// <summary>
    /// An int with no unit or range enforced here. Zero and negative values are stored as given,
    /// and the code that reads the value decides what they mean.
    /// </summary>
    private int m_reportLogTime;
    public int reportLogTime
    {
        set { this.m_reportLogTime = value; }
        get { return this.m_reportLogTime; }
    }
    private int m_uploadLogTime;
    public int uploadLogTime
    {
        set { this.m_uploadLogTime = value; }
        get { return this.m_uploadLogTime; }
    }
    /// <summary>
    /// Stored without checking that a snake row with this id exists.
    /// </summary>
    private int m_defaultSnakeId;
    public int defaultSnakeId
    {
        get { return this.m_defaultSnakeId; }
        set { this.m_defaultSnakeId = value; }
    }
    private string m_loginSuid;
    public string loginSuid
    {
        get { return this.m_loginSuid; }
        set { this.m_loginSuid = value; }
    }
    private string m_loginAccount;
    public string loginAccount
    {
        get { return this.m_loginAccount; }
        set { this.m_loginAccount = value; }
    }
    /// <summary>
    /// Both coordinates are kept in one string, and nothing here parses it or checks its format.
    /// </summary>
    private string m_longtitudeAndLatitude;
    public string longtitudeAndLatitude
    {
        get { return this.m_longtitudeAndLatitude; }
        set { this.m_longtitudeAndLatitude = value; }
    }
    /// <summary>
    /// Unlike the other is-prefixed switches, this is an int, so callers compare it with a number
    /// instead of testing it as true or false.
    /// </summary>
    private int m_isOpenPcChat;
    public int isOpenPcChat
    {
        get { return this.m_isOpenPcChat; }
        set { this.m_isOpenPcChat = value; }
    }
}
