using Com.Data;
using Com.SDK;
using UnityEngine;
#region

using DORVOZA.Common;

#endregion

/// <summary>
/// 聊天sdk network数据
/// </summary>
public class ChatNetworkData : INetworkBase
{
    /// <summary>
    /// token， 玩家登录时的token
    /// </summary>
    public string FNToken
    {
        get { return Singleton<LoginModel>.Instance.chatToken; }
    }

    /// <summary>
    /// 区服id
    /// 账号服务器返回
    /// </summary>
    public string Channel
    {
        get { return SDKManager.fnChannelId; }
    }

    public string Channelsy
    {
        get { return SDKManager.syChannelId; }
    }

    /// <summary>
    /// fngid
    /// </summary>
    public string Fngid
    {
        get { return SDKManager.fnGameId; }
    }

    /// <summary>
    /// platform id pellador：1    手机： 2 需翻译成数字
    /// </summary>
    public string Fnpid
    {
        get
        {
            // Server types 5 and 7 always report platform id "2", whatever the SDK holds. Fnpidraw
            // follows the same rule.
            if (AppStart.ServerType == 5 ||
                AppStart.ServerType == 7)
                return "2";
            return SDKManager.fnPlatformId.ToString();
        }
    }

    public string Fnpidraw
    {
        get
        {
            if (AppStart.ServerType == 5 ||
              AppStart.ServerType == 7)
                return "2";
            return SDKManager.fnRawPlatformId.ToString();
        }
    }

    /// <summary>
    /// serverId
    /// </summary>
    public string ServerId
    {
        get { return Singleton<LoginModel>.Instance.serverId; }
    }

    /// <summary>
    /// 设备名称
    /// </summary>
    /// <value>The device.</value>
    public string Device
    {
        get { return PhoneUtil.device; }
    }

    /// <summary>
    /// 唯一标识
    /// </summary>
    /// <value>The did.</value>
    public string Did
    {
        get { return PhoneUtil.deviceID; }
    }

    public string Mac
    {
        // Always empty.
        get { return ""; }
    }

    public string Mno
    {
        get { return PhoneUtil.mno; }
    }

    public string Nm
    {
        get { return PhoneUtil.nm; }
    }

    public string Pkg
    {
        get { return Application.bundleIdentifier; }
    }
}

/// <summary>
/// 聊天sdk user数据
/// </summary>
public class ChatUserData : IUserBase
{
    /// <summary>
    /// pellador uid
    /// </summary>
    public string Uid
    {
        get { return Singleton<LoginModel>.Instance.suid; }
        // All setters discard the value. Every getter reads live game state, so an assignment made
        // by the SDK has no effect.
        set { }
    }

    /// <summary>
    /// user id
    /// </summary>
    public string Uuid
    {
        get { return World.pid.ToString(); }
        set { }
    }

    /// <summary>
    /// 玩家名字
    /// </summary>
    public string Name
    {
        get { return Singleton<PersonCenterModule>.Instance.myPcData.name; }
        set { }
    }

    /// <summary>
    /// 地址
    /// 直辖市取city 省取省
    /// </summary>
    public string Addr
    {
        get
        {
            var city = World.myInfo.lbsCity;
            // Substring match on four city names. Only those cities report the city; all others
            // report the province. lbsCity must not be null.
            if (city.Contains("北京") || city.Contains("广州") || city.Contains("上海") || city.Contains("深圳"))
                return city;
            return World.myInfo.lbsProvince;
        }
        set { }
    }

    /// <summary>
    /// 签名
    /// </summary>
    public string Desc
    {
        get { return Singleton<PersonCenterModule>.Instance.myPcData.signature; }
        set { }
    }

    /// <summary>
    /// 扩展字段
    /// </summary>
    public string Ext
    {
        get { return ""; }
        set { }
    }

    /// <summary>
    /// 头像地址
    /// </summary>
    public string Headimg
    {
        get { return World.myInfo.myheadUrl; }
        set { }
    }

    /// <summary>
    /// 等级
    /// </summary>
    public string Level
    {
        get { return Singleton<PersonCenterModule>.Instance.myPcData.gradeStar.ToString(); }
        set { }
    }

    /// <summary>
    /// 游戏角色id
    /// </summary>
    public string RoleId
    {
        // Same value as Uuid, the player pid as text.
        get { return Uuid; }
        set { }
    }

    /// <summary>
    /// 游戏角色名
    /// </summary>
    public string RoleName
    {
        // Same value as Name.
        get { return Name; }
        set { }
    }

    /// <summary>
    /// 年龄
    /// </summary>
    public int Age
    {
        // Always 18.
        get { return 18; }
        set { }
    }

    /// <summary>
    /// 性别 1男 2女
    /// </summary>
    public int Sex
    {
        // Gender 0 maps to 2 and any other value maps to 1.
        get { return (Singleton<PersonCenterModule>.Instance.myPcData.gender == 0 ? 2 : 1); }
        set { }
    }

    /// <summary>
    /// 经度
    /// </summary>
    public string Longitude
    {
        get { return World.myInfo.lbsLongtitude; }
        set { }
    }

    /// <summary>
    /// 维度
    /// </summary>
    public string Latitude
    {
        get { return World.myInfo.lbsLatitude; }
        set { }
    }
}
