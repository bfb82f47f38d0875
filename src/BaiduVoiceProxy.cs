/*
 * Sends a recorded audio file to a speech recognition web API and stores the recognised text in
 * the SDK manager's speechToText field. A lazily created singleton holds the request settings.
 * UpdateAccessToken fills token, and voiceUrl names the audio file. PostUri builds the JSON body
 * from these fields and the Base64 file contents. Commit posts it with a blocking HttpWebRequest,
 * and Run starts Commit asynchronously through a delegate's BeginInvoke. SpeechToText instead
 * posts through Unity's WWW in a coroutine and parses the reply in HandleResponsedData.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
public class BaiduVoiceProxy
{
    public string apiUrl = "http://vop.baidu.com/server_api";
    public string AppID = "YOUR_APP_ID";
    public string ApIKey = "YOUR_API_KEY";
    public string SecretKey = "YOUR_SECRET_KEY";
    private static BaiduVoiceProxy _instance = null;
    #region singleton
    public static BaiduVoiceProxy Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BaiduVoiceProxy();
            }

            return _instance;
        }
    }

    private BaiduVoiceProxy()
    {
        // The token URL is built once from the key fields' initializer values, so assigning ApIKey
        // or SecretKey later does not change it.
        TokenUrl = string.Format("https://openapi.baidu.com/oauth/2.0/token?grant_type=client_credentials&client_id={0}&client_secret={1}", ApIKey, SecretKey);
        format = "amr";
        rate = 8000;
        channel = 1;
        // cuid is the MD5 hash of World.pid as hyphen-separated hex pairs, the format
        // BitConverter.ToString produces. It uses pid as it is at the first Instance access and is
        // not recomputed.
        cuid = BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(World.pid.ToString())));
    }

    #endregion
    public string format;

    public int rate;

    public int channel;

    public string token;

    public string cuid;

    public string speech;

    public string len;

    public string voiceUrl;

    public string TokenUrl;
    public void UpdateAccessToken()
    {
        // The reply is parsed as JSON, and on success access_token goes into token. When that key
        // is missing, the error text is read but not kept. The second callback receives an error
        // code and does nothing.
        HttpUtils.GetHttpByWWW(TokenUrl, TokenUrl, resp => {
            JsonData v = LitJson.JsonMapper.ToObject(resp);
            try
            {
                token = v["access_token"].ToString();
            }
            catch (Exception e)
            {
                string errorDescription = v["error"].ToString();
            }
           
        }, errodCode =>
        {
           
        });
    }
    public delegate void Asyncdelegate(WebProxy objName);

    /// <summary>
    /// 异步调用回调方法
    /// </summary>
    private void CallbackMethod(IAsyncResult ar)
    {
        // Completes the asynchronous call started in Run. The delegate comes back as the state
        // object given to BeginInvoke, and EndInvoke rethrows any exception Commit left uncaught.
        Asyncdelegate deleg = (Asyncdelegate)ar.AsyncState;
        deleg.EndInvoke(ar);
    }
    public void Run()
    {
        Asyncdelegate deleg = new Asyncdelegate(Commit);
        // Commit gets null, so it leaves the request's Proxy setting unchanged.
        IAsyncResult result = deleg.BeginInvoke(null, new AsyncCallback(CallbackMethod), deleg);
    }

    /// <summary>
    /// 语音转文字
    /// </summary>
    /// <param name="url">语音amr文件路径</param>
    public void SpeechToText(string url)
    {
        voiceUrl = url;

        RequestHttp();
    }

    //提交语音识别
    public void Commit(WebProxy objName = null)
    {
        OutLog.Important("BaiduVoice commit");
        string result = string.Empty;
        try
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(apiUrl);
            httpWebRequest.Method = "POST";
            // A 5000 ms limit covers both the request stream and the response. Exceeding it raises
            // a WebException, which is caught below.
            httpWebRequest.Timeout = 5000;
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            // Turning off Expect: 100-continue sends the body along with the headers instead of
            // waiting for the server's go-ahead.
            httpWebRequest.ServicePoint.Expect100Continue = false;
            if (objName != null)
            {
                httpWebRequest.Proxy = objName;
            }

            string postUri = PostUri();
            byte[] bytes = Encoding.UTF8.GetBytes(postUri);
            httpWebRequest.ContentLength = bytes.Length;

            Stream writer = httpWebRequest.GetRequestStream();
            writer.Write(bytes, 0, bytes.Length);
            writer.Close();

            WebResponse response = httpWebRequest.GetResponse();
            Stream datastream = response.GetResponseStream();
            StreamReader sr = new StreamReader(datastream);
            string responsedData = sr.ReadToEnd();
            if (null != responsedData)
            {
                JsonData json = LitJson.JsonMapper.ToObject(responsedData);
                // err_no 0 marks success, and only the first entry of the result array is kept.
                if ((int)json["err_no"] == 0)
                {
                    JsonData jd = json["result"][0];
                    OutLog.Important(string.Format("提交语音识别成功!【翻译】：{0}", jd.ToString()));
                    Com.SDK.SDKManager.speechToText = jd.ToString();
                }
                else
                {
                    OutLog.Important("提交语音识别失败!err_msg：" + json["err_msg"]);
                }
            }
            sr.Close();
            datastream.Close();
            response.Close();
        }
        catch (WebException ex)
        {
            // Only WebException is caught here, so a JSON parse error or a missing key propagates
            // to the caller, which for Run is EndInvoke.
            OutLog.Important("提交语音识别失败:" + ex.Status);
        }
    }

    #region use WWW
    private void RequestHttp()
    {
        Dictionary<string, string> header = new Dictionary<string, string>();
        header.Add("Conten-Type", "application/x-www-form-urlencoded;charset=utf-8");

        string postUri = PostUri();
        byte[] bytes = Encoding.UTF8.GetBytes(postUri);
        WWW request = new WWW(apiUrl, bytes, header);

        World.main.StartCoroutine(SendHttp(request, onDownloaded));
    }

    void onDownloaded(string result)
    {
        HandleResponsedData(result);
    }

    /// <summary>
    /// 向服务器发送HTTP请求（支持超时和重试）
    /// </summary>
    /// <param name="www">WWW对象</param>
    /// <param name="onDownloaded">请求成功后的回调方法</param>
    /// <param name="timeOut">单次请求超时时长</param>
    /// <param name="retryTimes">最多重试次数</param>
    /// <returns></returns>
    public static IEnumerator SendHttp(WWW www, Action<String> onDownloaded, float timeOut = 20, int retryTimes = 3)
    {
        // Each try polls the WWW once per frame. A try ends when the download finishes, reports an
        // error, or shows zero progress for timeOut seconds. With the defaults that is up to 3
        // tries of 20 seconds each.
        for (int i = 0; i < retryTimes; i++)
        {
            bool isSucceed = false;
            Double startTime = Time.realtimeSinceStartup;
            while (true)
            {
                //--- check the www state
                if (www.isDone)
                {
                    isSucceed = string.IsNullOrEmpty(www.error);
                    break;
                }

                if (!string.IsNullOrEmpty(www.error))
                    break;

                // The timeout counts only while progress is still zero, so a download that has
                // started can run past timeOut.
                if (0f == www.progress)
                {
                    if (Time.realtimeSinceStartup - startTime >= timeOut)
                        break;
                }

                yield return null;
            }

            // On success the text goes to the callback, and any asset bundle is unloaded while
            // keeping already loaded objects. The WWW is then disposed before the loop ends.
            if (isSucceed)
            {
                if (null != onDownloaded) onDownloaded(www.text);
                if (null != www.assetBundle) www.assetBundle.Unload(false);
                www.Dispose();
                break;
            }
        }

        yield return true;
    }

    private void HandleResponsedData(string responsedData)
    {
        // Empty replies, replies without err_no or result, and parse failures are all dropped
        // without logging, which leaves speechToText unchanged.
        if (string.IsNullOrEmpty(responsedData))
        {

            return;
        }
        try
        {
            JsonData jsonObject = LitJson.JsonMapper.ToObject(responsedData);
            IDictionary dicJsonObject = ((IDictionary)jsonObject);
            if (!dicJsonObject.Contains("err_no"))
            {
                return;
            }
            if (!dicJsonObject.Contains("result"))
            {
                return;
            }


            int errNum = (int)jsonObject["err_no"];
            if (0 == errNum)
            {
                string resultStr = null;
                JsonData jsonResult = jsonObject["result"];
                // result may be an array, whose first element is used, or a plain string. An empty
                // array or any other type leaves resultStr null, and nothing is stored.
                if (jsonResult.IsArray)
                {
                    if (jsonResult.Count > 0)
                    {
                        JsonData jsonData = jsonResult[0];
                        resultStr = jsonData.ToString();
                    }
                    else
                    {

                    }
                }
                else if (jsonResult.IsString)
                {
                    resultStr = jsonResult.ToString();
                }

                if (!string.IsNullOrEmpty(resultStr))
                {
                    Com.SDK.SDKManager.speechToText = resultStr;
                }
                else
                {

                }
            }
            else
            {

            }
        }
        catch (Exception e)
        {

        }
    }
    #endregion
    /// <summary>
    /// Builds the request body from format, rate, channel, token and cuid, plus len as the audio
    /// file's byte count and speech as its Base64 text. For example, a 6000-byte file gives len
    /// 6000 and an 8000-character speech string, because Base64 turns every 3 bytes into 4. It
    /// throws if voiceUrl is null or the file is missing.
    /// </summary>
    public string PostUri()
    {
        JsonData JsonMapper = new JsonData();
        JsonMapper["format"] = format;
        JsonMapper["rate"] = rate;
        JsonMapper["channel"] = channel;
        JsonMapper["token"] = token;
        JsonMapper["cuid"] = cuid;
        
        FileInfo file = new FileInfo(voiceUrl);
        FileStream fs = file.OpenRead();

        byte[] bytes = new byte[file.Length];
        fs.Read(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();

        byte[] b = File.ReadAllBytes(voiceUrl);
        JsonMapper["len"] = b.Length;
        JsonMapper["speech"] = Convert.ToBase64String(b, 0, b.Length);

        string postData = JsonMapper.ToJson();
        return postData;
    }
}
