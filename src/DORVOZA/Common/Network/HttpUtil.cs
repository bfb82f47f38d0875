/*
 * Wraps HTTP requests made through EasyWWW and turns their JSON replies into callbacks.
 * HttpOperate is the shared path: it logs the request and response and parses the body. It calls
 * onDone only when the reply is a JSON object whose integer "code" equals successcode, which is 1
 * by default, and reports every other outcome through onFail. GetHttp and Getvcode build on it,
 * handing onDone either a typed message read from the reply, no value at all, or the "data.vcode"
 * string.
 */
using LitJson;
using System;
using UnityEngine;

namespace DORVOZA.Common.Network
{
    public static class HttpUtil
    {
        public static void GetHttp<U>(URL url, WWWForm form, Action<U> onDone, Action<string> onFail, int successcode = 1) where U : IHttpMsg, new()
        {
            // URL turns into a string through its implicit operator.
            HttpOperate((string)url, form, (JsonData jd) => {
                if (onDone != null)
                {
                    // The typed result is built only when a callback will receive it.
                    U u = new U();
                    try
                    {
                        u.Read(jd);
                    }
                    catch (Exception e)
                    {
                        // A conversion failure is only logged; neither onDone nor onFail is
                        // called.
                        SystemLog.Info("数据转换错误 " + e.ToString());
                        return;
                    }
                    onDone(u);
                }
            }, onFail, successcode);
        }


        public static void GetHttp(URL url, WWWForm form, Action onDone, Action<string> onFail, int successcode = 1)
        {
            HttpOperate((string)url, form, (JsonData jd) => {
                if (onDone != null)
                {
                    onDone();
                }
            }, onFail, successcode);
        }

        public static void Getvcode(URL url, WWWForm form, Action<string> onDone, Action<string> onFail)
        {
            HttpOperate((string)url, form, (JsonData jd) => {
                if (onDone != null)
                {
                    // Getvcode passes no successcode, so a reply counts as successful only when
                    // "code" is 1.
                    onDone((string)jd["data"]["vcode"]);
                }
            }, onFail);
        }

        public static void HttpOperate(string url, WWWForm form, Action<JsonData> onDone, Action<string> onFail,int successcode = 1)
        {
            SystemLog.Debug("请求：" + url);
            EasyWWW.Load(url, form, delegate (WWW www) {
                SystemLog.Debug("http返回：");
                SystemLog.Debug(www.text);
                JsonData jd;
                try
                {
                    jd = JsonMapper.ToObject(www.text);
                }
                catch
                {
                    // A body that is not valid JSON is logged instead when no onFail is given.
                    string str = "服务端返回错误信息 " + www.text; 
                    if (onFail != null)
                        onFail(str);
                    else
                        SystemLog.Info(str);
                    return;
                }
                bool isObj = jd != null && jd.IsObject;
                JsonData msg = isObj ? JsonUtil.Get(jd, "msg") : null;
                JsonData code = isObj ? JsonUtil.Get(jd, "code") : null;
                if (msg != null && msg.IsString)
                    SystemLog.Debug((string)msg);
                // The code must be a JSON integer, so a string "1" or a float fails this check and
                // ends up in onFail.
                if (code != null && code.IsInt && (int)code == successcode)
                {
                    if (onDone != null)
                        onDone(jd);
                }
                else
                {
                    if (onFail != null)
                        onFail("服务器返回错误数据");
                }
            }, delegate (string error) {
                // On a transport error, the error text from EasyWWW is passed straight to onFail.
                if (onFail != null)
                    onFail(error);
            });
        }
    }
}
