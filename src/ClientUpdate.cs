using System.IO;
using UnityEngine;

/// <summary>
/// Versions of the game's resources ("stream" version). The app ships its resources at the app
/// version; resources downloaded by an update live in downloadDir with their version in
/// downloadDir/version.txt, and win over the shipped ones (FileUtils.GetAssetBundlePath).
/// </summary>
public static class ClientUpdate
{
    private static string latestStreamVersion;

    public static string downloadDir
    {
        get { return Application.persistentDataPath + "/download"; }
    }

    public static string streamingAssetVersion
    {
        get { return Application.version; }
    }

    /// <summary>The downloaded resources' version, or the shipped one when nothing was downloaded.</summary>
    public static string LocalStreamVersion
    {
        get
        {
            string file = downloadDir + "/version.txt";
            return File.Exists(file) ? File.ReadAllText(file).Trim() : streamingAssetVersion;
        }
    }

    /// <summary>The newest version an update check reported; the local one until a check sets it.</summary>
    public static string LatestStreamVersion
    {
        get { return string.IsNullOrEmpty(latestStreamVersion) ? LocalStreamVersion : latestStreamVersion; }
        set { latestStreamVersion = value; }
    }

    /// <summary>
    /// Compares dotted versions part by part as numbers: 1 if a is newer, -1 if b is, else 0.
    /// "1.10" is newer than "1.9"; a missing or non-numeric part counts as 0.
    /// </summary>
    public static int ParserVersion(string a, string b)
    {
        string[] partsA = (a ?? "").Split('.');
        string[] partsB = (b ?? "").Split('.');
        for (int i = 0; i < partsA.Length || i < partsB.Length; i++)
        {
            int x = 0, y = 0;
            if (i < partsA.Length) int.TryParse(partsA[i], out x);
            if (i < partsB.Length) int.TryParse(partsB[i], out y);
            if (x != y) return x > y ? 1 : -1;
        }
        return 0;
    }
}
