/*
 * Holds the downloaded URL configuration: the scheme choice, host names, URL templates and a BGP
 * delay, plus static rules that pick where the config file itself is fetched from. Most instance
 * getters fill a template with the scheme from GetUrlHead as {0} and a matching host field as {1}.
 * When the template is absent they fall back to a fixed address or an empty string. The static
 * members read AppStart.RunMode and AppStart.ServerType, so those must be set before a config URL
 * is requested. A first-login flag is kept in PlayerPrefs under a key tied to the persistent data
 * path.
 */
using UnityEngine;
using System;

public class TUrlCfg : Com.Data.TData
{
    private bool _ios_verify;
    private bool _use_https;
    private string _cdn_url;
    private string _dns;
    private string _dns_bgp;
    private string _dns_apm;
    private string _dns_bgp_ios_verify;
    private string _dns_ios_verify;
    private string _dns_img_check;
    private string _dns_logger;
    private string _dns_yyb2;
    private string _dns_event;
    private string _login_url;
    private string _select_url;
    private string _serverlist_url;
    private string _exchange_url;
    private string _fcode_url;
    private string _img_check_url;
    private string _upload_apm_url;
    private string _upload_log_url;
    private string _upload_tip_url;
    private string _upload_data_url;
    private string _upload_stat_url;
    private string _check_account_url;
    private string _event_url;
    private string _itunes_cc_url;
    private string _itunes_tcs_url;
    private string _update_cc_url;
    private string _update_tcs_url;
    private string _update_notice;
    public bool ios_verify { get => _ios_verify; set => _ios_verify = value; }
    public bool use_https { get => _use_https; set => _use_https = value; }
    /// <summary>
    /// Starts at 400 and keeps that value unless something assigns tcp_bgp_delay.
    /// </summary>
    private int _tcp_bgp_delay = 400;
    public int tcp_bgp_delay
    {
        get
        {
            return _tcp_bgp_delay;
        }
        set
        {
            _tcp_bgp_delay = value;
        }
    }
    public string cdn_url { get => _cdn_url; set => _cdn_url = value; }
    public string dns { get => _dns; set => _dns = value; }
    public string dns_bgp { get => _dns_bgp; set => _dns_bgp = value; }
    public string dns_apm { get => _dns_apm; set => _dns_apm = value; }
    public string dns_bgp_ios_verify { get => _dns_bgp_ios_verify; set => _dns_bgp_ios_verify = value; }
    public string dns_ios_verify { get => _dns_ios_verify; set => _dns_ios_verify = value; }
    public string dns_img_check { get => _dns_img_check; set => _dns_img_check = value; }
    public string dns_logger { get => _dns_logger; set => _dns_logger = value; }
    public string dns_yyb2 { get => _dns_yyb2; set => _dns_yyb2 = value; }
    public string dns_event { get => _dns_event; set => _dns_event = value; }
    public string login_url { get => _login_url; set => _login_url = value; }
    public string select_url { get => _select_url; set => _select_url = value; }
    public string serverlist_url { get => _serverlist_url; set => _serverlist_url = value; }
    public string exchange_url { get => _exchange_url; set => _exchange_url = value; }
    public string fcode_url { get => _fcode_url; set => _fcode_url = value; }
    public string img_check_url { get => _img_check_url; set => _img_check_url = value; }
    public string upload_apm_url { get => _upload_apm_url; set => _upload_apm_url = value; }
    public string upload_log_url { get => _upload_log_url; set => _upload_log_url = value; }
    public string upload_tip_url { get => _upload_tip_url; set => _upload_tip_url = value; }
    public string upload_data_url { get => _upload_data_url; set => _upload_data_url = value; }
    public string upload_stat_url { get => _upload_stat_url; set => _upload_stat_url = value; }
    public string check_account_url { get => _check_account_url; set => _check_account_url = value; }
    public string event_url { get => _event_url; set => _event_url = value; }
    public string itunes_cc_url { get => _itunes_cc_url; set => _itunes_cc_url = value; }
    public string itunes_tcs_url { get => _itunes_tcs_url; set => _itunes_tcs_url = value; }
    public string update_cc_url { get => _update_cc_url; set => _update_cc_url = value; }
    public string update_tcs_url { get => _update_tcs_url; set => _update_tcs_url = value; }
    public string update_notice { get => _update_notice; set => _update_notice = value; }
    public static string cfgUrl
    {
        get
        {
            // Run mode 3 uses its own set of server types; any type it does not list, such as 0,
            // falls back to the same file as type 1.
            if (AppStart.RunMode == 3)
            {
                switch (AppStart.ServerType)
                {
                    case 1:
                        return string.Format("{0}://cdnres.game.example/{1}/31_cfg_online.xml", GetCfgHead(), GetCfgRoot());
                    case 5:
                        return string.Format("{0}://cdnres.game.example/{1}/35_cfg_online.xml", GetCfgHead(), GetCfgRoot());
                    case 6:
                        return string.Format("{0}://static.game.example/{1}/36_cfg_release.xml", GetCfgHead(), GetCfgRoot());
                    case 7:
                        return string.Format("{0}://static.game.example/{1}/37_cfg_release.xml", GetCfgHead(), GetCfgRoot());
                    case 10:
                        return string.Format("{0}://static.game.example/{1}/38_cfg_release.xml", GetCfgHead(), GetCfgRoot());
                    default:
                        return string.Format("{0}://cdnres.game.example/{1}/31_cfg_online.xml", GetCfgHead(), GetCfgRoot());
                }
            }
            // In every other run mode, server types 5, 6, 7 and 10 are not listed and land on the
            // default, which is the type 1 file.
            switch (AppStart.ServerType)
            {
                case 0:
                    return string.Format("{0}://static.game.example/{1}/20_cfg_release.xml", GetCfgHead(), GetCfgRoot());
                case 1:
                    return string.Format("{0}://cdnres.game.example/{1}/21_cfg_online.xml", GetCfgHead(), GetCfgRoot());
                case 2:
                    return string.Format("{0}://static.game.example/{1}/22_cfg_debug.xml", GetCfgHead(), GetCfgRoot());
                case 3:
                    return string.Format("{0}://test-cdnres.game.example/{1}/23_cfg_dev.xml", GetCfgHead(), GetCfgRoot());
                case 4:
                    return string.Format("{0}://static.game.example/{1}/24_cfg_exp.xml", GetCfgHead(), GetCfgRoot());
                case 8:
                    return string.Format("{0}://cdnres.game.example/{1}/28_cfg_online.xml", GetCfgHead(), GetCfgRoot());
                case 9:
                    return string.Format("{0}://static.game.example/{1}/29_cfg_release.xml", GetCfgHead(), GetCfgRoot());
                default:
                    return string.Format("{0}://cdnres.game.example/{1}/21_cfg_online.xml", GetCfgHead(), GetCfgRoot());
            }
        }
    }
    public static string GetCfgUrlByName(string cfgName)
    {
        string result = "";
        // Server type 3 uses the test host with the name at its root; every other type puts the
        // name under a cfg folder on the main host.
        if (AppStart.ServerType == 3)
        {
            result = string.Format("{0}://test-cdnres.game.example/{1}", GetCfgHead(), cfgName);
        }
        else
        {
            result = string.Format("{0}://cdnres.game.example/cfg/{1}", GetCfgHead(), cfgName);
        }
        // The check is on the text "xml", not ".xml", so "a.xml" and "axml" are both left as they
        // are, while "a" becomes "a.xml".
        if (!result.EndsWith("xml")) result += ".xml";
        return result;
    }
    private static string GetCfgHead()
    {
        // Config files are always fetched over plain http regardless of use_https, which affects
        // only the instance URLs.
        return "http";
    }
    private static string GetCfgRoot()
    {
        return "cfg";
    }
    public string GetImgCheckUrl()
    {
        // Unlike the log, stat and tip getters, a missing template yields an empty string, so
        // callers must check for it before making a request.
        if (string.IsNullOrEmpty(img_check_url)) return "";
        else return string.Format(img_check_url, GetUrlHead(), dns_img_check);
    }
    public string GetUploadApmUrl()
    {
        if (string.IsNullOrEmpty(upload_apm_url))
        {
            // Without a template the APM address is fixed, with one app id for server types 8 and
            // 9 and another for all other types.
            if (AppStart.ServerType == 8 || AppStart.ServerType == 9)
            {
                return "http://apm.game.example/api/apm/YOUR_APM_APP_ID_1";
            }
            else
            {
                return "http://apm.game.example/api/apm/YOUR_APM_APP_ID_2";
            }
        }
        else return string.Format(upload_apm_url, GetUrlHead(), dns_apm);
    }
    public string GetUploadEventUrl()
    {
        // Both the template and its host must be present, since a missing dns_event would leave
        // {1} empty in the formatted URL.
        if (string.IsNullOrEmpty(event_url) || string.IsNullOrEmpty(dns_event)) return "";
        else return string.Format(event_url, GetUrlHead(), dns_event);
    }
    public string GetUploadDataUrl()
    {
        if (string.IsNullOrEmpty(upload_data_url)) return "";
        else return string.Format(upload_data_url, GetUrlHead(), dns_logger);
    }
    public string GetUploadLogUrl()
    {
        // The log, stat and tip getters share this shape: a fixed logger address over http when no
        // template is set, otherwise the template filled with the scheme and dns_logger.
        if (string.IsNullOrEmpty(upload_log_url)) return "http://logger.game.example/write_log.cgi";
        else return string.Format(upload_log_url, GetUrlHead(), dns_logger);
    }
    public string GetUploadStatUrl()
    {
        if (string.IsNullOrEmpty(upload_stat_url)) return "http://logger.game.example/write_info.cgi";
        else return string.Format(upload_stat_url, GetUrlHead(), dns_logger);
    }
    public string GetUploadTipUrl()
    {
        if (string.IsNullOrEmpty(upload_tip_url)) return "http://logger.game.example/write_tip.cgi";
        else return string.Format(upload_tip_url, GetUrlHead(), dns_logger);
    }
    public string GetCheckAccountUrl(string suid)
    {
        // This template takes only the suid as {0}; it gets no scheme or host argument, so those
        // must be written into the template itself.
        if (string.IsNullOrEmpty(check_account_url)) return "";
        else return string.Format(check_account_url, suid);
    }

    public string GetUrlHead()
    {
        return use_https ? "https" : "http";
    }
    public bool isNewLoginPlayer()
    {
        // The key includes the persistent data path, so a different data path reads a separate
        // flag.
        string key_saveName = Application.persistentDataPath + ":isNew";
        string str_isPlayered = PlayerPrefs.GetString(key_saveName);
        // Returns true until SetNewLoginPlayer stores a value, and again after ClearNewLoginPlayer
        // deletes it.
        return String.IsNullOrEmpty(str_isPlayered);
    }
    public void SetNewLoginPlayer()
    {
        string key_saveName = Application.persistentDataPath + ":isNew";
        PlayerPrefs.SetString(key_saveName, "1");
        // Saving right away writes the flag to disk, so it survives the app being killed before
        // Unity's own save on quit.
        PlayerPrefs.Save();
        // The logged result reads the flag back, so it shows False once the write has taken
        // effect.
        OutLog.Info(null, "SetNewLoginPlayer:" + key_saveName + "=" + isNewLoginPlayer());
    }
    public void ClearNewLoginPlayer()
    {
        string key_saveName = Application.persistentDataPath + ":isNew";
        PlayerPrefs.DeleteKey(key_saveName);
        PlayerPrefs.Save();
    }
}
