/*
 * Requests the member list of a group and passes the parsed reply to the caller's callbacks.
 */
using DORVOZA.Common.Network;
using System;

namespace DORVOZA.Common.HttpRequest {
    public static class GroupApi {
        public static void GetGroupMember(string groupId, Action<GetGroupMember2C> onDone, Action<string> onFail = null) {
            URL url = new URL("/v2/user/group_user_list?");
            url.Add("group_id", groupId);
            // The timestamp and hash are appended after group_id is added.
            url.AddTsAndMd5();
            HttpUtil.GetHttp(url, null, onDone, onFail, 1);
        }
    }
}
