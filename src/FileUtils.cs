using System.IO;
using UnityEngine;

public static class FileUtils
{
    /// <summary>
    /// The URL a bundle loads from: the copy an update downloaded (ClientUpdate.downloadDir) if
    /// there is one, else the one shipped in the player's StreamingAssets folder.
    /// </summary>
    public static string GetAssetBundlePath(string fileName)
    {
        string path = ClientUpdate.downloadDir + "/" + fileName;
        if (!File.Exists(path))
            path = Application.dataPath + "/StreamingAssets/" + fileName;
        return "file://" + path;
    }
}
