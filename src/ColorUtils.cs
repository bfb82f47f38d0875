/*
 * Holds bracketed hex color tags and wraps text in one, ending with the [-] tag. For example,
 * GetColorStr("Win", RED) gives "[ff4e00]Win[-]".
 */
using UnityEngine;

public static class ColorUtils
{
    public const string WHITE = "[ffffff]";
    public const string GREEN = "[89f64f]";

    /// <summary>
    /// 给名字加色  [f6ff00]黄色[83db8a]绿色[0bffff]天蓝色[ff4e00]红色
    /// </summary>
    public const string COLOR_NAME_YELLOW = "[f6ff00]";
    public const string COLOR_NAME_GREEN = "[83db8a]";
    public const string COLOR_NAME_BLUE = "[0bffff]";
    public const string COLOR_NAME_RED = "[ff4e00]";
    public const string COLOR_RANK_OTHER = "[A2BECC]";


    public static string GetColorStr(string text, string color)
    {
        return color + text + "[-]";
    }
}
