using UnityEngine;

/// <summary>
/// Numeric sound identifiers, one for each game event or screen that plays a sound.
/// </summary>
public class SoundIdConst
{
    //角色走路
    public const int Player_walk = 240027;
    //角色获取道具
    public const int Item_get = 240019;
    //角色导弹 飞行
    public const int Item_fly = 240020;
    // 角色导弹 爆炸
    public const int Item_explode = 240021;
    // 角色导弹 弹跳 （播一段环境声音
    public const int Item_bounce = 240022;
    // 子弹发射player
    public const int Bullet_shootPlayer = 240031;
    // 子弹发射其他
    public const int Bullet_shootOther = 240032;
    /// <summary>
    /// 登录界面音乐
    /// </summary>
    public const int LoginView = 240014;
}
