/*
 * Keeps the player's local settings in memory and in PlayerPrefs, all stored as strings under keys
 * built by GetKey. These are the on/off switches in switchStates, the theme, play time and state,
 * guide caches and first-run markers. LoadSetting must run first: until then switchStates is
 * empty, and getters that index it directly throw KeyNotFoundException. Cached guide values save
 * themselves on every assignment, while switch changes stay in memory until SaveSetting writes
 * them. UpdateState applies switch changes that affect sound, layout, colours or frame rate, and
 * Setting_Change announces them.
 */
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class SettingCfg
{
	public const string MUSIC = "Music";
	public const string SOUND = "Sound";
	public const string EFFECT = "Effect";

	public const string GUIDE_SETTING = "GuideSetting";
	public const string GUIDE_OPEN_HIGH_FRAME = "GuideOpenHighFrame";
	public const string GUIDE_CLOSE_HIGH_FRAME = "GuideCloseHighFrame";

	public const string VOICE_PLAY = "VoicePlay";
	public const string STICK = "Stick";
	public const string ARROW = "Arrow";
	public const string RIGHTMODE = "RightMode";
    /// <summary>
    /// 接受邀请
    /// </summary>
    public const string ACCEPTINVITE = "AcceptInvite";
	public const string FAMILYWARVOICE = "FamilyWarVoice";
	public const string HIGH_FRAME = "HighFrame";
	public const string THEME = "Theme";

    public const string OUTLINEGETSNAKE = "OutlineGetSnake";
	public const string OUTLINESNAKEMODEL = "OutlineSnakeModel";
    public const string OUTLINEGRADE = "OutlineGrade";
    /// <summary>
    /// 历史最高战斗力缓存
    /// </summary>
    public const string CACHE_GRADE = "CacheGrade";
    /// <summary>
    /// 历史最长长度缓存
    /// </summary>
    public const string CACHE_BEST_LENGTH = "CacheBestLength";
    /// <summary>
    /// 记录的日期
    /// </summary>
    public const string CACHE_BEST_LENGTH_DATE = "CacheBestLengthDate";


    public const string CACHE_CHAT_SHARE_TIME = "CacheChatShareTime";



    public const string DJ_GAME_PROGRESS = "DJGameProgress";

	/// <summary>
	/// 是否为新设备
	/// </summary>
	public const string NEW_DEVICE = "NewDevice";

	public const string PLAY_TIME = "PlayTime";
	public const string PLAY_STATE = "PlayState";
	public const string TEAM_TEACH = "TeamTeach";
	public const string LIGHT_EFFECT = "LightEffect";
	public const string BEAUTY_FX = "BeautyFx";

	/// <summary>
	/// types and defaultState are parallel arrays: defaultState[i] is the default for types[i], so
	/// GUIDE_SETTING at index 3 defaults to false. Both arrays must keep the same length and order.
	/// THEME and TEAM_TEACH are stored separately and are not switches.
	/// </summary>
	private static string[] types = new string[] { MUSIC, SOUND, EFFECT, GUIDE_SETTING, GUIDE_OPEN_HIGH_FRAME, GUIDE_CLOSE_HIGH_FRAME, VOICE_PLAY, STICK, ARROW, RIGHTMODE, ACCEPTINVITE, FAMILYWARVOICE, HIGH_FRAME, LIGHT_EFFECT, BEAUTY_FX };
	private static bool[] defaultState = new bool[] { true, true, true, false, false, false, true, true, true, false, true, true, true, false, true };
	/// <summary>
	/// Filled by LoadSetting and reset by ClearSetting. SaveSetting persists every key present
	/// here.
	/// </summary>
	private static Dictionary<string, bool> switchStates = new Dictionary<string, bool>();
	/// <summary>
	/// Stays None until LoadSetting, which uses Classic when no theme is stored.
	/// </summary>
	public static ThemeType theme = ThemeType.None;

	public static bool isFreeTeach = false;
	/// <summary>
	/// True only on the load that first finds no TEAM_TEACH marker, because that same load writes
	/// the marker.
	/// </summary>
	public static bool teamTeach = false;

	private static bool _isNewDevice;

    #region 新手引导用的缓存
	private static string _outlineGetSnake = "";
	public static string outlineGetSnake
	{
		get { return _outlineGetSnake; }
		// Each assignment writes to PlayerPrefs and calls Save at once, and the cached values
		// below follow the same pattern. LoadSetting fills their backing fields directly, so
		// loading does not write them back.
		set
		{
			_outlineGetSnake = value;
			SaveOutlineGetSnake();
		}
	}
	/// <summary>
	/// Defaults to 1, the same default LoadSetting passes to LoadInt.
	/// </summary>
	private static int _outlineSnakeModel = 1;
	public static int outlineSnakeModel
	{
		get { return _outlineSnakeModel; }
		set
		{
			_outlineSnakeModel = value;
			SaveOutlineSnakeModel();
		}
	}
	private static int _outlineGrade = 0;
	public static int outlineGrade
	{
		get { return _outlineGrade; }
		set
		{
			_outlineGrade = value;
			SaveOutlineGrade();
		}
	}
    #endregion

    #region 新手引导时战斗力用的缓存，用于展示恭喜获得战力的动画
    private static int _cacheGrade = 0;
    public static int cacheGrade
    {
        get { return _cacheGrade; }
        set
        {
            _cacheGrade = value;
            SaveCacheGrade();
        }
    }
    #endregion


    #region 用于记录新手引导时游戏中玩到最长长度的缓存
    private static int _cacheBestLength = 0;
    public static int cacheBestLength
    {
        get { return _cacheBestLength; }
        set
        {
            _cacheBestLength = value;
            SaveCacheBestLength();
        }
    }
    #endregion

    #region 记录游戏中玩到的最长长度的日期
    /// <summary>
    /// 记录日期
    /// </summary>
    private static string _cacheBestLengthDate = "";
    public static string cacheBestLengthDate
    {
        get { return _cacheBestLengthDate; }
        set
        {
            _cacheBestLengthDate = value;
            SaveCacheBestLengthDate();
        }
    }
    #endregion

	#region dj game
	/// <summary>
	/// Assigning this public field directly skips the save that djGameProgress performs.
	/// </summary>
	public static int _djGameProgress = 0;
	public static int djGameProgress
	{
		get { return _djGameProgress; }
		set
		{
			_djGameProgress = value;
			SaveDjGameProgress();
		}
	}
	#endregion

    /// <summary>
    /// 记录聊天分享的时间
    /// </summary>
    private static string _cacheChatShareTime = "";
    public static string cacheChatShareTime
    {
        get { return _cacheChatShareTime; }
        set
        {
            _cacheChatShareTime = value;
            SaveCacheChatShareTime();
        }
    }

	#region SwitchProerties
	public static bool isOpenMusic
	{
		get { return switchStates[MUSIC]; }
		// Also mutes or unmutes music through SoundManager. No event is raised and nothing is
		// saved.
		set { switchStates[MUSIC] = value; SoundManager.IsMusicSilent = !value; }
	}

	public static bool isOpenSound
	{
		get { return switchStates[SOUND]; }
		set { switchStates[SOUND] = value; SoundManager.IsSoundSilent = !value; }
	}

	public static bool isOpenEffect
	{
		get { return switchStates[EFFECT]; }
		// Raises Setting_Change with the EFFECT key and the new value. The value is persisted only
		// by a later SaveSetting.
		set { switchStates[EFFECT] = value; EventDispatcher.TriggerEvent(GameEvent.Setting_Change, EFFECT, value); }
	}

	public static bool isOpenHighFrame
	{
		get { return switchStates[HIGH_FRAME]; }
		// Picks World.cfg.highTargetFrame or targetFrame and applies it to
		// Application.targetFrameRate, so World.cfg must already be set.
		set
		{
			switchStates[HIGH_FRAME] = value;
			if (switchStates[HIGH_FRAME])
			{
				World.TAGET_FRAME = World.cfg.highTargetFrame;
			}
			else
			{
				World.TAGET_FRAME = World.cfg.targetFrame;
			}
			Application.targetFrameRate = World.TAGET_FRAME;
		}
	}

	#region Guide
	/// <summary>
	/// 显示引导标记
	/// </summary>
	public static bool isGuideSetting
	{
		get { return switchStates[GUIDE_SETTING]; }
		set { switchStates[GUIDE_SETTING] = value; }
	}

	/// <summary>
	/// 打开高帧显示
	/// </summary>
	public static bool isGuideOpenHighFrame
	{
		get { return switchStates[GUIDE_OPEN_HIGH_FRAME]; }
		set { switchStates[GUIDE_OPEN_HIGH_FRAME] = value; }
	}

	/// <summary>
	/// 关闭高帧显示
	/// </summary>
	public static bool isGuideCloseHighFrame
	{
		get { return switchStates[GUIDE_CLOSE_HIGH_FRAME]; }
		set { switchStates[GUIDE_CLOSE_HIGH_FRAME] = value; }
	}
	#endregion

	public static bool isMoveStick
	{
		get
		{
			// Goes through GetSwitchState, so it returns false instead of throwing before
			// LoadSetting. The getters below index switchStates directly.
			return GetSwitchState(STICK);
		}
	}

	public static bool isVoicePlay
	{
		get { return switchStates[VOICE_PLAY]; }
	}

	public static bool isRightMode
	{
		get { return switchStates[RIGHTMODE]; }
	}

    public static bool isAcceptInvite
    {
        get { return switchStates[ACCEPTINVITE]; }
    }

    public static bool isFamilyWarVoicePlay
	{
		get { return switchStates[FAMILYWARVOICE]; }
	}

	private static int _playTime = 0;
	public static int playTime
	{
		get { return _playTime; }
		set
		{
			_playTime = value;
			// Promotes playState from 1 to 2 once play time exceeds World.cfg.newPlayerTime: with
			// newPlayerTime 600, setting 601 while playState is 1 stores 2. Every assignment then
			// runs SaveSetting, which also rewrites all switches.
			if (World.cfg != null && _playTime > World.cfg.newPlayerTime && playState == 1)
				playState = 2;
			SaveSetting();
		}
	}

	private static int _playState = 0;
	public static int playState
	{
		get { return _playState; }
		set
		{
			_playState = value;
		}
	}
	#endregion

	#region LocalCache
	public static void LoadSetting()
	{
		int len = types.Length;
		for (int i = 0; i < len; i++)
		{
			string type = types[i];
			// A missing or empty value falls back to defaultState[i]. Otherwise bool.Parse reads
			// the "True" or "False" text that SaveSetting writes with bool.ToString, and throws on
			// anything else.
			string value = PlayerPrefs.GetString(GetKey(type));
			if (string.IsNullOrEmpty(value))
				switchStates[type] = defaultState[i];
			else
				switchStates[type] = bool.Parse(value);
		}

		string themeType = PlayerPrefs.GetString(GetKey(THEME));
		if (!string.IsNullOrEmpty(themeType))
		{
			// The theme is stored as the enum's integer value.
			theme = (ThemeType)int.Parse(themeType);
		}
		else
		{
			theme = ThemeType.Classic;
		}

		_outlineGetSnake = PlayerPrefs.GetString(GetKey(OUTLINEGETSNAKE));
		_outlineSnakeModel = LoadInt(OUTLINESNAKEMODEL, 1);
		_outlineGrade = LoadInt(OUTLINEGRADE);
		_cacheGrade = LoadInt(CACHE_GRADE);
		_cacheBestLength = LoadInt(CACHE_BEST_LENGTH);
		_cacheBestLengthDate = LoadString(CACHE_BEST_LENGTH_DATE);
		_cacheChatShareTime = LoadString(CACHE_CHAT_SHARE_TIME);
		_djGameProgress = LoadInt(DJ_GAME_PROGRESS);
		// playState must be loaded before playTime. The playTime setter may promote playState and
		// then calls SaveSetting, which would otherwise overwrite the stored PLAY_STATE with the
		// in-memory value before it is read.
		playState = LoadInt(PLAY_STATE);
		playTime = LoadInt(PLAY_TIME);

		// An absent NEW_DEVICE marker means the first run on this install: World.isNewDevice is
		// set and the marker is saved, so later loads report false.
		string newDevice = PlayerPrefs.GetString(GetKey(NEW_DEVICE));
		if (string.IsNullOrEmpty(newDevice))
		{
			World.isNewDevice = true;
			PlayerPrefs.SetString(GetKey(NEW_DEVICE), "1");
			PlayerPrefs.Save();
		}
		else
		{
			World.isNewDevice = false;
		}
		string teamTeach = PlayerPrefs.GetString(GetKey(TEAM_TEACH));
		if (string.IsNullOrEmpty(teamTeach))
		{
			SettingCfg.teamTeach = true;
			PlayerPrefs.SetString(GetKey(TEAM_TEACH), "1");
			PlayerPrefs.Save();
		}
		else
		{
			SettingCfg.teamTeach = false;
		}
	}
	/// <summary>
	/// Empty or missing keys return defaultValue. Any other text goes through int.Parse, which
	/// throws on non-numeric values.
	/// </summary>
	private static int LoadInt(string key, int defaultValue = 0)
	{
		string value = PlayerPrefs.GetString(GetKey(key));
		if (string.IsNullOrEmpty(value))
			return defaultValue;
		return int.Parse(PlayerPrefs.GetString(GetKey(key)));
	}

	private static string LoadString(string key, string defaultValue = "")
	{
		string value = PlayerPrefs.GetString(GetKey(key));
		if (string.IsNullOrEmpty(value))
			return defaultValue;
		return PlayerPrefs.GetString(GetKey(key));
	}

	/// <summary>
	/// Covers switches, theme, play time and play state only; the guide caches are saved by their
	/// own setters.
	/// </summary>
	public static void SaveSetting()
	{
		foreach (KeyValuePair<string, bool> pair in switchStates)
		{
			PlayerPrefs.SetString(GetKey(pair.Key), pair.Value.ToString());
		}

		PlayerPrefs.SetString(GetKey(THEME), ((int)theme).ToString());
		PlayerPrefs.SetString(GetKey(PLAY_TIME), _playTime.ToString());
		PlayerPrefs.SetString(GetKey(PLAY_STATE), playState.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Resets the in-memory values to their defaults and saves. UpdateState is not run, and the
	/// NEW_DEVICE and TEAM_TEACH markers stay stored, so the next LoadSetting still reads both
	/// flags as false.
	/// </summary>
	public static void ClearSetting()
	{
		int len = types.Length;
		for (int i = 0; i < len; i++)
		{
			switchStates[types[i]] = defaultState[i];
		}
		theme = ThemeType.Classic;
		teamTeach = true;
		World.isNewDevice = true;
		playState = 0;
		_playTime = 0;
		isGuideSetting = false;
		isGuideOpenHighFrame = false;
		SaveSetting();
	}

	private static string GetKey(string key)
	{
		// Prefixes every key with Application.dataPath and a colon, which ties stored settings to
		// the install location. MUSIC becomes the data path followed by ":Music".
		return Application.dataPath + ":" + key;
	}
	#endregion

	#region base
	public static bool GetSwitchState(string type)
	{
		// Null or unknown types read as false rather than throwing.
		if (type == null)
			return false;
		if (switchStates.ContainsKey(type))
			return switchStates[type];
		return false;
	}

	public static void SwitchState(string type)
	{
		// Throws KeyNotFoundException for a type not yet in switchStates. The side effect is
		// applied before Setting_Change is raised, and nothing is saved.
		switchStates[type] = !switchStates[type];
		UpdateState(type);
		EventDispatcher.TriggerEvent(GameEvent.Setting_Change, type, switchStates[type]);
	}

	public static void ResetState(string type, bool state)
	{
		// Sets an explicit value, adding the key if it is missing, then follows the same
		// UpdateState and event order as SwitchState.
		switchStates[type] = state;
		UpdateState(type);
		EventDispatcher.TriggerEvent(GameEvent.Setting_Change, type, state);
	}

	private static void UpdateState(string type)
	{
		// Only MUSIC, SOUND, RIGHTMODE, EFFECT and HIGH_FRAME have side effects here; other
		// switches are only stored.
		if (type == MUSIC)
		{
			SoundManager.IsMusicSilent = !switchStates[type];
		}
		else if (type == SOUND)
		{
			SoundManager.IsSoundSilent = !switchStates[type];
		}
		else if (type == RIGHTMODE)
		{
			Singleton<MainView>.Instance.UpdateRightMode();
		}
		else if (type == EFFECT)
		{
			// Recolours the local player only when both it and its controller exist.
			if (World.myself != null && World.myself.controller != null)
				World.myself.controller.ResetColor();
		}
		else if (type == HIGH_FRAME)
		{
			if (switchStates[type])
			{
				World.TAGET_FRAME = World.cfg.highTargetFrame;
			}
			else
			{
				World.TAGET_FRAME = World.cfg.targetFrame;
			}
			// targetFrameRate is assigned only when it differs from the chosen rate.
			if (Application.targetFrameRate != World.TAGET_FRAME)
			{
				Application.targetFrameRate = World.TAGET_FRAME;
			}
		}
	}
    #endregion

    #region 新手引导用的本地存储
    /// <summary>
    /// 保存引导用的本地缓存
    /// </summary>
    public static void SaveOutlineGetSnake()
    {
        // Each Save method reads the public property and flushes PlayerPrefs immediately.
        PlayerPrefs.SetString(GetKey(OUTLINEGETSNAKE), outlineGetSnake);
        PlayerPrefs.Save();
    }
	public static void SaveOutlineSnakeModel()
	{
		PlayerPrefs.SetString(GetKey(OUTLINESNAKEMODEL), outlineSnakeModel.ToString());
		PlayerPrefs.Save();
	}
	public static void SaveOutlineGrade()
    {
        PlayerPrefs.SetString(GetKey(OUTLINEGRADE), outlineGrade.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 保存缓存的战力
    /// </summary>
    public static void SaveCacheGrade()
    {
        PlayerPrefs.SetString(GetKey(CACHE_GRADE), cacheGrade.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 保存历史最长长度
    /// </summary>
    public static void SaveCacheBestLength()
    {
        PlayerPrefs.SetString(GetKey(CACHE_BEST_LENGTH), cacheBestLength.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 保存历史最长长度的日期
    /// </summary>
    public static void SaveCacheBestLengthDate()
    {
        PlayerPrefs.SetString(GetKey(CACHE_BEST_LENGTH_DATE), cacheBestLengthDate.ToString());
        PlayerPrefs.Save();
    }

    public static void SaveCacheChatShareTime()
    {
        PlayerPrefs.SetString(GetKey(CACHE_CHAT_SHARE_TIME), cacheChatShareTime.ToString());
        PlayerPrefs.Save();
    }
    public static void SaveDjGameProgress()
	{
		PlayerPrefs.SetString(GetKey(DJ_GAME_PROGRESS), djGameProgress.ToString());
		PlayerPrefs.Save();
	}
    #endregion
}
