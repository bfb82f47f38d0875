/*
 * Captures the engine's log messages, buffers them into a text file under the persistent data
 * path, and sends error reports and telemetry records to server URLs. Static entry points such as
 * Debug, Info, Error and the Upload* methods filter by the levels in levelList or push strings
 * into static queues. Update on the component writes the buffered lines to the file every frame
 * and starts at most one upload coroutine per queue, guarded by an isUploading flag that the
 * coroutine clears when its request finishes. HandleLog, subscribed in Awake, passes errors and
 * exceptions to UploadAndReportBug, which throttles with timers that Update advances.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Globalization;
using UnityEngine;
using Com.SDK;
using DORVOZA.Common;

#region 系统日志输出类
/// <summary>
/// 系统日志输出类
/// </summary>
public class OutLog : UnityEngine.MonoBehaviour
{
    //日志等级
    private const int DEBUG = 1;
    //信息
    private const int INFO = 2;
    //警告
    private const int WARN = 3;
    //错误
    private const int ERROR = 4;
    //所有日志
    private const int ALL = 5;
    //关闭日志
    private const int CLOSE = 6;

    //是否向服务器报错
    public static bool reportBug = false;
    //客户端输出Log
    public static bool outputLog = false;

    //错误总数
    public static int errorCount = 0;
    //异常总数
    public static int exceptCount = 0;
    //同步建筑升级数目
    public static int syncNodeNum = 0;

    //输入日志的数量级(1=Debug,2=Info,3=Warning,4=Error,5=All,6=Close)
    private static List<int> levelList = new List<int>();

    /// <summary>
    /// One flag per queued channel. Update sets it when it starts that channel's coroutine, and the
    /// coroutine clears it after its request returns, so each queue has at most one request in
    /// flight.
    /// </summary>
    private static bool isUploadingTip = false;
    private static bool isUploadingApm = false;
    private static bool isUploadingData = false;
    private static bool isUploadingStat = false;
    private static bool isUploadingEvent = false;

    //日志操作流
    private string outpath = null;
    /// <summary>
    /// Opened by InitLogFile and written only in Update, which keeps file I/O out of the log
    /// callback.
    /// </summary>
    private StreamWriter writer = null;

    //Log写文件状态
    private static bool initFileSuccess = false;
    /// <summary>
    /// Set once errorCount has reached 500. From then on HandleLog drops every error and exception,
    /// while other message types are still buffered.
    /// </summary>
    private static bool stopHandleLog = false;
    /// <summary>
    /// Lines queued by HandleLog and written to the file on the next Update. If the file is not
    /// available, Update discards them so the list does not grow.
    /// </summary>
    private static List<string> mWriteTxt = new List<string>();
    /// <summary>
    /// Snapshot of mWriteTxt, so the write loop can remove lines from the list while it iterates
    /// over the copy.
    /// </summary>
    private string[] temp = null;

    /// <summary>
    /// Each queue holds preformatted payload strings. The tip, apm, data and stat queues are capped
    /// at 100 entries by the methods that fill them. eventList is deduplicated through codeSet
    /// instead, and viewDebugList keeps only the last 25 entries.
    /// </summary>
    private static Queue<string> tipList = new Queue<string>();
    private static Queue<string> apmList = new Queue<string>();
    private static Queue<string> dataList = new Queue<string>();
    private static Queue<string> statList = new Queue<string>();
    private static Queue<string> eventList = new Queue<string>();
    private static Queue<string> viewDebugList = new Queue<string>();
    /// <summary>
    /// Shared scratch builder for getBugMsg, GetErrorCodeInfo, GetStatCodeInfo and
    /// GetStatVersionInfo. Each of these clears it first and returns its ToString, so two of these
    /// builders must never run interleaved. Methods that declare a local sb shadow this field.
    /// </summary>
    private static StringBuilder sb = new StringBuilder();

    //是否强制上传报错或日志
    public static bool IsMustUpload = false;
    //是否要上传报错到群警报器
    public static bool IsReportBug = false;
    //是否要上传日志到服务器
    public static bool IsUploadLog = false;
    //日志上传最小时间间隔
    public static ulong UploadLogTick = 20;
    //群警报器上传最小时间间隔
    public static ulong ReportLogTick = 10;

    //报错上传计时（秒）
    private static float uploadLogTime = 0;
    /// <summary>
    /// Seconds accumulated from deltaTime in Update and reset to 0 by UploadAndReportBug. They are
    /// compared with ReportLogTick and UploadLogTick. With UploadLogTick at 20, an error arriving
    /// 12 s after the last upload is not sent, and it is not queued for later either.
    /// </summary>
    private static float reportLogTime = 0;

    //搜索关键词
    public static string Content = "";

    /// <summary>
    /// Each URL property yields "" while World.urlCfg is null. Callers treat an empty URL as that
    /// channel being off, both when queuing and when Update starts an upload.
    /// </summary>
    public static string UploadLogUrl { get { return World.urlCfg == null ? "" : World.urlCfg.GetUploadLogUrl(); } }

    public static string UploadTipUrl { get { return World.urlCfg == null ? "" : World.urlCfg.GetUploadTipUrl(); } }

    public static string UploadDataUrl { get { return World.urlCfg == null ? "" : World.urlCfg.GetUploadDataUrl(); } }

    public static string UploadStatUrl { get { return World.urlCfg == null ? "" : World.urlCfg.GetUploadStatUrl(); } }

    public static string UploadApmUrl { get { return World.urlCfg == null ? "" : World.urlCfg.GetUploadApmUrl(); } }
    public static string UploadEventUrl { get { return World.urlCfg == null ? "" : World.urlCfg.GetUploadEventUrl(); } }

    /// <summary>
    /// 首次加载上传一次错误代码的时间
    /// </summary>
    private static Dictionary<string, float> codeTimeDic = new Dictionary<string, float>();

    /// <summary>
    /// 首次加载上传一次监控代码的时间
    /// </summary>
    private static Dictionary<string, float> apmCodeTimeDic = new Dictionary<string, float>();

    /// <summary>
    /// Minimum gap in seconds between two uploads of the same code in UploadErrorCode.
    /// </summary>
    private static float TIME_CODE = 1;

    /// <summary>
    /// Event codes already queued. UploadEventCode queues each code at most once while the process
    /// runs.
    /// </summary>
    private static HashSet<string> codeSet = new HashSet<string>();

    /// <summary>
    /// InitLogFile runs first, so the levels, IsUploadLog and initFileSuccess are settled before
    /// any message reaches HandleLog.
    /// </summary>
    void Awake()
    {
        InitLogFile();
        // This subscription happens even when the file failed to open. HandleLog then returns at
        // its first check, because initFileSuccess is false.
        Application.logMessageReceived += HandleLog;
    }

    /// <summary>
    /// 初始化日志，每次打包前如果要改none日志播报，要在这里改
    /// </summary>
    private void InitLogFile()
    {
        // ALL (5) is added first. On devices ClearLog removes it and only INFO (2) and ERROR (4)
        // remain, so Debug prints nothing there. In the editor, ALL stays and every level prints.
        AddLevel(5);//默认5级，UPDATE出问题时方便玩家导出日志
        if (UnityEngine.Application.platform != RuntimePlatform.WindowsEditor && UnityEngine.Application.platform != RuntimePlatform.OSXEditor)
        {
            ClearLog();
            AddLevel(2);
            AddLevel(4);
            // Bug alerts are enabled only when not connected to the formal server.
            IsReportBug = !AppStart.IsFormalServer;
            IsUploadLog = true;
        }
        else
        {
            IsUploadLog = false;
            IsReportBug = false;
        }
        // When RunMode is 0 no file is opened and initFileSuccess stays false. HandleLog then
        // ignores every message, so nothing reaches UploadAndReportBug, although the queued upload
        // channels still work.
        if (AppStart.RunMode == 0) return;
        {
            outpath = UnityEngine.Application.persistentDataPath + "/outlog.txt";
            try
            {
                if (File.Exists(outpath))
                {
                    File.Delete(outpath);
                }
                // Opens with append false and UTF-8. The header line records the latest and local
                // stream versions from ClientUpdate.
                writer = new StreamWriter(outpath, false, Encoding.UTF8);
                writer.WriteLine(GetCurrentTime() + "init file success:" + ClientUpdate.LatestStreamVersion + "/" + ClientUpdate.LocalStreamVersion);
                writer.Flush();
                initFileSuccess = true;
            }
            catch (Exception e)
            {
                // On failure, file logging stays off for the whole session, because nothing sets
                // initFileSuccess back to true.
                initFileSuccess = false;
                Application.logMessageReceived -= HandleLog;
                UnityEngine.Debug.LogError("init outlog.txt error:" + e.Message);
            }
        }
    }

    void Update()
    {
        // Both timers advance every frame, whether or not anything was logged.
        reportLogTime += UnityEngine.Time.deltaTime;
        uploadLogTime += UnityEngine.Time.deltaTime;

        //log日志
        if (mWriteTxt.Count > 0)
        {
            // Without a file, pending lines are thrown away and the upload checks below are
            // skipped for this frame.
            if (!initFileSuccess) { mWriteTxt.Clear(); return; }
            try
            {
                temp = mWriteTxt.ToArray();
                string logInfo;
                foreach (string info in temp)
                {
                    logInfo = info;
                    writer.WriteLine(logInfo);
                    // Remove deletes the first equal entry. With duplicate lines, each iteration
                    // removes one copy, so the list ends empty.
                    mWriteTxt.Remove(info);
                }
                writer.Flush();
            }
            catch (Exception e)
            {
                // A write failure turns file logging off and unhooks HandleLog, so later engine
                // messages are neither buffered nor uploaded.
                initFileSuccess = false;
                Application.logMessageReceived -= HandleLog;
                UnityEngine.Debug.LogError("write outlog.txt error:" + e.Message);
            }
        }

        // At most one tip upload starts per frame. If three tips are queued, they go out one after
        // another, each in the first Update after the previous coroutine has cleared
        // isUploadingTip.
        if (tipList.Count > 0 && !isUploadingTip && IsUploadLog && !string.IsNullOrEmpty(UploadTipUrl))
        {
            isUploadingTip = true;
            StartCoroutine(uploadTip(tipList.Dequeue()));
        }

        if (apmList.Count > 0 && !isUploadingApm && IsUploadLog && !string.IsNullOrEmpty(UploadApmUrl))
        {
            isUploadingApm = true;
            StartCoroutine(uploadApm(apmList.Dequeue()));
        }

        if (dataList.Count > 0 && !isUploadingData && IsUploadLog && !string.IsNullOrEmpty(UploadDataUrl))
        {
            isUploadingData = true;
            StartCoroutine(uploadData(dataList.Dequeue()));
        }

        if (statList.Count > 0 && !isUploadingStat && IsUploadLog && !string.IsNullOrEmpty(UploadStatUrl))
        {
            isUploadingStat = true;
            StartCoroutine(uploadStat(statList.Dequeue()));
        }

        // Unlike the other channels, events ignore IsUploadLog and need isNewLoginPlayer instead.
        // A non-empty UploadEventUrl implies World.urlCfg is non-null, so the call that follows it
        // has an object to run on.
        if (eventList.Count > 0 && !isUploadingEvent && !string.IsNullOrEmpty(UploadEventUrl) && World.urlCfg.isNewLoginPlayer())
        {
            isUploadingEvent = true;
            StartCoroutine(uploadEvent(eventList.Dequeue()));
        }

    }

    /// <summary>
    /// Callback for every engine log message. Errors and exceptions are counted, written and handed
    /// to UploadAndReportBug. All other types are only written.
    /// </summary>
    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (!initFileSuccess) return;

        if (type == LogType.Error || type == LogType.Exception)
        {
            if (stopHandleLog) return;

            // Only LogType.Error increments errorCount. After 500 such errors, the next error or
            // exception sends one final report with its stack trace as an exception, then
            // stopHandleLog blocks all later ones.
            if (errorCount >= 500)
            {
                stopHandleLog = true;
                string bugMsg = "异常数量过多，已建议玩家重新登录，最新异常是：\n" + logString + "\n" + stackTrace;
                UploadAndReportBug(bugMsg, true);
            }
            else
            {
                if (type == LogType.Error)
                {
                    errorCount++;
                    // Errors are stored without their stack trace. Exceptions store the message
                    // and the trace as two lines and pass isExcept true, which is what allows a
                    // bug alert.
                    mWriteTxt.Add(logString + "\n");
                    UploadAndReportBug(logString, false);
                }
                else
                {
                    exceptCount++;
                    mWriteTxt.Add(logString);
                    mWriteTxt.Add(stackTrace + "\n");
                    UploadAndReportBug(logString + "\n" + stackTrace, true);
                }
            }
        }
        else
        {
            // Info, warning and assert messages are written to the file but never uploaded.
            if (initFileSuccess)
            {
                mWriteTxt.Add(logString);
            }
        }
    }

    #region 输出重要的Log日志信息
    /// <summary>
    /// 输出重要的Log日志信息
    /// </summary>
    /// <param name="info">日志内容</param>
    public static void Important(string info, bool isShowTime = false)
    {
        try
        {
            // The timestamp is prepended and the text goes out through Debug.Log, so it comes back
            // through HandleLog into the file buffer. isShowTime appends the seconds elapsed since
            // startup.
            info = GetCurrentTime() + info;
            if (isShowTime) { info += ",time=" + Time.realtimeSinceStartup; }
            UnityEngine.Debug.Log(info);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("error:" + e.Message);
        }
    }

    public static void ViewDebug(string info)
    {
        if (!World.tswitch.isOpenViewDebug) return;
        info = GetCurrentTime(false) + info;
        viewDebugList.Enqueue(info);
        // Keeps a rolling window of 25 lines. The 26th entry pushes out the oldest one.
        if (viewDebugList.Count > 25) viewDebugList.Dequeue();

        // The whole visible text is rebuilt from the window on every call and handed to FPSView.
        StringBuilder sb = new StringBuilder();
        string[] temp = viewDebugList.ToArray();
        for (int i = 0; i < temp.Length; i++)
        {
            sb.Append(temp[i]).Append("\n");
        }
        Singleton<FPSView>.Instance.UpdateDebugText(sb.ToString());
    }
    #endregion

    #region 添加日志等级类型
    /// <summary>
    /// 添加日志等级类型
    /// </summary>
    /// <param name="level">类型数组</param>
    public static void AddLevel(int level)
    {
        // Non-positive levels are ignored. Unlike the string overload, this overload can add a
        // level that is already present.
        if (level > 0) {
            levelList.Add(level);        
        }        
    }
    /// <summary>
    /// 添加日志等级类型
    /// </summary>
    /// <param name="format">类型数组 例："1、2、3"</param>
    public static void AddLevel(string format)
    {
        if (format == null || format.Equals(String.Empty)) return;

        // Splits on commas. For example, "1,2,3" adds 1, 2 and 3, each only if absent. int.Parse
        // throws on any piece that is not an integer, and that stops the loop.
        string[] strs = format.Split(new char[] { ',' });
        if (strs == null || strs.Length < 1) return;

        int level = 0;
        foreach (string s in strs)
        {
            level = int.Parse(s);
            if (levelList.IndexOf(level) == -1) levelList.Add(level); 
        }
    }
    #endregion

    /// <summary>
    /// 清理日志
    /// </summary>
    public static void ClearLog()
    {
        // After this call, Debug, Info and Error print nothing until a level is added again.
        levelList.Clear();
    }

    #region 输出DEBUG调试信息
    /// <summary>
    /// 输出DEBUG调试信息
    /// </summary>
    /// <param name="name">工程名称</param>
    /// <param name="log">日志内容</param>
    public static void Debug(string name, string log)
    {
        // Passes if DEBUG or ALL is present. Info and Error below check their own level the same
        // way.
        if (levelList.IndexOf(DEBUG) != -1 || levelList.IndexOf(ALL) != -1)
        {
            Format(name, "DEBUG", log);
        }
    }
    /// <summary>
    /// 输出DEBUG调试信息
    /// </summary>
    /// <param name="obj">This对象</param>
    /// <param name="log">日志内容</param>
    public static void Debug(object obj, string log)
    {
        // Uses the runtime type name of obj, so obj must be non-null.
        Debug(obj.GetType().Name, log);
    }

    /// <summary>
    /// Joins the arguments with ", " and writes null ones as "null". For example, Debug(this, 1,
    /// null, "a") logs "1, null, a".
    /// </summary>
    public static void Debug(object obj, params object[] args)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < args.Length; i++)
        {
            if (i > 0) sb.Append(", ");
            if (args[i] == null) sb.Append("null");
            else sb.Append(args[i].ToString());
        }
        Debug(obj, sb.ToString());
    }

    #endregion

    #region 输出INFO信息
    /// <summary>
    /// 输出INFO信息
    /// </summary>
    /// <param name="name">工程名称</param>
    /// <param name="log">日志内容</param>
    public static void Info(string name, string log)
    {               
        if (levelList.IndexOf(INFO) != -1 || levelList.IndexOf(ALL) != -1)
        {
            Format(name, "INFO", log);
        }
    }
    /// <summary>
    /// 输出INFO信息
    /// </summary>
    /// <param name="obj">This对象</param>
    /// <param name="log">日志内容</param>
    public static void Info(object obj, string log)
    {
        Info(obj.GetType().Name, log);
    }
    #endregion

    #region 输出Error信息
    /// <summary>
    /// 输出Error信息
    /// </summary>
    /// <param name="name">工程名称</param>
    /// <param name="log">日志内容</param>    
    public static void Error(string name, string log)
    {        
        if (levelList.IndexOf(ERROR) != -1 || levelList.IndexOf(ALL) != -1)
        {
            Format(name, "ERROR", log);
        }
    }
    /// <summary>
    /// 输出Error信息
    /// </summary>
    /// <param name="obj">This对象</param>
    /// <param name="log">日志内容</param>    
    public static void Error(object obj, string log)
    {
        Error(obj.GetType().Name, log);
    }
    #endregion

    #region 格式化日志
    /// <summary>
    /// 格式化日志
    /// </summary>
    /// <param name="name">工程名称</param>
    /// <param name="level">类型</param>
    /// <param name="log">日志内容</param>    
    private static void Format(string name, string level, string log)
    {
        // When World.tswitch is still null, logging goes ahead. Only an explicit isCloseOutLog
        // suppresses it.
        if (World.tswitch != null && World.tswitch.isCloseOutLog) return;

        StringBuilder sb = new StringBuilder();
        // The output is the bracketed timestamp followed directly by the log text.
        sb.Append("[" + DateTime.Now.ToString("MM-dd HH:mm:ss fff", DateTimeFormatInfo.InvariantInfo) + "]");
        sb.Append(log);

        if (level.Equals("ERROR"))
        {
            // Going through LogError means HandleLog counts this message as an error and may
            // upload it.
            UnityEngine.Debug.LogError(sb);
        }
        else if (level.Equals("WARIN"))
        {
            UnityEngine.Debug.LogWarning(sb);
        }
        else
        {
            UnityEngine.Debug.Log(sb);
        }
    }

    /// <summary>
    /// 获取时间
    /// </summary>
    private static string GetCurrentTime(bool all = true)
    {
        DateTime now = DateTime.Now;

        #region (Best)使用封装好的日期字符串参数方法
        // all=true gives month-day plus time with milliseconds. all=false, used by ViewDebug,
        // gives only the time of day.
        if (all) { return now.ToString("[MM-dd HH:mm:ss fff]",DateTimeFormatInfo.InvariantInfo); }
        else { return now.ToString("[HH:mm:ss fff]", DateTimeFormatInfo.InvariantInfo); }

        #endregion
    }

    public static string GetCurrentTime2()
    {
        DateTime now = DateTime.Now;
        return now.ToString("MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
    }

    public static ulong GetTimestamp()
    {
        DateTime now = DateTime.Now;
        // Whole seconds between the local time now and the fixed DateTime built here, with the
        // fraction dropped by the ulong cast. Every upload form sends this as its time field.
        return (ulong)(now - new DateTime(190, 1, 1, 0, 0, 0, 0)).TotalSeconds;
    }
    #endregion

    #region C#发送http请求上传本地的错误日志
    public void UploadAndReportBug(string msg, bool isExcept)
    {
        // Messages containing "ReceiveQuitGame" are neither alerted nor uploaded.
        if (msg.IndexOf("ReceiveQuitGame") > -1) return;

        string bug;
        // At most one alert check happens per ReportLogTick seconds. The timer resets even when no
        // alert is sent. For example, an error at 12 s resets it, so an exception at 15 s is not
        // alerted.
        if (reportLogTime >= ReportLogTick)
        {
            reportLogTime = 0;
            if ((IsReportBug || !AppStart.IsFormalServer) && isExcept)
            {
                bug = getBugMsg(msg);
                BugAlert(bug);
            }
        }
        // IsMustUpload can stand in for IsUploadLog, but the UploadLogTick interval still applies.
        // It is cleared as soon as one upload has started.
        if (uploadLogTime >= UploadLogTick && (IsMustUpload || IsUploadLog))
        {
            IsMustUpload = false;
            uploadLogTime = 0;
            bug = getBugMsg(msg);

            //上传每个玩家对应的错误数量日志log包
            if (!string.IsNullOrEmpty(UploadLogUrl))
            {
                // uploadBug has no in-flight flag. Its rate is limited only by uploadLogTime.
                StartCoroutine(uploadBug(bug));
            }
        }
    }

    private static IEnumerator uploadBug(string bug)
    {
        // Waits for the end of the frame before reading LoginModel and building the form.
        yield return new WaitForEndOfFrame();
        WWWForm form = new WWWForm();
        string serverId = string.IsNullOrEmpty(Singleton<LoginModel>.Instance.serverId) ? "0" : Singleton<LoginModel>.Instance.serverId;
        string force = IsMustUpload ? "1" : "0";
        string timestamp = GetTimestamp().ToString();
        string sign = "YOUR_UPLOAD_SIGN";
        form.AddField("serverId", serverId);
        form.AddField("bug", bug);
        form.AddField("force", force);
        form.AddField("time", timestamp);
        form.AddField("verify", sign);
        WWW www = new WWW(UploadLogUrl, form);
        yield return www;
        if (www.error != null)
        {
            www.Dispose();
            // A failed request is retried once with the same form. The outcome of the retry is not
            // reported anywhere.
            www = new WWW(UploadLogUrl, form);
            yield return www;
            if (www.error != null)
            {
                www.Dispose();
            }
            else
            {
                www.Dispose();
                www = null;
            }
        }
        else
        {
            www.Dispose();
            www = null;
        }
    }

    /// <summary>
    /// Sends the same fields as uploadBug to the tip URL. isUploadingTip is cleared whether or not
    /// the request failed, so a failed tip is dropped rather than queued again.
    /// </summary>
    private static IEnumerator uploadTip(string bug)
    {
        yield return new WaitForEndOfFrame();
        WWWForm form = new WWWForm();
        string serverId = string.IsNullOrEmpty(Singleton<LoginModel>.Instance.serverId) ? "0" : Singleton<LoginModel>.Instance.serverId;
        string force = IsMustUpload ? "1" : "0";
        string timestamp = GetTimestamp().ToString();
        string sign = "YOUR_UPLOAD_SIGN";
        form.AddField("serverId", serverId);
        form.AddField("bug", bug);
        form.AddField("force", force);
        form.AddField("time", timestamp);
        form.AddField("verify", sign);
        WWW www = new WWW(UploadTipUrl, form);
        yield return www;
        www.Dispose();
        www = null;
        isUploadingTip = false;
    }

    /// <summary>
    /// Same form as uploadTip, with the payload in the "bug" field, sent to the data URL.
    /// </summary>
    private static IEnumerator uploadData(string data)
    {
        yield return new WaitForEndOfFrame();
        WWWForm form = new WWWForm();
        string serverId = string.IsNullOrEmpty(Singleton<LoginModel>.Instance.serverId) ? "0" : Singleton<LoginModel>.Instance.serverId;
        string force = IsMustUpload ? "1" : "0";
        string timestamp = GetTimestamp().ToString();
        string sign = "YOUR_UPLOAD_SIGN";
        form.AddField("serverId", serverId);
        form.AddField("bug", data);
        form.AddField("force", force);
        form.AddField("time", timestamp);
        form.AddField("verify", sign);
        WWW www = new WWW(UploadDataUrl, form);
        yield return www;
        www.Dispose();
        www = null;
        isUploadingData = false;
    }

    /// <summary>
    /// Same form again, sent to the stat URL. The payload comes from GetStatCodeInfo or
    /// GetStatVersionInfo.
    /// </summary>
    private static IEnumerator uploadStat(string data)
    {
        yield return new WaitForEndOfFrame();
        WWWForm form = new WWWForm();
        string serverId = string.IsNullOrEmpty(Singleton<LoginModel>.Instance.serverId) ? "0" : Singleton<LoginModel>.Instance.serverId;
        string force = IsMustUpload ? "1" : "0";
        string timestamp = GetTimestamp().ToString();
        string sign = "YOUR_UPLOAD_SIGN";
        form.AddField("serverId", serverId);
        form.AddField("bug", data);
        form.AddField("force", force);
        form.AddField("time", timestamp);
        form.AddField("verify", sign);
        WWW www = new WWW(UploadStatUrl, form);
        yield return www;
        www.Dispose();
        www = null;
        isUploadingStat = false;
    }

    /// <summary>
    /// Sends the event as a GET request whose query string is built by AppendToSb, rather than as a
    /// posted form.
    /// </summary>
    private static IEnumerator uploadEvent(string code)
    {
        yield return new WaitForEndOfFrame();
        StringBuilder sb = new StringBuilder();
        sb.Append(UploadEventUrl).Append("?");
        AppendToSb(sb, "platform", SDKManager.GetPlatformId(), true);
        AppendToSb(sb, "device", PhoneUtil.GetPhoneType());
        AppendToSb(sb, "account_name", Singleton<LoginModel>.Instance.suid);
        AppendToSb(sb, "event_id", code);
        AppendToSb(sb, "did", SystemInfo.deviceUniqueIdentifier);
        AppendToSb(sb, "device_name", SystemInfo.deviceModel);
        WWW www = new WWW(sb.ToString());
        yield return www;
        www.Dispose();
        www = null;
        isUploadingEvent = false;

    }

    /// <summary>
    /// An empty key is skipped. isFirst leaves out the "&amp;", so the first pair follows the "?"
    /// directly, as in "?platform=..&amp;device=..".
    /// </summary>
    private static void AppendToSb(StringBuilder sb, string key, string value, bool isFirst = false)
    {
        if (string.IsNullOrEmpty(key)) return;
        if (isFirst)
            sb.Append(key).Append("=").Append(value);
        else
            sb.Append("&").Append(key).Append("=").Append(value);
    }

    private static IEnumerator uploadApm(string bug)
    {
        yield return new WaitForEndOfFrame();
        WWWForm form = new WWWForm();
        // The payload is "code$info" from UploadApmCode. Only the first two '$'-separated pieces
        // are used, so "E1$a$b" sends code E1 and code_msg a.
        string[] strs = bug.Split('$');
        form.AddField("server_id", string.IsNullOrEmpty(Singleton<LoginModel>.Instance.serverId) ? "0" : Singleton<LoginModel>.Instance.serverId);
        form.AddField("uid", string.IsNullOrEmpty(Singleton<LoginModel>.Instance.suid) ? "0" : Singleton<LoginModel>.Instance.suid);
        form.AddField("log_time", GetTimestamp().ToString());
        form.AddField("code", strs[0]);
        form.AddField("code_msg", strs.Length > 1 ? strs[1] : "");
        form.AddField("did", PhoneUtil.deviceID);
        form.AddField("device", World.isIosPhone ? "ios" : "android");
        form.AddField("device_name", PhoneUtil.device);
        form.AddField("game_version", Application.version + "(" + ClientUpdate.LocalStreamVersion + ")");
        form.AddField("os", PhoneUtil.os);
        form.AddField("os_version", PhoneUtil.os_version);
        form.AddField("Mno", PhoneUtil.mno);
        form.AddField("Nm", PhoneUtil.nm);

        WWW w1 = new WWW(UploadApmUrl, form);
        yield return w1;
        w1.Dispose();
        w1 = null;
        isUploadingApm = false;
    }

    public static string getBugMsg(string message)
    {
        //为了控制上报长度，限制报的exception msg在一个范围内
        if (!string.IsNullOrEmpty(message) && message.Length > 4096)
        {
            // Caps the message at 4096 characters before it is embedded.
            message = message.Substring(0, 4096);
        }

        // Clears the shared builder. The result is a header line starting with "BASE" and made of
        // '$'-separated client, account, device and location fields, then an
        // "ERROR$errors$exceptions" line, then the message.
        sb.Remove(0, sb.Length);

        //基础信息
        sb.AppendFormat("\nBASE${0}${1}${2}$", ClientUpdate.LatestStreamVersion, ClientUpdate.LocalStreamVersion, Application.version);
        sb.AppendFormat("{0}${1}$", AppStart.RunMode, AppStart.ServerType);
        sb.AppendFormat("{0}${1}${2}$", Application.bundleIdentifier, SDKManager.fnRawPlatformId, SDKManager.fnRawPlatformTag);
        sb.AppendFormat("{0}$", string.IsNullOrEmpty(Singleton<LoginModel>.Instance.suid) ? "0" : Singleton<LoginModel>.Instance.suid);
        sb.AppendFormat("{0}$", Singleton<LoginModel>.Instance.platformAccountName);//平台账号
        sb.AppendFormat("{0}${1}$", Singleton<PersonCenterModule>.Instance.myPcData != null ? Singleton<PersonCenterModule>.Instance.myPcData.name : Singleton<LoginModel>.Instance.userName, World.pid);

        // DateTime ticks are 100 ns, so dividing by 10,000,000 turns the ticks elapsed since
        // World.startTimestamp into seconds, which GetTimeForHMS formats.
        sb.AppendFormat("{0}${1}$", World.myInfo.lbsProvinceCode, CommonUtils.GetTimeForHMS((int)((DateTime.Now.Ticks - World.startTimestamp) / 10000000)));

        sb.AppendFormat("{0}${1} {2}${3}${4}${5}$", PhoneUtil.device, PhoneUtil.os, PhoneUtil.os_version, SystemInfo.deviceUniqueIdentifier, PhoneUtil.nm, PhoneUtil.mno);

        sb.AppendFormat("{0}${1}\n", World.myInfo.lbsCity, World.myInfo.myIp);

        //错误数量
        sb.AppendFormat("ERROR${0}${1}\n", errorCount, exceptCount);
        sb.Append(message).Append("\n");
        return sb.ToString();
    }

    public static void BugAlert(string msg)
    {
        // Does nothing outside Android. There it calls the static Java method unityBugAlert on the
        // class of the current Unity activity, passing the report text.
        if (Application.platform != RuntimePlatform.Android) return;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo != null) { jo.CallStatic("unityBugAlert", msg); }
    }
    #endregion

    public static void UploadErrorCode(string code, string info = "")
    {
        if (!IsUploadLog) return;
        // Per-code throttle. If code X is sent at 10.0 s, a repeat at 10.5 s is dropped and one at
        // 11.2 s is sent.
        if (codeTimeDic.ContainsKey(code) && Time.realtimeSinceStartup - codeTimeDic[code] < TIME_CODE) return;

        info = TrimInfo(info);

        // The time is recorded only after the throttle check passes, so dropped calls do not
        // extend the wait.
        codeTimeDic[code] = Time.realtimeSinceStartup;
        if (!string.IsNullOrEmpty(info) && info.Length > 4096)
        {
            info = info.Substring(0, 4096);
        }

        // One call produces two records: a tip with the full client context and an APM entry.
        AddTip(GetErrorCodeInfo(code, info));

        UploadApmCode(code, info);
    }

    public static void UploadApmCode(string code, string info = "")
    {
        if (!IsUploadLog) return;
        info = TrimInfo(info);

        if (!string.IsNullOrEmpty(info) && info.Length > 4096)
        {
            info = info.Substring(0, 4096);
        }

        // apmCodeTimeDic is updated here, but UploadApmCode itself has no throttle.
        apmCodeTimeDic[code] = Time.realtimeSinceStartup;
        // Joined with '$', which uploadApm splits back into code and code_msg.
        AddApm(code + "$" + info);
    }

    public static void UploadEventCode(string code)
    {
        // Each code is queued only once per run, and only for new-login players with an event URL
        // configured.
        if (!string.IsNullOrEmpty(UploadEventUrl) && World.urlCfg.isNewLoginPlayer() && !codeSet.Contains(code))
        {
            Info(null, "UploadEventCode:code=" + code);
            eventList.Enqueue(code);
            codeSet.Add(code);
        }
    }

    public static void UploadImportantData(string data)
    {
        if (!IsUploadLog) return;
        // Once 100 records are pending, new ones are dropped silently.
        if (!string.IsNullOrEmpty(UploadDataUrl) && dataList.Count < 100)
        {
            dataList.Enqueue(data);
        }
    }

    public static void UploadStatData(string code)
    {
        if (!IsUploadLog) return;
        if (!string.IsNullOrEmpty(UploadStatUrl) && statList.Count < 100)
        {
            // Queued while the stat URL is set and fewer than 100 stat records are waiting. It
            // shares its queue and cap with UploadVersionData.
            statList.Enqueue(GetStatCodeInfo(code));
        }
    }

    public static void UploadVersionData()
    {
        if (!IsUploadLog) return;
        if (!string.IsNullOrEmpty(UploadStatUrl) && statList.Count < 100)
        {
            statList.Enqueue(GetStatVersionInfo());
        }
    }

    private static string TrimInfo(string info)
    {
        if (!string.IsNullOrEmpty(info))
        {
            info = info.Trim();
            // Line breaks become spaces, so the info stays on one line inside the '$'-separated
            // records.
            info = info.Replace("\n", " ");
        }
        return info;
    }

    /// <summary>
    /// 上传code,info,startId,uid,version,clientTime,plat,platType,deviceId,model,network,platform,platId,osVer,area
    /// </summary>
    private static string GetErrorCodeInfo(string code, string info)
    {
        sb.Remove(0, sb.Length);
        // Elapsed seconds since World.startTimestamp, computed the same way as in getBugMsg.
        long time = (DateTime.Now.Ticks - World.startTimestamp) / 10000000;
        string uid = string.IsNullOrEmpty(Singleton<LoginModel>.Instance.suid) ? "0" : Singleton<LoginModel>.Instance.suid;

        sb.AppendFormat("code${0}${1}$", code, info);
        sb.AppendFormat("{0}${1}${2}$", time, uid, UnityEngine.Application.version);
        sb.AppendFormat("{0}${1}${2}$", Singleton<LoginModel>.Instance.serverId, AppStart.RunMode, AppStart.ServerType);
        sb.AppendFormat("{0}${1}${2}$", SystemInfo.deviceUniqueIdentifier, PhoneUtil.nm, PhoneUtil.mno);
        sb.AppendFormat("{0}${1}${2}$", SDKManager.fnRawPlatformId, SDKManager.fnRawPlatformTag, Singleton<LoginModel>.Instance.pid);
        sb.AppendFormat("{0}${1} {2}${3}{4}", SystemInfo.deviceModel, PhoneUtil.os, PhoneUtil.os_version, World.myInfo.lbsProvinceCode, World.myInfo.lbsCity);

        return sb.ToString();
    }

    private static string GetStatCodeInfo(string code)
    {
        sb.Remove(0, sb.Length);
        // '$' separates the groups and '=' separates the values within a group. The code comes
        // last.
        sb.AppendFormat("{0}${1}={2}={3}", AppStart.RunMode, AppStart.ServerType, Singleton<LoginModel>.Instance.lineId, Singleton<LoginModel>.Instance.pid);
        sb.AppendFormat("${0}={1}={2}={3}={4}", World.myInfo.lbsProvinceCode, World.myInfo.lbsCity, PhoneUtil.nm, PhoneUtil.mno, SDKManager.fnRawPlatformTag);
        sb.AppendFormat("${0}", code);

        return sb.ToString();
    }

    private static string GetStatVersionInfo()
    {
        sb.Remove(0, sb.Length);
        sb.AppendFormat("ver${0}${1}${2}", AppStart.RunMode, AppStart.ServerType, Singleton<LoginModel>.Instance.pid);
        sb.AppendFormat("${0}${1}${2}", SDKManager.fnRawPlatformTag, Application.version, ClientUpdate.LocalStreamVersion);

        return sb.ToString();
    }

    private static void AddTip(string tip)
    {
        // Records are dropped when the tip URL is empty or 100 tips are already waiting. AddApm
        // applies the same rule to the APM queue.
        if (!string.IsNullOrEmpty(UploadTipUrl) && tipList.Count < 100)
        {
            tipList.Enqueue(tip);
        }
    }

    private static void AddApm(string tip)
    {
        if (!string.IsNullOrEmpty(UploadApmUrl) && apmList.Count < 100)
        {
            apmList.Enqueue(tip);
        }
    }

    private static string GetBigVersion()
    {
        return "ccdzz";
    }
}
#endregion
