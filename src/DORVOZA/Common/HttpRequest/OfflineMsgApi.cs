/*
 * Builds GET requests for offline messages and passes the typed reply to the caller's callbacks.
 * GetOfflineList sends no arguments of its own. The private and group variants add a target id and
 * a stime/etime window first. Each method then calls AddTsAndMd5 and hands the URL to
 * HttpUtil.GetHttp with its expected reply type.
 */
using System;

namespace DORVOZA.Common.HttpRequest
{
    /// <summary>
    ///     离线消息api
    /// </summary>
    public static class OfflineMsgApi
    {
        /// <summary>
        ///     获取离线未读信息
        ///     登录、进入聊天列表、聊天界面时需要加载
        /// </summary>
        /// <param name="onDone"></param>
        /// <param name="onFail"></param>
        public static void GetOfflineList(Action<GetOfflineList2C> onDone, Action<string> onFail = null)
        {
            var url = new Network.URL("/v2/offline/list?");
            // In all three methods AddTsAndMd5 comes after the last Add call; keep that order when
            // adding query parameters.
            url.AddTsAndMd5();
            Network.HttpUtil.GetHttp<GetOfflineList2C>(url, null, onDone, onFail);
        }
        /// <summary>
        ///     获取私聊离线消息
        /// </summary>
        /// <param name="touuid"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="onDone"></param>
        /// <param name="onFail"></param>
        public static void GetOfflineChat(string touuid, string startTime, string endTime, Action<GetOfflineChat2C> onDone, Action<string> onFail = null)
        {
            var url = new Network.URL("/v2/offline/chat?");
            url.Add("target_uid", touuid);
            // startTime and endTime go out unchanged as strings, with no format or ordering check
            // here, so callers must supply whatever form the server accepts.
            url.Add("stime", startTime);
            url.Add("etime", endTime);
            url.AddTsAndMd5();
            Network.HttpUtil.GetHttp<GetOfflineChat2C>(url, null, onDone, onFail);
        }
        /// <summary>
        ///     获取群聊离线消息
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="onDone"></param>
        /// <param name="onFail"></param>
        public static void GetOfflineGroupChat(string groupid, string startTime, string endTime, Action<GetOfflineGroupChat2C> onDone, Action<string> onFail = null)
        {
            var url = new Network.URL("/v2/offline/qun_chat?");
            url.Add("groupid", groupid);
            url.Add("stime", startTime);
            url.Add("etime", endTime);
            url.AddTsAndMd5();
            Network.HttpUtil.GetHttp<GetOfflineGroupChat2C>(url, null, onDone, onFail);
        }
    }
}
