/*
 * Static log used across the common code: Info always writes a timestamped line, while Debug,
 * DebugWarning and DebugError do nothing until Enable is called. On Android and iPhone, Debug and
 * Info lines go to a file in persistent data opened by Init; elsewhere, and for warnings and
 * errors, they go to Unity's console. Init also hooks Main's destroy event so that
 * ExecuteOnDestroy subscribers run when Main is destroyed.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace DORVOZA.Common
{
    public static class SystemLog
    {
        private static bool isEnable;

        public static event Action<string> DebugEvent;

        public static event Action ExecuteOnDestroy;

        #region _
        public static string outPath;
        private static StreamWriter writer;
        #endregion

        /// <summary>
        /// Unity Android
        /// System.out Mono  写在/Data/Documents/会导致iOS提交审核被拒（含有私有API）
        /// </summary>
        public static void Init()
        {
            // Main.Instance must exist when Init runs, and each call adds another subscription.
            Main.Instance.ExecuteOnDestroy += OnDestroy;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                outPath = Application.persistentDataPath + "/ChatSystem.txt";
                if (File.Exists(outPath))
                {
                    try
                    {
                        // If the old file cannot be deleted, "(1)" is appended to the path and the
                        // new file is opened there instead.
                        File.Delete(outPath);
                    }
                    catch
                    {
                        outPath += "(1)";
                    }
                }
                // Opened in append mode, so with the "(1)" name a file left from an earlier run
                // keeps growing.
                writer = new StreamWriter(outPath, true, Encoding.UTF8);
            }
        }

        public static void Enable()
        {
            isEnable = true;
        }

        public static void Debug(object msg)
        {
            if (isEnable)
            {
                //导出txt文件
                string log = msg.ToString();
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    try
                    {
                        log = "";
                        log = msg.ToString();
                        writer.WriteLine(log);
                        writer.Flush();
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogError("init ChatSystem.txt error:" + e.Message);
                    }
                }
                else
                {
                    UnityEngine.Debug.Log("[Chat] " + log);
                }
                // DebugEvent subscribers receive the message without the "[Chat] " prefix, on
                // every platform, but only while logging is enabled.
                if (DebugEvent != null)
                    DebugEvent(log);
            }
        }

        /// <summary>
        /// 写到存储文件中
        /// </summary>
        /// <param name="msg"></param>
        public static void Info(object msg)
        {
            // The stamp holds month-day, hour:minute:second and milliseconds, with no year; Info
            // ignores Enable, so messages such as CreateMD5's failures are always recorded.
            string info = "[" + DateTime.Now.ToString("MM-dd HH:mm:ss fff") + "]";
            info += msg.ToString();

            //导出txt文件
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                try
                {
                    writer.WriteLine(info);
                    writer.Flush();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError("error:" + e.Message);
                }
            }
            else
            {
                UnityEngine.Debug.Log("[Chat] " + info);
            }
        }

        public static void DebugWarning(object msg)
        {
            if (isEnable)
            {
                UnityEngine.Debug.LogWarning(msg.ToString());
            }
        }

        public static void DebugError(object msg)
        {
            if (isEnable)
            {
                UnityEngine.Debug.LogError(msg.ToString());
            }
        }

        /// <summary>
        /// Forwards Main's destroy notice to whoever subscribed to ExecuteOnDestroy.
        /// </summary>
        private static void OnDestroy()
        {
            if (ExecuteOnDestroy != null)
                ExecuteOnDestroy();
        }
    }
}
