using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;

/// <summary>
/// Time and text helpers, and GetValue, which turns the text of an XML setting or table cell
/// into the type of the property it fills (see XMLParser.cs for the file format).
/// Times in seconds are Unix seconds; DateTimes are local time.
/// </summary>
public static class CommonUtils
{
    private static readonly DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static DateTime GetDateTimeBySecond(long second)
    {
        return unixStart.AddSeconds(second).ToLocalTime();
    }

    public static DateTime GetDateTimeBySecond(ulong second)
    {
        return unixStart.AddSeconds(second).ToLocalTime();
    }

    /// <summary>
    /// An Unspecified DateTime, such as one from DateTime.Parse, counts as local time.
    /// </summary>
    public static ulong GetSecondByDateTime(DateTime time)
    {
        double second = (time.ToUniversalTime() - unixStart).TotalSeconds;
        return second > 0 ? (ulong)second : 0;
    }

    public static ulong GetNowTimeSecond()
    {
        return GetSecondByDateTime(DateTime.Now);
    }

    public static string GetTodayDate()
    {
        return DateTime.Now.ToString("yyyy-MM-dd");
    }

    /// <summary>3725 gives "01:02:05".</summary>
    public static string GetTimeForHMS(int second)
    {
        second = Math.Max(second, 0);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second / 60 % 60, second % 60);
    }

    /// <summary>3725 gives "01:02".</summary>
    public static string GetTimeForHM(int second)
    {
        second = Math.Max(second, 0);
        return string.Format("{0:D2}:{1:D2}", second / 3600, second / 60 % 60);
    }

    /// <summary>125 gives "02:05".</summary>
    public static string GetTimeForMS(int second)
    {
        second = Math.Max(second, 0);
        return string.Format("{0:D2}:{1:D2}", second / 60, second % 60);
    }

    /// <summary>Bytes as "512B", "1.50KB" or "2.00MB".</summary>
    public static string GetFlow(long bytes)
    {
        if (bytes < 1024) return bytes + "B";
        if (bytes < 1024 * 1024) return (bytes / 1024f).ToString("0.00") + "KB";
        return (bytes / (1024f * 1024f)).ToString("0.00") + "MB";
    }

    /// <summary>Metres as "850米" or "1.2公里".</summary>
    public static string GetDistanceContend(uint distance)
    {
        if (distance < 1000) return distance + "米";
        return (distance / 1000f).ToString("0.0") + "公里";
    }

    /// <summary>The first http(s) address in the text, or "" if there is none.</summary>
    public static string GetUrlAtString(string text)
    {
        if (string.IsNullOrEmpty(text)) return "";
        Match match = Regex.Match(text, @"https?://[^\s\[\]<>""']+");
        return match.Success ? match.Value : "";
    }

    /// <summary>
    /// Parses a JSON reply. On failure isSuccess is false, the result null and content the
    /// reason, prefixed with tag (the caller's name for the text).
    /// </summary>
    public static JsonData StringToJson(string text, out bool isSuccess, out string content, string tag)
    {
        isSuccess = false;
        if (string.IsNullOrEmpty(text))
        {
            content = tag + " is empty";
            return null;
        }
        try
        {
            JsonData data = JsonMapper.ToObject(text);
            isSuccess = true;
            content = "";
            return data;
        }
        catch (Exception e)
        {
            content = tag + " parse error: " + e.Message;
            return null;
        }
    }

    /// <summary>"a:1,b:2" with (':', ',') gives {a:1, b:2}; items without the key mark are skipped.</summary>
    public static Dictionary<string, string> ParseMap(string text, char keySeparator, char itemSeparator)
    {
        Dictionary<string, string> map = new Dictionary<string, string>();
        if (string.IsNullOrEmpty(text)) return map;
        foreach (string item in text.Split(itemSeparator))
        {
            int index = item.IndexOf(keySeparator);
            if (index < 0) continue;
            map[item.Substring(0, index).Trim()] = item.Substring(index + 1).Trim();
        }
        return map;
    }

    /// <summary>"1,2,3" with ',' gives [1, 2, 3]; each item is converted by GetValue.</summary>
    public static List<T> ParseListAny<T>(string text, char separator)
    {
        List<T> list = new List<T>();
        if (string.IsNullOrEmpty(text)) return list;
        foreach (string item in text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries))
        {
            object value = GetValue(item.Trim(), typeof(T));
            if (value != null) list.Add((T)value);
        }
        return list;
    }

    /// <summary>
    /// Converts text to type: numbers (invariant culture), bool ("1"/"0" or "true"/"false"), enum
    /// (name or number), Color ("#rrggbb[aa]"), List&lt;X&gt; ("a,b,c") and Dictionary&lt;K,V&gt;
    /// ("k:v,k:v"). Returns null when the text does not fit, so the callers keep the old value.
    /// </summary>
    public static object GetValue(string value, Type type)
    {
        if (value == null) return null;
        if (type == typeof(string)) return value;
        value = value.Trim();
        if (type == typeof(bool))
        {
            if (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
            if (value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            return null;
        }
        if (type.IsEnum)
        {
            object result;
            return Enum.TryParse(type, value, true, out result) ? result : null;
        }
        if (type == typeof(Color))
        {
            Color color;
            return ColorUtility.TryParseHtmlString(value, out color) ? (object)color : null;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type itemType = type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(type);
            foreach (string item in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                object itemValue = GetValue(item.Trim(), itemType);
                if (itemValue == null) return null;
                list.Add(itemValue);
            }
            return list;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            Type[] types = type.GetGenericArguments();
            IDictionary map = (IDictionary)Activator.CreateInstance(type);
            foreach (KeyValuePair<string, string> item in ParseMap(value, ':', ','))
            {
                object key = GetValue(item.Key, types[0]);
                object itemValue = GetValue(item.Value, types[1]);
                if (key == null || itemValue == null) return null;
                map[key] = itemValue;
            }
            return map;
        }
        try
        {
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
