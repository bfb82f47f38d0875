/*
 * Holds the current player's location, IP strings, currency counters and VIP fields as plain
 * public fields, and works out a few values when they are read. Setting the province runs a
 * substring lookup that stores a matching two-digit region code. The head URL, balloon count and
 * candy count are not stored here; they are read from other singletons on every access.
 */
using System;
using DORVOZA.Common;

public class MyInfo
{
    public string lbsLatitude = "";
    public string lbsLongtitude = "";
    public string lbsNation = "";
    private string _lbsProvince = "";
    /// <summary>
    /// Stays "0" until lbsProvince is first assigned, because the lookup only runs from that
    /// setter.
    /// </summary>
    private string _lbsProvinceCode = "0";
    public string lbsCity = "";
    public string lbsAddress = "";
    public string myIp = "";
    public String lbsProvince
    {
        get
        {
            return _lbsProvince;
        }
        set
        {
            // The field is stored before the lookup because UpdateProvinceCode reads it. Assigning
            // null stores null, and the first IndexOf call then throws NullReferenceException.
            _lbsProvince = value;
            UpdateProvinceCode();
        }
    }
    /// <summary>
    /// Read-only. It changes only through the lbsProvince setter, so it always matches the last
    /// province assigned.
    /// </summary>
    public string lbsProvinceCode
    {
        get
        {
            return _lbsProvinceCode;
        }
    }
    /// <summary>
    /// Tests the province text against each name in order and keeps the first match, so text
    /// containing two names gets the earlier one's code. Matching is by substring, so "广东省"
    /// contains "广东" and gives "44".
    /// </summary>
    private void UpdateProvinceCode()
    {
        if (_lbsProvince.IndexOf("北京") > -1)
        {
            _lbsProvinceCode = "11";
            return;
        }
        if (_lbsProvince.IndexOf("天津") > -1)
        {
            _lbsProvinceCode = "12";
            return;
        }
        if (_lbsProvince.IndexOf("河北") > -1)
        {
            _lbsProvinceCode = "13";
            return;
        }
        if (_lbsProvince.IndexOf("山西") > -1)
        {
            _lbsProvinceCode = "14";
            return;
        }
        if (_lbsProvince.IndexOf("内蒙古") > -1)
        {
            _lbsProvinceCode = "15";
            return;
        }
        if (_lbsProvince.IndexOf("辽宁") > -1)
        {
            _lbsProvinceCode = "21";
            return;
        }
        if (_lbsProvince.IndexOf("吉林") > -1)
        {
            _lbsProvinceCode = "22";
            return;
        }
        if (_lbsProvince.IndexOf("黑龙江") > -1)
        {
            _lbsProvinceCode = "23";
            return;
        }
        if (_lbsProvince.IndexOf("上海") > -1)
        {
            _lbsProvinceCode = "31";
            return;
        }
        if (_lbsProvince.IndexOf("江苏") > -1)
        {
            _lbsProvinceCode = "32";
            return;
        }
        if (_lbsProvince.IndexOf("浙江") > -1)
        {
            _lbsProvinceCode = "33";
            return;
        }
        if (_lbsProvince.IndexOf("安徽") > -1)
        {
            _lbsProvinceCode = "34";
            return;
        }
        if (_lbsProvince.IndexOf("福建") > -1)
        {
            _lbsProvinceCode = "35";
            return;
        }
        if (_lbsProvince.IndexOf("江西") > -1)
        {
            _lbsProvinceCode = "36";
            return;
        }
        if (_lbsProvince.IndexOf("山东") > -1)
        {
            _lbsProvinceCode = "37";
            return;
        }
        if (_lbsProvince.IndexOf("河南") > -1)
        {
            _lbsProvinceCode = "41";
            return;
        }
        if (_lbsProvince.IndexOf("湖北") > -1)
        {
            _lbsProvinceCode = "42";
            return;
        }
        if (_lbsProvince.IndexOf("湖南") > -1)
        {
            _lbsProvinceCode = "43";
            return;
        }
        if (_lbsProvince.IndexOf("广东") > -1)
        {
            _lbsProvinceCode = "44";
            return;
        }
        if (_lbsProvince.IndexOf("广西") > -1)
        {
            _lbsProvinceCode = "45";
            return;
        }
        if (_lbsProvince.IndexOf("海南") > -1)
        {
            _lbsProvinceCode = "46";
            return;
        }
        if (_lbsProvince.IndexOf("重庆") > -1)
        {
            _lbsProvinceCode = "50";
            return;
        }
        if (_lbsProvince.IndexOf("四川") > -1)
        {
            _lbsProvinceCode = "51";
            return;
        }
        if (_lbsProvince.IndexOf("贵州") > -1)
        {
            _lbsProvinceCode = "52";
            return;
        }
        if (_lbsProvince.IndexOf("云南") > -1)
        {
            _lbsProvinceCode = "53";
            return;
        }
        if (_lbsProvince.IndexOf("西藏") > -1)
        {
            _lbsProvinceCode = "54";
            return;
        }
        if (_lbsProvince.IndexOf("陕西") > -1)
        {
            _lbsProvinceCode = "61";
            return;
        }
        if (_lbsProvince.IndexOf("甘肃") > -1)
        {
            _lbsProvinceCode = "62";
            return;
        }
        if (_lbsProvince.IndexOf("青海") > -1)
        {
            _lbsProvinceCode = "63";
            return;
        }
        if (_lbsProvince.IndexOf("宁夏") > -1)
        {
            _lbsProvinceCode = "64";
            return;
        }
        if (_lbsProvince.IndexOf("新疆") > -1)
        {
            _lbsProvinceCode = "65";
            return;
        }
        // When no name matches, the code becomes the raw province text, so callers cannot assume
        // two digits. For example, an empty province gives an empty code.
        _lbsProvinceCode = _lbsProvince;
        return;
    }
    public string myDnsIp = "";

    public string bindPhone= "";

    public uint goldLeaves = 0;

    public uint skinFragment = 0;

    public uint stone = 0;

    public uint horn = 0;
        
    public int cacheHeadSize;

    public ulong VIPId = 0;

    public sbyte VIPType = 0;

    public uint VIPLevel = 0;

    public string myheadUrl
    {
        get
        {
            // Uses the head URL held by PersonCenterModule when it is present.
            string result = Singleton<PersonCenterModule>.Instance.myPcData.headUrl;
            if (string.IsNullOrEmpty(result))
            {
                // When that URL is null or empty, it falls back to one of three built-in names
                // picked by World.pid. For example, pid 7 gives 7%3+1 = 2, which is "friendhead2".
                result ="friendhead"+ (World.pid%3+1).ToString();
            }
            return result;
        }
    }
    public int speedFx = 0;
    public int deadLight = 0;
    public int wing = 0;
    public int quqi = 0;

    public uint ballon
    {
        // Each read returns ChestModel's current AllBalls, so the value follows that model without
        // any copy kept here.
        get { return Singleton<ChestModel>.Instance.AllBalls; }
    }

    public uint candy
    {
        // Like ballon, each read returns ChestModel's current CandyNum.
        get { return Singleton<ChestModel>.Instance.CandyNum; }
    }
}
