/*
 * Asks the server for the MQTT addresses of the current user. The request is built from the
 * logged-in user's identity and network token, so Userself.Instance.UserBase and the token must be
 * set before calling.
 */
using DORVOZA.Common.Network;
using System;

namespace DORVOZA.Common.HttpRequest {
    public static class LoginApi {
        public static void GetMqttIP(Action<GetMqttIP2C> onDone, Action<string> onFail = null) {
            URL url = new URL("/v2/getips?", Userself.Instance.UserBase.Uid);
            // Role id and device are fixed values sent with every call, not taken from the user.
            url.Add("roleid", "123456");
            url.Add("device", "android");
            url.Add("token", NetworkBase.Instance.Network.FNToken);
            url.Add("uuid", Userself.Instance.UserBase.Uuid);
            HttpUtil.GetHttp(url, null, onDone, onFail, 1);
        }
    }
}
