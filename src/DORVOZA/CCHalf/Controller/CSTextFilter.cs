/*
 * Removes from text every match of a list of regular expressions downloaded as JSON. GetRegexs
 * compiles the "reg" string of each array element and appends it to regexs; a failed download is
 * retried on the main thread after REGET_TIME seconds. TextFilter applies every rule in order and
 * replaces matches with an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using DORVOZA.Common;
using DORVOZA.CCHalf.Util;

namespace DORVOZA.CCHalf.Controller
{
    public class CSTextFilter : CSSingleton<CSTextFilter>
    {
        private List<Regex> regexs = new List<Regex>();

        /// <summary>
        /// Seconds to wait before retrying a failed download.
        /// </summary>
        private const float REGET_TIME = 3f;

        public void Init()
        {
        }

        private void GetRegexs()
        {
            string url = "http://res.example/rules/auto_reg_c.json";
            CSWWW.UseWWW(url, null, (WWW www) =>
                {
                    JsonData jsonData = JsonMapper.ToObject(www.text);
                    // A response that is not an array is logged and dropped, with no retry.
                    if (jsonData.IsArray == false)
                    {
                        SystemLog.Debug("获取的不是json数组");
                        return;
                    }
                    for (int i = 0; i < jsonData.Count; i++)
                    {
                        // Each element must be an object with a "reg" string. Compiled rules are
                        // appended without clearing the list, so each successful download adds its
                        // rules again.
                        Regex regex = new Regex((string)jsonData[i]["reg"]);
                        regexs.Add(regex);
                    }
                }, (string error) =>
                {
                    SystemLog.Debug("获取洗白正则表达式失败" + error);
                    ThreadManager.ExecuteOnMainThread(() =>
                        {
                            // Retries on every failure, with no limit on the number of attempts.
                            GetRegexs();
                        }, REGET_TIME);
                });
        }

        /// <summary>
        /// Later rules run on the output of earlier ones, so order matters; an empty list returns
        /// text unchanged.
        /// </summary>
        public string TextFilter(string text)
        {
            if (regexs == null)
                return text;
            foreach (Regex regex in regexs)
                text = regex.Replace(text, "");
            return text;
        }
    }
}
