/*
 * Fetches a URL with Unity's WWW inside a coroutine and reports the result through callbacks: the
 * response or its texture on success, the error string on failure. The Texture2D overloads wrap
 * onDone in a WWW callback and hand it to the overload that takes a form. A null form sends a
 * plain request and a non-null one posts the form. A null or empty URL returns at once, and no
 * callback fires.
 */
using UnityEngine;
using System;
using System.Collections;

namespace DORVOZA.Common
{
    public class EasyWWW
    {
        public static void Load(string url, Action<Texture2D> onDone, Action<string> onFail = null)
        {
            // The anonymous method's WWW parameter selects the Action<WWW> overload that takes a
            // form, and it is passed null here.
            Load(url, null, delegate (WWW www)
            {
                if (onDone != null)
                {
                    onDone(www.texture);
                }
            }, onFail);
        }

        public static void Load(string url, WWWForm form, Action<Texture2D> onDone, Action<string> onFail = null)
        {
            Load(url, form, delegate (WWW www)
            {
                if (onDone != null)
                {
                    onDone(www.texture);
                }
            }, onFail);
        }

        public static void Load(string url, Action<WWW> onDone, Action<string> onFail = null)
        {
            if (string.IsNullOrEmpty(url))
                return;
            ThreadManager.StartCoroutine(LoadHandle(url, null, onDone, onFail));
        }

        public static void Load(string url, WWWForm form, Action<WWW> onDone, Action<string> onFail = null)
        {
            if (string.IsNullOrEmpty(url))
                return;
            ThreadManager.StartCoroutine(LoadHandle(url, form, onDone, onFail));
        }

        private static IEnumerator LoadHandle(string url, WWWForm form, Action<WWW> ondone, Action<string> onFail)
        {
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

                // Suspends the coroutine until the request completes.
                yield return www;

                if (www.error != null)
                {
                    // Without onFail the error is only logged.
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
}
