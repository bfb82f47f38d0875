/*
 * Extension methods over LitJson's JsonData that read numbers and booleans leniently, build array
 * values from lists, and look up object keys without throwing. Each numeric and boolean reader
 * uses the stored value when its type matches and otherwise parses the value's text, returning 0
 * or false when parsing fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace DORVOZA.Common
{
    public static class JsonUtil
    {
        /// <summary>
        /// jd转换int类型数据
        /// </summary>
        /// <param name="jd"></param>
        /// <returns></returns>
        public static int ToInt(this JsonData jd)
        {
            // A value stored as a long or double is not IsInt, so it goes through its text; e.g.
            // 3.5 fails int.TryParse and gives 0, while the string "42" gives 42.
            if (jd.IsInt)
            {
                return (int)jd;
            }
            else
            {
                int v = 0;
                int.TryParse(jd.ToString(), out v);
                return v;
            }
        }

        /// <summary>
        /// jd转换long类型数据
        /// </summary>
        /// <param name="jd"></param>
        /// <returns></returns>
        public static long ToInt64(this JsonData jd)
        {
            // An int-typed value is not IsLong, so it is parsed from its text, e.g. 7 stored as an
            // int gives 7L.
            if (jd.IsLong)
            {
                return (long)jd;
            }
            else
            {
                long v = 0;
                long.TryParse(jd.ToString(), out v);
                return v;
            }
        }

        /// <summary>
        /// jd转换double类型数据
        /// </summary>
        /// <param name="jd"></param>
        /// <returns></returns>
        public static double ToDouble(this JsonData jd)
        {
            // Whole numbers stored as int or long reach this branch and come back through their
            // text, e.g. 5 gives 5.0.
            if (jd.IsDouble)
            {
                return (double)jd;
            }
            else
            {
                double v = 0.0;
                double.TryParse(jd.ToString(), out v);
                return v;
            }
        }

        /// <summary>
        /// jd转换bool类型数据
        /// </summary>
        /// <param name="jd"></param>
        /// <returns></returns>
        public static bool ToBoolean(this JsonData jd)
        {
            if (jd.IsBoolean)
            {
                return (bool)jd;
            }
            else if (jd.IsInt)
            {
                return (int)jd == 0 ? false : true;
            }
            else
            {
                bool b = false;
                bool.TryParse(jd.ToString(), out b);
                return b;
            }
        }

        /// <summary>
        /// jd转换List（string）类型数据
        /// </summary>
        /// <param name="jd"></param>
        /// <returns></returns>
        public static List<string> ToListString(this JsonData jd)
        {
            if (jd.IsArray)
            {
                List<string> ret = new List<string>();
                for (int i = 0; i < jd.Count; i++)
                {
                    // Each element becomes text through ToString, so numbers turn into their
                    // digits.
                    ret.Add(jd[i].ToString());
                }
                return ret;
            }
            else
            {
                Debug.LogWarning("该json数据不为array");
                // Null, not an empty list, signals that the value was not an array.
                return null;
            }
        }

        /// <summary>
        /// 类型转化
        /// </summary>
        /// <param name="jd"></param>
        /// <param name="list"></param>
        public static void AddArray(this JsonData jd, IList list)
        {
            //先将jd的数据类型设置为array
            jd.SetJsonType(JsonType.Array);
            for (int i = 0; i < list.Count; i++)
            {
                jd.Add(list[i]);
            }
        }

        /// <summary>
        /// 类型转化
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static JsonData ToJsonData(this IList list)
        {
            JsonData temp = new JsonData();
            temp.AddArray(list);
            return temp;
        }

        public static bool TryGetValue(this JsonData jd, string key, out JsonData value)
        {
            // The IDictionary check avoids the exception that jd[key] throws for a missing key; jd
            // is expected to be an object.
            if((jd as IDictionary).Contains(key))
            {
                value = jd[key];
                return true;
            }
            value = null;
            return false;
        }

        public static JsonData Get(this JsonData jd, string key, JsonData defaultValue = null)
        {
            if ((jd as IDictionary).Contains(key))
            {
                // A key present with a JSON null value also gives the default, so the caller
                // cannot tell it apart from a missing key.
                if (jd[key] == null)
                    return defaultValue;
                else
                    return jd[key];
            }else
            {
                return defaultValue;
            }
        }
    }
}
