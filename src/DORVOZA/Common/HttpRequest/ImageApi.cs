/*
 * Uploads a texture as JPEG bytes to the image endpoint and reports the returned image URL or an
 * error message. The reply is parsed as JSON, and code 1 counts as success.
 */
using DORVOZA.Common.Network;
using System;
using UnityEngine;
using LitJson;

namespace DORVOZA.Common.HttpRequest {
    public static class ImageApi {
        public enum ImageType {
            HeadImg = 0,
            SocialImg = 1,
            ChatImg = 2
        }
        public static void UploadImage(Texture2D texture, ImageType imgType, Action<string> onDone, Action<string> onFail) {
            URL url = new URL("/v2/image/upload?");
            url.Add("upload_type", "2");
            // The enum's integer is sent, so ChatImg becomes "2".
            url.Add("use_type", ((int)imgType).ToString());
            url.AddTsAndMd5();

            WWWForm form = new WWWForm();
            form.AddBinaryData("image_data", texture.EncodeToJPG());

            EasyWWW.Load(url, form, www => {
                SystemLog.Debug(www.text);
                // Giving jd a value first keeps it definitely assigned across the try block.
                JsonData jd = new JsonData();
                try {
                    jd = JsonMapper.ToObject(www.text);
                } catch (Exception e) {
                    // A parse failure reaches onFail if one was given and is otherwise only
                    // logged. Either way, nothing further runs.
                    if (onFail != null) onFail(e.ToString());
                    else SystemLog.Debug(e.ToString());
                    return;
                }
                JsonData code;
                // A reply without a "code" key triggers neither callback.
                if (JsonUtil.TryGetValue(jd, "code", out code)) {
                    if (JsonUtil.ToInt(code) == 1) {
                        if (onDone != null) onDone(jd["data"]["img_url"].ToString());
                    }
                    else {
                        JsonData jsonData = new JsonData();
                        jsonData = "服务器返回code码错误";
                        // The server's "msg" is used when present; otherwise the fixed fallback
                        // message set just above is used.
                        if (onFail != null) onFail(JsonUtil.Get(jd, "msg", jsonData).ToString());
                    }
                }
            }, onFail);
        }


    }
}
