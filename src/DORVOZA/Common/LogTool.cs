/*
 * Debug logger gated by isTest: on Android it appends each message to a file in persistent data,
 * and on other platforms it passes the message to Unity's console. Init must run before Log on
 * Android, since it opens the writer, and OnDestroy closes it.
 */
using UnityEngine;
using System.IO;
using System.Text;

namespace DORVOZA.Common
{
    /// <summary>
    /// 日志工具（Android）
    /// </summary>
    public class LogTool
    {
        #region _
        private static ILogger logger;
        /// <summary>
        /// Defaults lazily to Unity's Debug.logger but can be replaced; the logging methods in this
        /// class write directly and do not go through it.
        /// </summary>
        public static ILogger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = Debug.logger;
                }
                return logger;
            }
            set { logger = value; }
        }

        public static string outPath;
        private static StreamWriter writer;
        #endregion

        public static bool isTest = true;

        public static void Init()
        {
            if (isTest)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    outPath = Application.persistentDataPath + "/ChatSystemLog.txt";
                    // The previous run's file is deleted, so each Init starts a fresh log even
                    // though the writer opens in append mode.
                    if (File.Exists(outPath))
                    {
                        File.Delete(outPath);
                    }
                    writer = new StreamWriter(outPath, true, Encoding.UTF8);
                }
            }
        }

        public static void Log(object msg)
        {
            if (isTest)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    try
                    {
                        string log = "";
                        log = msg.ToString();
                        // Flushing after every line keeps the file complete if the app is killed;
                        // a writer that was never opened ends in the catch and is reported to the
                        // console.
                        writer.WriteLine(log);
                        writer.Flush();
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogError("init outlog.txt error:" + e.Message);
                    }
                }
                else
                    Debug.Log(msg);
            }
        }

        public static void OnDestroy()
        {
            if (writer != null)
                writer.Close();
        }
    }
}
