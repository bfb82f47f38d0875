using System;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Device facts and the voice recorder. On a phone the platform SDK fills the facts through
/// SDKCallback; the desktop player starts them from SystemInfo. The desktop has no microphone:
/// StartTalk/StopTalk write a silent clip as long as the talk (at most 10 s) to voicePath, and
/// PlayTalk plays nothing but reports the end of the clip after its length, as the SDK would.
/// On the phone the platform records to voicePath and reports the end to SDKCallback (EndTalk or TalkErr).
/// </summary>
public static class PhoneUtil
{
    private const int SAMPLE_RATE = 8000;   // 8-bit mono PCM, so bytes per second too
    private static DateTime talkStart;
    private static bool isTalking;

    public static string deviceID = SystemInfo.deviceUniqueIdentifier;
    public static string device = SystemInfo.deviceModel;
    public static string os = Application.platform.ToString();
    public static string os_version = SystemInfo.operatingSystem;
    /// <summary>Mobile network operator.</summary>
    public static string mno = "";
    /// <summary>Network type, e.g. "WIFI".</summary>
    public static string nm = "";
    public static string screen = Screen.width + "*" + Screen.height;
    public static string phoneBrand = "";
    public static string phoneType = "";
    public static string processInfo = "";
    public static bool isInBackground;

    public static string voicePath
    {
        get { return Application.persistentDataPath + "/audio/myvoice.wav"; }
    }

    public static string GetPhoneType()
    {
        return string.IsNullOrEmpty(phoneType) ? device : (phoneBrand + " " + phoneType).Trim();
    }

    public static string GetPhoneInfoJson()
    {
        JsonData json = new JsonData();
        json["device"] = GetPhoneType();
        json["deviceID"] = deviceID;
        json["os"] = os;
        json["os_version"] = os_version;
        json["mno"] = mno;
        json["nm"] = nm;
        json["screen"] = screen;
        return json.ToJson();
    }

    public static void CopyTextToPhone(string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }

    /// <summary>The desktop cannot relaunch itself: the player quits and is started again by hand.</summary>
    public static void restartGame()
    {
        Application.Quit();
    }

    public static void StartTalk()
    {
        isTalking = true;
        talkStart = DateTime.Now;
        Recorder("startTalk");
    }

    public static void StopTalk()
    {
        if (!isTalking) return;
        isTalking = false;
        if (Recorder("stopTalk")) return;
        double seconds = Math.Min(Math.Max((DateTime.Now - talkStart).TotalSeconds, 0.1), 10);
        int dataSize = (int)(seconds * SAMPLE_RATE);
        Directory.CreateDirectory(Path.GetDirectoryName(voicePath));
        using (BinaryWriter writer = new BinaryWriter(File.Create(voicePath)))
        {
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + dataSize);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);             // PCM
            writer.Write((short)1);             // mono
            writer.Write(SAMPLE_RATE);
            writer.Write(SAMPLE_RATE);          // bytes per second
            writer.Write((short)1);             // bytes per sample
            writer.Write((short)8);             // bits per sample
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(dataSize);
            for (int i = 0; i < dataSize; i++)
                writer.Write((byte)128);        // silence
        }
    }

    /// <summary>On the phone the platform's recorder is called; false on the desktop.</summary>
    private static bool Recorder(string method)
    {
        if (Application.platform != RuntimePlatform.Android) return false;
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call(method, voicePath);
        return true;
    }

    public static void PlayTalk(string path, string vcode)
    {
        long size = File.Exists(path) ? new FileInfo(path).Length : 0;
        uint ms = (uint)Math.Max(size * 1000 / SAMPLE_RATE, 500);
        TimerHeap.AddTimer(ms, 0, () =>
        {
            if (Com.SDK.SDKCallback.Instance != null)
                Com.SDK.SDKCallback.Instance.PlayEndTalk(vcode);
        });
    }
}
