/*
 * Builds GET requests for chat channel lookups and hands them to HttpUtil, which parses the reply
 * into the given response type. GetNearbyChannel sends the current user's longitude, latitude and
 * address, while GetWorldChannel sends only what AddTsAndMd5 appends.
 */
using UnityEngine;
using DORVOZA.Common.HttpRequest;
using System;
using DORVOZA.Common.Network;

namespace DORVOZA.Common.HttpRequest
{
    public static class ChannelApi
    {
        /// <summary>
        /// 请求附近区域服
        /// </summary>
        public static void GetNearbyChannel(Action<GetNearbyChannelBack2C> onDone, Action<string> onFail = null)
        {
            URL url = new URL("/v2/location/getNearbyHash?");
            url.Add("longitude", Userself.Instance.UserBase.Longitude);
            url.Add("latitude", Userself.Instance.UserBase.Latitude);
            // The address is escaped so spaces or non-ASCII text cannot break the query string.
            url.Add("address", WWW.EscapeURL(Userself.Instance.UserBase.Addr));
            url.AddTsAndMd5();
            HttpUtil.GetHttp<GetNearbyChannelBack2C>(url, null, onDone, onFail);
        }

        /// <summary>
        /// 请求世界服
        /// </summary>
        public static void GetWorldChannel(Action<GetWorldChannel2C> onDone, Action<string> onFail = null)
        {
            URL url = new URL("/v2/location/getWorldList?");
            url.AddTsAndMd5();
            HttpUtil.GetHttp<GetWorldChannel2C>(url, null, onDone, onFail);
        }
    }
}
