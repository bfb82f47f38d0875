/*
 * Holds one player's profile and relationship flags for friend lists, built from several network
 * record types. Each record-based constructor chains into the eleven-argument one, filling
 * anything its record lacks with 0, empty strings or false. The follow state is partly derived:
 * IsFollow also checks FriendModel's follow cache, and IsEach combines that with IsFans.
 */
using Com.Net;
using Com.SDK;

/// <summary>
/// 基础字段
/// </summary>
public class FriendData
{
    private ulong id;
    /// <summary>
    /// 玩家pid
    /// </summary>
    public ulong Id
    {
        get { return id; }
        set { id = value; }
    }
    private string name;
    /// <summary>
    /// 玩家昵称
    /// </summary>
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    private int sex;
    /// <summary>
    /// 玩家性别
    /// </summary>
    public int Sex
    {
        get { return sex; }
        set { sex = value; }
    }
    private int level;
    /// <summary>
    /// 玩家等级
    /// </summary>
    public int Level
    {
        get { return level; }
        set { level = value; }
    }
    private string location;
    /// <summary>
    /// 玩家地区
    /// </summary>
    public string Location
    {
        get { return location; }
        set { location = value; }
    }
    private string avatarUrl;
    /// <summary>
    /// 玩家头像地址
    /// </summary>
    public string AvatarUrl
    {
        get { return avatarUrl; }
        set { avatarUrl = value; }
    }
    private bool isFollow;
    /// <summary>
    /// 是否被关注
    /// </summary>
    public bool IsFollow
    {
        get
        {
            // Returns true if either the stored flag or FriendModel's cache says followed, so
            // setting false cannot hide a cached follow. Example: a record with focus_flag 0 for a
            // pid already in the cache still reads as followed.
            return isFollow || FriendModel.Instance.IsFollowInCache(Id);
        }
        set { isFollow = value; }
    }
    private bool isFans;
    /// <summary>
    /// 是否粉丝
    /// </summary>
    public bool IsFans
    {
        get { return isFans; }
        set { isFans = value; }
    }
    /// <summary>
    /// 玩家战斗场次ID
    /// </summary>
    private string fightRoom;
    /// <summary>
    /// 玩家战斗场次ID
    /// </summary>
    public string FightRoom
    {
        get { return fightRoom; }
        set { fightRoom = value; }
    }

    private uint score;
    public uint Score
    {
        get { return score; }
        set { score = value; }
    }
    private uint _distance;
    public uint distance
    {
        get { return _distance; }
        set { _distance = value; }
    }
    private bool _isNear;
    public bool isNear
    {
        get { return _isNear; }
        set { _isNear = value; }
    }

	private byte _job;
	public byte job
	{
		get{ return _job; }
		set{ _job = value; }
	}

	public bool IsEach
	{
		// Uses the cache-aware IsFollow, so a cached follow plus IsFans true makes this true even
		// when the record itself said not followed.
		get{ return IsFollow && IsFans; }
	}

    /// <summary>
    /// 玩家是否在线
    /// </summary>
    private bool _IsOnline;
    /// <summary>
    /// 玩家是否在线
    /// </summary>
    public bool IsOnline
    {
        get { return _IsOnline; }
        set { _IsOnline = value; }
    }

    /// <summary>
    /// 是否为新好友（主客场返回）
    /// </summary>
    private bool _IsNew;
    /// <summary>
    /// 是否为新好友（主客场返回）
    /// </summary>
    public bool IsNew
    {
        get { return _IsNew; }
        set { _IsNew = value; }
    }

    /// <summary>
    /// 是否是亲密好友
    /// </summary>
    private bool _IsGay;
    /// <summary>
    /// 是否是亲密好友
    /// </summary>
    public bool IsGay
    {
        get { return _IsGay; }
        set { _IsGay = value; }
    }

    public FriendData(ulong id, string name)
    {
        Id = id;
        Name = name;
    }

    public FriendData(ulong id, string name, int sex, int level, string location, string avatarUrl, bool isFollow, bool isFans, string FightRoom, uint score, uint distance)
        : this(id, name)
    {
        Sex = sex;
        Level = level;
        Location = location;
        AvatarUrl = avatarUrl;
        IsFollow = isFollow;
        this.FightRoom = FightRoom;
        IsFans = isFans;
        this.Score = score;
        this.distance = distance;
    }
    /// <summary>
    /// 从好友列表初始化
    /// </summary>
    /// <param name="fp"></param>
    public FriendData(PFriendPlayer fp)
        : this(fp.id, fp.name, (int)fp.gender, 0, fp.location, fp.head_url, fp.focus_flag == 1, fp.fan_flag == 1, fp.fight_room, fp.score, 0)
    {
    }

    /// <summary>
    /// Every record-based constructor passes level 0. This one, like the nearby, guild and
    /// friend-item ones, also passes an empty AvatarUrl. True-friend records are marked online
    /// unconditionally.
    /// </summary>
    public FriendData(PTrueFriendPlayer fp) : this(fp.id, fp.name, (int)fp.gender, 0, fp.location, "", false, false, "", fp.score, 0)
    {
        IsOnline = true;
    }

    public FriendData(PNearbyPlayer fp)
        : this(fp.id, fp.name, (int)fp.gender, 0, "", "",false, false, fp.fight_room, fp.score, fp.dist)
    {
		IsOnline = true;
		// Writes the backing field rather than the setter; either way, any non-zero focus_flag
		// counts as followed.
		if (fp.focus_flag == 0)
			isFollow = false;
		else
			isFollow = true;
    }

    public FriendData(PInviteGuildMemberInfo fp) : this(fp.id, fp.name, (int)fp.gender, 0, "", "", false, false, "", fp.score, 0)
    {
		job = fp.position;
    }

	public FriendData(Com.Net.PFriendItem fp) : this(fp.pid, fp.name, (int)fp.gender, 0, fp.location, "", false, false, fp.fight_room, fp.score, 0)
	{
		// friend_type 3 sets both IsFans and IsFollow, 1 sets only IsFollow, and 2 sets only
		// IsFans. Any other value leaves both false.
		if (fp.friend_type == 3)
		{
			IsFans = true;
			IsFollow = true;
		}else if (fp.friend_type == 1)
		{
			IsFollow = true;
		}else if (fp.friend_type == 2)
		{
			IsFans = true;
		}
		// Each flag is true only when its source byte is exactly 1; 0 or any other value gives
		// false.
		IsOnline = fp.is_online == 1;
        IsNew = fp.is_new == 1;
        IsGay = fp.is_close == 1;
	}
}
