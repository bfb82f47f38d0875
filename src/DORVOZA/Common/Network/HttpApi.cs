/*
 * Static helpers for percent-encoding URL parameters and for converting between DateTime values
 * and Unix-second timestamps.
 */
using System;
using System.Text;
using UnityEngine;
using LitJson;

namespace DORVOZA.Common.Network
{
    public static class HttpApi
    {
        /// <summary>
        /// 对URL参数字符串编码：先按UTF8取字节，再把每个字节写成 %XX 形式（小写十六进制）
        /// </summary>
        /// <param name="str">参数字符串</param>
        /// <returns>编码后的字符串</returns>
        public static string URLEncode(string str)
        {
            StringBuilder builder = new StringBuilder();
            byte[] temp = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < temp.Length; i++)
            {
                // Every byte is escaped, letters included: "a" becomes "%61" and "é" becomes
                // "%c3%a9", and PadLeft keeps bytes below 16 at two digits, e.g. "%0a".
                builder.Append("%" + Convert.ToString(temp[i], 16).PadLeft(2, '0'));
            }
            return builder.ToString();
        }
        /// <summary>
        /// 取时间戳,自1970年1月1日 0时0分0秒
        /// </summary>
        /// <returns></returns>
        public static long GetNowTimeStamp()
        {
            // Elapsed UTC seconds come as a double, and Convert.ToInt64 rounds them to the nearest
            // whole second.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
        }
        public static long GetTimeStamp(DateTime date)
        {
            // The epoch is shifted into local time, so date is measured as a local time.
            DateTime LocalTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return Convert.ToInt64((date - LocalTime).TotalSeconds);
        }
        public static DateTime GetTime(string timeStamp)
        {
            DateTime LocalTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10,000,000, the number of
            // 100-nanosecond ticks per second, so "60" becomes 600000000 ticks, one minute.
            // Non-numeric input makes long.Parse throw.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return LocalTime.Add(toNow);
        }
    }
}
