/*
 * Starts a Unity WWW request as a coroutine and routes the finished result to a success or failure
 * callback. UseWWW drops empty URLs and hands GetWWW to ThreadManager to run; GetWWW posts when a
 * form is given and otherwise sends a plain request.
 */
using UnityEngine;
using System.Collections;
using DORVOZA.Common;
using System;

namespace DORVOZA.CCHalf.Util
{
    public class CSWWW
    {
        public static void UseWWW(string url, WWWForm form, Action<WWW> ondone, Action<string> onFail)
        {
            if (string.IsNullOrEmpty(url))
                return;
            ThreadManager.StartCoroutine(GetWWW(url, form, ondone, onFail));
        }

        static IEnumerator GetWWW(string url, WWWForm form, Action<WWW> ondone, Action<string> onFail)
        {
            WWW www;
            if (form != null)
            {
                www = new WWW(url, form);
            }
            else
            {
                www = new WWW(url);
            }
            yield return www;
            // A non-null error goes to onFail, or only to the log when no failure handler is
            // given; on success ondone receives the WWW itself.
            if (www.error != null)
            {
                if (onFail != null)
                    onFail(www.error);
                else
                    SystemLog.Info(www.error);
            }
            else
            {
                if (ondone != null)
                    ondone(www);
            }
        }
    }
}
