/*
 * Keeps one user's profile and statistics for display as plain get/set properties, filled by one
 * of two SetData overloads. The PersonalCenterInfoMsg_1316 overload writes most fields, while the
 * PersonalCenterInfoMsg_1324 overload writes only name, appearance, VIP and room fields and leaves
 * every other value from earlier calls in place. Both overloads derive vipLevel from the incoming
 * member experience through TVIPLevel.GetLevelByExp instead of reading a level from the message.
 * Six counters and flags (focus, fans, isLike, message, likeNum, defriend) are written by neither
 * overload and change only through their setters.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;

public class PersonCenterData{

    #region 属性

    /// <summary>
    /// 用户Id
    /// </summary>
    private ulong _pid;
    public ulong pid
    {
        get { return _pid; }
        set { _pid = value; }
    }

    /// <summary>
    /// 用户名
    /// </summary>
    private string _name;
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    /// <summary>
    /// 个人最高生存记录
    /// </summary>
    private uint _personalRecord;
    public uint personalRecord
    {
        get { return _personalRecord; }
        set { _personalRecord = value; }
    }

	/// <summary>
	/// 免费房最高生存记录
	/// </summary>
	private uint _freeRecord;
	public uint freeRecord
	{
		get { return _freeRecord; }
		set { _freeRecord = value; }
	}

	/// <summary>
	/// 签名
	/// </summary>
	private string _signature;
	public string signature
	{
		get { return _signature; }
		set { _signature = value; }
	}

    /// <summary>
    /// 段位星级
    /// </summary>
    private int _gradeStar;
    /// <summary>
    /// Stored as a signed int; both SetData overloads cast the incoming star total to int before
    /// storing it.
    /// </summary>
    public int gradeStar
    {
        get { return _gradeStar; }
        set { _gradeStar = value; }
    }

    /// <summary>
    /// 头像地址
    /// </summary>
    private string _headUrl;
    public string headUrl
    {
        get { return _headUrl; }
        set { _headUrl = value; }
    }

    /// <summary>
    /// 头像框
    /// </summary>
    private uint _headGarland;
    public uint headGarland
    {
        get { return _headGarland; }
        set { _headGarland = value; }
    }

    /// <summary>
    /// 头像审核状态
    /// </summary>
    private int _headUrlCheck;
    public int headUrlCheck
    {
        get { return _headUrlCheck; }
        set { _headUrlCheck = value; }
    }

	/// <summary>
	/// 性别
	/// </summary>
	private uint _gender;
	public uint gender
	{
		get { return _gender; }
		set { _gender = value; }
	}

	/// <summary>
	/// 是否隐藏地址
	/// </summary>
	private uint _isHideLocation;
	/// <summary>
	/// Stored as the raw unsigned value from the message; SetData fills location whatever this
	/// value is.
	/// </summary>
	public uint isHideLocation
	{
		get { return _isHideLocation; }
		set { _isHideLocation = value; }
	}

	/// <summary>
	/// 位置
	/// </summary>
	private string _location;
	public string location
	{
		get { return _location; }
		set { _location = value; }
	}

	/// <summary>
	/// 关注数量
	/// </summary>
	private uint _focus;
	/// <summary>
	/// Neither SetData overload assigns this, so it stays zero until a caller sets it directly; the
	/// same holds for fans, isLike, message, likeNum and defriend.
	/// </summary>
	public uint focus
	{
		get { return _focus; }
		set { _focus = value; }
	}

	/// <summary>
	/// 粉丝数量
	/// </summary>
	private uint _fans;
	public uint fans
	{
		get { return _fans; }
		set { _fans = value; }
	}

	/// <summary>
	/// 我的星座
	/// </summary>
	private uint _myStar;
	public uint myStar
	{
		get { return _myStar; }
		set { _myStar = value; }
	}

	/// <summary>
	/// 喜欢的星座
	/// </summary>
	private uint _likeStar;
	public uint likeStar
	{
		get { return _likeStar; }
		set { _likeStar = value; }
	}

	/// <summary>
	/// 关注标记
	/// </summary>
	private uint _isFocus;
	public uint isFocus
	{
		get { return _isFocus; }
		set { _isFocus = value; }
	}

	/// <summary>
	/// 点赞标记
	/// </summary>
	private uint _isLike;
	public uint isLike
	{
		get { return _isLike; }
		set { _isLike = value; }
	}

	/// <summary>
	/// 留言数量
	/// </summary>
	private uint _message;
	public uint message
	{
		get { return _message; }
		set { _message = value; }
	}

	/// <summary>
	/// 点赞数量
	/// </summary>
	private uint _likeNum;
	public uint likeNum
	{
		get { return _likeNum; }
		set { _likeNum = value; }
	}

	/// <summary>
	/// 诚信分
	/// </summary>
	private uint _honesty;
	public uint honesty
	{
		get { return _honesty; }
		set { _honesty = value; }
	}

	/// <summary>
	/// 是否已拉黑
	/// </summary>
	private uint _defriend;
	public uint defriend
	{
		get { return _defriend; }
		set { _defriend = value; }
	}

    /// <summary>
    /// 总时间
    /// </summary>
    private ulong _allTime;
    public ulong allTime
    {
        get { return _allTime; }
        set { _allTime = value; }
    }

    /// <summary>
    /// 冠军总场数
    /// </summary>
    private ulong _allChampion;
    public ulong allChampion
    {
        get { return _allChampion; }
        set { _allChampion = value; }
    }

    /// <summary>
    /// 最高杀敌记录
    /// </summary>
    private uint _maxKill;
    public uint maxKill
    {
        get { return _maxKill; }
        set { _maxKill = value; }
    }

    /// <summary>
    /// 总杀敌数
    /// </summary>
    private ulong _allKill;
    public ulong allKill
    {
        get { return _allKill; }
        set { _allKill = value; }
    }

    /// <summary>
    /// 推送的标记
    /// </summary>
    private uint _pushFlag;
    public uint pushFlag
    {
        get { return _pushFlag; }
        set { _pushFlag = value; }
    }

	/// <summary>
	/// 赛季信息
	/// </summary>
	public List<Com.Net.PSeasonInfo> seasonInfo = new List<Com.Net.PSeasonInfo>();

	/// <summary>
	/// 所属房间
	/// </summary>
	private string _fightRoom;
	public string fightRoom
	{
		get { return _fightRoom; }
		set { _fightRoom = value; }
	}

	/// <summary>
	/// MVP数
	/// </summary>
	private uint _mvp;
	public uint Mvp
	{
		get { return _mvp; }
		set { _mvp = value; }
	}

	/// <summary>
	/// 收到的礼物数
	/// </summary>
	private uint _recvGift;
	public uint recvGift
	{
		get { return _recvGift; }
		set { _recvGift = value; }
	}

	/// <summary>
	/// 赠送的礼物数
	/// </summary>
	private uint _sendGift;
	public uint sendGift
	{
		get { return _sendGift; }
		set { _sendGift = value; }
	}

	/// <summary>
	/// VIP经验
	/// </summary>
	private uint _vipExp;
	/// <summary>
	/// Setting vipExp through this setter does not update vipLevel; only the SetData overloads set
	/// the two together.
	/// </summary>
	public uint vipExp
	{
		get { return _vipExp; }
		set { _vipExp = value; }
	}

	/// <summary>
	/// VIP等级
	/// </summary>
	private uint _vipLevel;
	public uint vipLevel
	{
		get { return _vipLevel; }
		set { _vipLevel = value; }
	}

	/// <summary>
	/// 成就分数
	/// </summary>
	private uint _achievementScore;
	public uint achievementScore
	{
		get { return _achievementScore; }
		set { _achievementScore = value; }
	}
    #endregion

	/// <summary>
	/// 赋值
	/// </summary>
	public void SetData(Com.Net.PersonalCenterInfoMsg_1316 msg){
		// Overwrites every field except focus, fans, isLike, message, likeNum and defriend, so a
		// later 1324 call changes only its own subset on top of these values.
		pid = msg.pid;
		name = msg.sc_name;
		headUrl = msg.sc_head_url;
		headGarland = msg.sc_head_border;
        personalRecord = msg.sc_personal_record;
        freeRecord = msg.sc_free_longest;
		signature = msg.sc_signature;
		gradeStar = (int)msg.sc_all_star;
		headUrlCheck = msg.sc_head_state;
		gender = msg.sc_gender;
		location = msg.sc_location;
		isHideLocation = msg.sc_hide_true_location;
		myStar = msg.sc_self_constellation;
		likeStar = msg.sc_love_constellation;
		isFocus = msg.sc_focus_flag;
		allTime = msg.sc_total_online_time;
		allChampion = msg.sc_champion_num;
        maxKill = msg.sc_max_kill_num;
		allKill = msg.sc_total_kill_num;
        pushFlag = msg.sc_push_flag;
        // Assigns the message's list reference instead of copying its elements. The empty list
        // created at construction is dropped, a later change made through either reference shows
        // in both, and a null list in the message leaves seasonInfo null.
        seasonInfo = msg.sc_season_info_list;
		fightRoom = msg.sc_fight_room;
		Mvp = msg.sc_mvp_num;
		recvGift = msg.sc_recv_gift;
		sendGift = msg.sc_send_gift;
		vipExp = msg.sc_member_exp;
		// The level is computed from the experience value on each call instead of being read from
		// the message, so right after this call vipLevel matches the vipExp stored on the line
		// above.
		vipLevel = TVIPLevel.GetLevelByExp(msg.sc_member_exp);
		honesty = msg.sc_repute_score;
		achievementScore = msg.sc_achievement_score;
	}

	/// <summary>
	/// 赋值
	/// </summary>
	public void SetData(Com.Net.PersonalCenterInfoMsg_1324 msg){
		// Partial refresh: headUrl, the records, the statistics, seasonInfo, honesty and the other
		// fields not listed here keep their previous values, which may be stale or still at their
		// defaults if the 1316 overload never ran.
		pid = msg.pid;
		name = msg.sc_name;
		gradeStar = (int)msg.sc_all_star;
		gender = msg.sc_gender;
		location = msg.sc_location;
		signature = msg.sc_signature;
		headGarland = msg.sc_head_border;
		vipExp = msg.sc_member_exp;
		// Same derivation as in the 1316 overload, so both paths give the same level for a given
		// experience value.
		vipLevel = TVIPLevel.GetLevelByExp(msg.sc_member_exp);
		fightRoom = msg.sc_fight_room;
	}
}
