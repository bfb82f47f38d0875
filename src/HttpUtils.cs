/*
 * Builds the game's endpoint URLs from the shared World.urlCfg templates and fetches them with a
 * WWW coroutine that can fall back to a second host. Each URL property picks a host name by
 * platform and flags, then fills a format template with it. GetHttpByWWW starts GetHttp3 on
 * World.main. GetHttp3 counts attempts per URL in countDic, arms an 8-second TimerHeap timeout
 * stored in timerIdDic, and on failure hands over to wwwFail, which either reports the error or
 * restarts the request against bgpUrl. A host-lookup failure instead resolves the host over HTTP
 * and retries through the returned IP as a proxy.
 */
using System; 
using System.Collections; 
using UnityEngine;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 简单子域名解析DNS类，支持网络环境检测，网络环境错误自动重置，网络延迟判断，url自动切换
/// </summary>
public static class HttpUtils {

    /// <summary>
    /// The attempt count at which wwwFail switches from the plain URL to bgpUrl. With 1, the first
    /// failure already triggers the switch, because GetHttp3 raises the count to 1 before the
    /// request.
    /// </summary>
    private const int BGP_COUNT = 1;

    /// <summary>
    /// The _BGP twin below fills the same template with the BGP host, unless the iOS-verify or YYB
    /// branch in GetUrl takes precedence.
    /// </summary>
    public static string LOGIN_URLX {
        get { return GetUrl(World.urlCfg.login_url, false); }
    }

    public static string LOGIN_URLX_BGP {
        get { return GetUrl(World.urlCfg.login_url, true); }
    }

    public static string SERVER_URLX {
        get { return GetUrl(World.urlCfg.select_url, false); }
    }

    public static string SERVER_URLX_BGP {
        get { return GetUrl(World.urlCfg.select_url, true); }
    }

    public static string SERVER_LIST_URLX {
        get {
            if (Com.SDK.SDKManager.IsYYBPlatform()) {
                return string.Format(World.urlCfg.serverlist_url + "?platform={2}&{3}"
                               , World.urlCfg.GetUrlHead(), World.urlCfg.dns_yyb2, 166, DateTime.Now.Ticks);
            } else if (World.cfg.iosVerify && World.isIosPhone) {
                return string.Format(World.urlCfg.serverlist_url + "?platform={2}&{3}"
                             , World.urlCfg.GetUrlHead(), World.urlCfg.dns_bgp_ios_verify, Com.SDK.SDKManager.fnRawPlatformId, DateTime.Now.Ticks);
            } else {
                return string.Format(World.urlCfg.serverlist_url + "?platform={2}&{3}"
                             , World.urlCfg.GetUrlHead(), World.urlCfg.dns, Com.SDK.SDKManager.fnRawPlatformId, DateTime.Now.Ticks);
            }
        }
    }

    /// <summary>
    /// Differs from SERVER_LIST_URLX only in the default branch, which uses dns_bgp instead of dns.
    /// The YYB and iOS-verify branches give the same result in both properties.
    /// </summary>
    public static string SERVER_LIST_URLX_BGP {
        get {
            if (Com.SDK.SDKManager.IsYYBPlatform()) {
                return string.Format(World.urlCfg.serverlist_url + "?platform={2}&{3}"
                               , World.urlCfg.GetUrlHead(), World.urlCfg.dns_yyb2, 166, DateTime.Now.Ticks);
            } else if (World.cfg.iosVerify && World.isIosPhone) {
                return string.Format(World.urlCfg.serverlist_url + "?platform={2}&{3}"
                             , World.urlCfg.GetUrlHead(), World.urlCfg.dns_bgp_ios_verify, Com.SDK.SDKManager.fnRawPlatformId, DateTime.Now.Ticks);
            } else {
                return string.Format(World.urlCfg.serverlist_url + "?platform={2}&{3}"
                             , World.urlCfg.GetUrlHead(), World.urlCfg.dns_bgp, Com.SDK.SDKManager.fnRawPlatformId, DateTime.Now.Ticks);
            }
        }
    }

    public static string EXCHANGE_URLX {
        get { return GetUrl(World.urlCfg.exchange_url, false); }
    }

    public static string EXCHANGE_URLX_BGP {
        get { return GetUrl(World.urlCfg.exchange_url, false); }
    }

    public static string FCODE_URLX {
        get { return GetUrl(World.urlCfg.fcode_url, false); }
    }

    public static string FCODE_URLX_BGP {
        get { return GetUrl(World.urlCfg.fcode_url, false); }
    }

    public static string HTTP_IMGURL_CHECK_API {
        get { return World.urlCfg.GetImgCheckUrl(); }
    }

    /// <summary>
    /// Host choice order: an iOS-verify build on an iOS phone comes first, choosing the BGP or
    /// plain verify host by isUseBgp. YYB comes next and ignores isUseBgp, then dns_bgp or dns. The
    /// template's {0} and {1} receive head and host. With needTimeParam, an appended "?{2}"
    /// receives DateTime.Now.Ticks.
    /// </summary>
    private static string GetUrl(string url, bool isUseBgp, bool needTimeParam = false) {
        if (needTimeParam) {
            if (World.cfg.iosVerify && World.isIosPhone) {
                if (isUseBgp)
                    return string.Format(url + "?{2}", World.urlCfg.GetUrlHead(), World.urlCfg.dns_bgp_ios_verify, DateTime.Now.Ticks);
                else
                    return string.Format(url + "?{2}", World.urlCfg.GetUrlHead(), World.urlCfg.dns_ios_verify, DateTime.Now.Ticks);
            } else if (Com.SDK.SDKManager.IsYYBPlatform())
                return string.Format(url + "?{2}", World.urlCfg.GetUrlHead(), World.urlCfg.dns_yyb2, DateTime.Now.Ticks);
            else if (isUseBgp)
                return string.Format(url + "?{2}", World.urlCfg.GetUrlHead(), World.urlCfg.dns_bgp, DateTime.Now.Ticks);
            else
                return string.Format(url + "?{2}", World.urlCfg.GetUrlHead(), World.urlCfg.dns, DateTime.Now.Ticks);
        }
        else {
            if (World.cfg.iosVerify && World.isIosPhone) {
                if (isUseBgp)
                    return string.Format(url, World.urlCfg.GetUrlHead(), World.urlCfg.dns_bgp_ios_verify);
                else
                    return string.Format(url, World.urlCfg.GetUrlHead(), World.urlCfg.dns_ios_verify);
            } else if (Com.SDK.SDKManager.IsYYBPlatform())
                return string.Format(url, World.urlCfg.GetUrlHead(), World.urlCfg.dns_yyb2);
            else if (isUseBgp)
                return string.Format(url, World.urlCfg.GetUrlHead(), World.urlCfg.dns_bgp);
            else
                return string.Format(url, World.urlCfg.GetUrlHead(), World.urlCfg.dns);
        }
    }

    /// <summary>
    /// Attempts per URL since the last reset. It is incremented at each GetHttp3 start and reset to
    /// 0 on success or on final failure. A value above 0 tells the timeout callback and the error
    /// path that the request is still pending.
    /// </summary>
    private static Dictionary<string, int> countDic = new Dictionary<string, int>();

    /// <summary>
    /// Latest TimerHeap id of each URL's timeout, so any completion path can cancel it.
    /// </summary>
    private static Dictionary<string, uint> timerIdDic = new Dictionary<string, uint>();

    //WWW
    public static void GetHttpByWWW(string url, string bgpUrl, Action<string> onDone, Action<string> onFail, bool isTryUseBgp = false) {
        OutLog.Info(null, "GetHttpByWWW:url=" + HttpUtils.GetShortUrl(url));
        // Needs World.main to host the coroutine. The call returns at once, and results arrive
        // only through onDone or onFail.
        World.main.StartCoroutine(GetHttp3(url, bgpUrl, onDone, onFail, isTryUseBgp));
    }

    public static IEnumerator GetHttp3(string url, string bgpUrl, Action<string> onDone, Action<string> onFail, bool isTryUseBgp) {
        // An empty url fails at once, without touching the counters or the timer.
        if (string.IsNullOrEmpty(url)) {
            onFail("url is null");
            yield break;
        }
        if (!countDic.ContainsKey(url)) {
            countDic[url] = 0;
        }
        countDic[url] = countDic[url] + 1;
        WWW www = new WWW(url);
        bool timedOut = false;
        // If the timeout fires while the count is still above 0, it sets timedOut and runs the
        // fallback immediately. When WWW later finishes, the coroutine sees the flag and drops the
        // late result.
        timerIdDic[url] = TimerHeap.AddTimer(8000, 0, delegate () {
            if (countDic.ContainsKey(url) && countDic[url] > 0) {
                timedOut = true;
                HttpUtils.wwwFail(url, bgpUrl, onDone, onFail, "8s timeout:url=" + GetShortUrl(url));
            }
        });
        yield return www;
        if (timedOut) {
            www.Dispose();
            yield break;
        }

        if (www.error != null) {
            // An "UnknownHost" error means the host name did not resolve, so the host is looked up
            // over HTTP and the original URL is retried through the returned IP.
            if (www.error.Contains("UnknownHost")) {
                string dns = GetDns(url);
                string getDnsUrl = "http://119.29.29.29/d?dn=" + dns;
                WWW dnsWww = new WWW(getDnsUrl);
                yield return dnsWww;
                if (timedOut) {
                    dnsWww.Dispose();
                    www.Dispose();
                    yield break;
                }
                if (dnsWww.error != null) {
                    dnsWww.Dispose();
                    onFail("get dns fail,url=" + getDnsUrl + ",error=" + dnsWww.error);
                    yield break;
                }
                // The lookup reply may list several addresses separated by ';', and GetIP keeps
                // the first.
                string ip = GetIP(System.Text.Encoding.UTF8.GetString(dnsWww.bytes));
                dnsWww.Dispose();
                OutLog.Info(null, "replace url=" + HttpUtils.GetShortUrl(url));
                try {
                    // Using the resolved IP as an HTTP proxy on port 80 sends the request to that
                    // address, while the request line keeps the full original URL with its host
                    // name.
                    WebProxy proxy = new WebProxy(ip, 80);
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                    //设置请求代理
                    httpWebRequest.Proxy = proxy;
                    //设置请求方法
                    httpWebRequest.Method = "GET";
                    httpWebRequest.Timeout = 8000;
                    // GetResponse is synchronous, so this step holds the coroutine's frame until a
                    // response arrives or the 8000 ms Timeout elapses. A failure throws into the
                    // catch below.
                    HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (Stream responseStream = httpWebResponse.GetResponseStream()) {
                        using (StreamReader reader = new StreamReader(responseStream, Encoding.UTF8)) {
                            // The timer and the count are cleared before onDone, so the timeout
                            // can no longer start a fallback afterward.
                            if (timerIdDic.ContainsKey(url))
                                TimerHeap.DelTimer(timerIdDic[url]);
                            if (countDic.ContainsKey(url))
                                countDic[url] = 0;
                            OutLog.Info(null, "req success by replace dns=" + ip + ",url=" + HttpUtils.GetShortUrl(url));
                            onDone(reader.ReadToEnd());
                            yield break;
                        }
                    }
                }
                catch (Exception ex) {
                    // A proxy failure is reported directly through onFail, with no BGP retry.
                    if (timerIdDic.ContainsKey(url))
                        TimerHeap.DelTimer(timerIdDic[url]);
                    onFail("proxy req error=" + ex.Message);
                    yield break;
                }

            } else {
                // Other errors cancel the timeout and go to wwwFail while the count still marks
                // the request as pending.
                if (timerIdDic.ContainsKey(url))
                    TimerHeap.DelTimer(timerIdDic[url]);
                if (countDic.ContainsKey(url) && countDic[url] > 0) {
                    HttpUtils.wwwFail(url, bgpUrl, onDone, onFail, www.error);
                }
                www.Dispose();
            }
        } else {
            //使用双线后可能需要BGP
            if (countDic.ContainsKey(url) && countDic[url] > 1 || isTryUseBgp) {
                World.httpBgp = true;
                OutLog.UploadApmCode("1200", url);
            }
            OutLog.Info(null, "req success:useBgp=" + World.httpBgp + ",count=" + countDic[url] + ",url=" + HttpUtils.GetShortUrl(url));
            if (timerIdDic.ContainsKey(url))
                TimerHeap.DelTimer(timerIdDic[url]);
            if (countDic.ContainsKey(url))
                countDic[url] = 0;
            // The body is decoded as UTF-8 before the WWW object is disposed.
            onDone(System.Text.Encoding.UTF8.GetString(www.bytes));
            www.Dispose();
            www = null;
        }
    }

    private static string GetShortUrl(string url) {
        if (string.IsNullOrEmpty(url)) {
            return url;
        }
        int index = url.IndexOf('?');
        if (index > -1) {
            return url.Substring(0, index);
        } else {
            return url;
        }
    }

    private static string GetDns(string url) {
        if (url.StartsWith("http://")) {
            return url.Substring(7, url.Length - 1 - 7).Split('/')[0];
        } else if (url.StartsWith("https://")) {
            return url.Substring(8, url.Length - 1 - 8).Split('/')[0];
        } else {
            return url.Split('/')[0];
        }
    }

    private static string ReplaceDns(string url, string oldDns, string newDns) {
        return url.Replace(oldDns, newDns);
    }

    /// <summary>
    /// For example, "a;b" gives "a", and text without ';' is returned whole.
    /// </summary>
    private static string GetIP(string text) {
        return text.Split(';')[0];
    }

    /// <summary>
    /// Chooses the next step after a failed or timed-out attempt, cancelling that attempt's timer
    /// first.
    /// </summary>
    private static void wwwFail(string url, string bgpUrl, Action<string> onDone, Action<string> onFail, string error) {
        OutLog.Info(null, "wwwFail:count=" + countDic[url] + ",url=" + GetShortUrl(url) + ",error=" + error);
        if (timerIdDic.ContainsKey(url))
            TimerHeap.DelTimer(timerIdDic[url]);
        //尝试用BGP IP请求
        if (string.IsNullOrEmpty(bgpUrl)) {
            OutLog.Info(null, "try bgp req fail");
            OutLog.UploadApmCode("1201", "url=" + GetShortUrl(url) + ",error=" + error);
            onFail(error);
            //reset
            if (countDic.ContainsKey(url))
                countDic[url] = 0;
            return;
        }
        // Counts from 1 up to BGP_COUNT - 1 retry the same URL, or bgpUrl if World.httpBgp is
        // already set. The retry passes through GetHttp3 again, which raises the count.
        if (countDic.ContainsKey(url) && countDic[url] < BGP_COUNT && countDic[url] > 0) {
            //未切换Bgp时重新请求
            if (World.httpBgp) {
                GetHttpByWWW(bgpUrl, null, onDone, onFail, true);
                return;
            }
            GetHttpByWWW(url, bgpUrl, onDone, onFail);
            return;
        }
        // At exactly BGP_COUNT, the request moves to bgpUrl with no further fallback host.
        // isTryUseBgp is true, so success there sets World.httpBgp.
        if (countDic.ContainsKey(url) && countDic[url] == BGP_COUNT) {
            OutLog.Info(null, "try bgp req,url=" + GetShortUrl(url));
            GetHttpByWWW(bgpUrl, null, onDone, onFail, true);
            return;
        }
    }
}
