/*
 * Holds game tuning values as typed properties on a TData subclass and turns some of them into
 * answers through small table lookups. Most properties are plain get/set pairs; stickMoveRadius
 * alone defers to GmCfg when that holds a positive value. Several List<uint> and List<float>
 * properties are flat tables of alternating key and value, read by the two GetNumByKey overloads.
 * GetCameraDistance and GetMusicPitch parse their strings into cached lists on the first call and
 * reuse those lists afterward, so a later change to the source strings is not seen.
 * GetTeamPointPos and GetKillLanguageId read point_w and aiKillBroadcast on every call.
 */
using Com.Data;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Text;

/**
*@Description:请勿手工改动数据
*@Since:2015-06-30 13:18:42
*/




/** TCfg*/
public class TCfg : TData
{
    /// <summary>
    /// Backing field for stickMoveRadius, declared apart from its property because that getter can
    /// return GmCfg's value instead of this one.
    /// </summary>
    private int _stickMoveRadius;

	/** reqSnakeMoveTime*/
    private float _reqSnakeMoveTime;
	public float reqSnakeMoveTime
	{
	    get{ return _reqSnakeMoveTime; }
	    set{ _reqSnakeMoveTime = value; }
	}

	/** clientReqMoveTime*/
    private float _clientReqMoveTime;
	public float clientReqMoveTime
	{
	    get{ return _clientReqMoveTime; }
	    set{ _clientReqMoveTime = value; }
	}

	/** fightHeartbeatTime*/
    private float _fightHeartbeatTime;
	public float fightHeartbeatTime
	{
	    get{ return _fightHeartbeatTime; }
	    set{ _fightHeartbeatTime = value; }
	}

	/** clientMoveDelay*/
    private float _clientMoveDelay;
	public float clientMoveDelay
	{
	    get{ return _clientMoveDelay; }
	    set{ _clientMoveDelay = value; }
	}

	/** clientMinMoveDelay*/
    private float _clientMinMoveDelay;
	public float clientMinMoveDelay
	{
	    get{ return _clientMinMoveDelay; }
	    set{ _clientMinMoveDelay = value; }
	}

	/** clientMaxMoveDelay*/
    private float _clientMaxMoveDelay;
	public float clientMaxMoveDelay
	{
	    get{ return _clientMaxMoveDelay; }
	    set{ _clientMaxMoveDelay = value; }
	}

	/** netTryConnectTime*/
    private int _netTryConnectTime;
	public int netTryConnectTime
	{
	    get{ return _netTryConnectTime; }
	    set{ _netTryConnectTime = value; }
	}

    /// <summary>
    /// stickMoveRadius  搖杆半徑
    /// </summary>
	public int stickMoveRadius
	{
        // A positive GmCfg.stickMoveRadius wins over the stored value; zero or a negative one
        // falls back to it. For example, with GmCfg at 120 and the field at 80 the result is 120,
        // and with GmCfg at 0 it is 80. The setter writes only the field, so a value set here is
        // not returned while the GmCfg value stays positive.
        get { if (GmCfg.stickMoveRadius > 0) return GmCfg.stickMoveRadius; else return _stickMoveRadius; }
	    set { _stickMoveRadius = value; }
	}

	/** 搖杆圓心拖動距離判槓*/
    private int _stickMoveCenterDistance;
	public int stickMoveCenterDistance
	{
	    get{ return _stickMoveCenterDistance; }
	    set{ _stickMoveCenterDistance = value; }
	}

	/** snakeMoveSpeed*/
    private float _snakeMoveSpeed;
	public float snakeMoveSpeed
	{
	    get{ return _snakeMoveSpeed; }
	    set{ _snakeMoveSpeed = value; }
	}

	/** leaderSnakeMoveSpeed*/
    private float _leaderSnakeMoveSpeed;
	public float leaderSnakeMoveSpeed
	{
	    get{ return _leaderSnakeMoveSpeed; }
	    set{ _leaderSnakeMoveSpeed = value; }
	}

	/** snakeSpeedUpRate*/
    private float _snakeSpeedUpRate;
	public float snakeSpeedUpRate
	{
	    get{ return _snakeSpeedUpRate; }
	    set{ _snakeSpeedUpRate = value; }
	}

	/** sereverSnakeMoveSpeed*/
    private float _sereverSnakeMoveSpeed;
	public float sereverSnakeMoveSpeed
	{
	    get{ return _sereverSnakeMoveSpeed; }
	    set{ _sereverSnakeMoveSpeed = value; }
	}

	/** sereverLeaderSnakeMoveSpeed*/
    private float _sereverLeaderSnakeMoveSpeed;
	public float sereverLeaderSnakeMoveSpeed
	{
	    get{ return _sereverLeaderSnakeMoveSpeed; }
	    set{ _sereverLeaderSnakeMoveSpeed = value; }
	}

	/** snakeSlowMoveSpeed*/
    private float _snakeSlowMoveSpeed;
	public float snakeSlowMoveSpeed
	{
	    get{ return _snakeSlowMoveSpeed; }
	    set{ _snakeSlowMoveSpeed = value; }
	}

	/** lightMoveSpeed*/
    private float _lightMoveSpeed;
	public float lightMoveSpeed
	{
	    get{ return _lightMoveSpeed; }
	    set{ _lightMoveSpeed = value; }
	}

	/** lightScaleSpeed*/
    private float _lightScaleSpeed;
	public float lightScaleSpeed
	{
	    get{ return _lightScaleSpeed; }
	    set{ _lightScaleSpeed = value; }
	}

	/** cameraDistance*/
    private float _cameraDistance;
	public float cameraDistance
	{
	    get{ return _cameraDistance; }
	    set{ _cameraDistance = value; }
	}

	/** cameraMaxDistance*/
    private float _cameraMaxDistance;
	public float cameraMaxDistance
	{
	    get{ return _cameraMaxDistance; }
	    set{ _cameraMaxDistance = value; }
	}

	/** cameraRotationX*/
    private float _cameraRotationX;
	public float cameraRotationX
	{
	    get{ return _cameraRotationX; }
	    set{ _cameraRotationX = value; }
	}

	/** cameraRotationY*/
    private float _cameraRotationY;
	public float cameraRotationY
	{
	    get{ return _cameraRotationY; }
	    set{ _cameraRotationY = value; }
	}

	/** stickAlpha*/
    private float _stickAlpha;
	public float stickAlpha
	{
	    get{ return _stickAlpha; }
	    set{ _stickAlpha = value; }
	}

	/** stickTurnAngleDiff*/
    private float _stickTurnAngleDiff;
	public float stickTurnAngleDiff
	{
	    get{ return _stickTurnAngleDiff; }
	    set{ _stickTurnAngleDiff = value; }
	}

	/** snakeProtectAlpha*/
    private float _snakeProtectAlpha;
	public float snakeProtectAlpha
	{
	    get{ return _snakeProtectAlpha; }
	    set{ _snakeProtectAlpha = value; }
	}

	/** 蛇身体每帧增长百分比*/
    private int _snakeSkinIncreacePerFrame;
	public int snakeSkinIncreacePerFrame
	{
	    get{ return _snakeSkinIncreacePerFrame; }
	    set{ _snakeSkinIncreacePerFrame = value; }
	}

	/** turnMinAngle*/
    private float _turnMinAngle;
	public float turnMinAngle
	{
	    get{ return _turnMinAngle; }
	    set{ _turnMinAngle = value; }
	}

	/** turnMaxAngle*/
    private float _turnMaxAngle;
	public float turnMaxAngle
	{
	    get{ return _turnMaxAngle; }
	    set{ _turnMaxAngle = value; }
	}

	/** snakeScaleMax*/
    private float _snakeScaleMax;
	public float snakeScaleMax
	{
	    get{ return _snakeScaleMax; }
	    set{ _snakeScaleMax = value; }
	}

	/** snakeScaleConstC*/
    private float _snakeScaleConstC;
	public float snakeScaleConstC
	{
	    get{ return _snakeScaleConstC; }
	    set{ _snakeScaleConstC = value; }
	}

	/** snakeCameraConstP*/
    private float _snakeCameraConstP;
	public float snakeCameraConstP
	{
	    get{ return _snakeCameraConstP; }
	    set{ _snakeCameraConstP = value; }
	}

	/** snakeSpeedUpTime*/
    private uint _snakeSpeedUpTime;
	public uint snakeSpeedUpTime
	{
	    get{ return _snakeSpeedUpTime; }
	    set{ _snakeSpeedUpTime = value; }
	}

	/** snakeEatMinTime*/
    private float _snakeEatMinTime;
	public float snakeEatMinTime
	{
	    get{ return _snakeEatMinTime; }
	    set{ _snakeEatMinTime = value; }
	}

	/** snakeDeadMissTime*/
    private float _snakeDeadMissTime;
	public float snakeDeadMissTime
	{
	    get{ return _snakeDeadMissTime; }
	    set{ _snakeDeadMissTime = value; }
	}

	/** smallLightScale*/
    private float _smallLightScale;
	public float smallLightScale
	{
	    get{ return _smallLightScale; }
	    set{ _smallLightScale = value; }
	}

	/** bigLightScale*/
    private float _bigLightScale;
	public float bigLightScale
	{
	    get{ return _bigLightScale; }
	    set{ _bigLightScale = value; }
	}

	/** realTimeRankNum*/
    private int _realTimeRankNum;
	public int realTimeRankNum
	{
	    get{ return _realTimeRankNum; }
	    set{ _realTimeRankNum = value; }
	}

	/** noticeSpeed*/
    private float _noticeSpeed;
	public float noticeSpeed
	{
	    get{ return _noticeSpeed; }
	    set{ _noticeSpeed = value; }
	}

	/** flowMsgTime*/
    private float _flowMsgTime;
	public float flowMsgTime
	{
	    get{ return _flowMsgTime; }
	    set{ _flowMsgTime = value; }
	}

	/** eatLightAngle1*/
    private float _eatLightAngle1;
	public float eatLightAngle1
	{
	    get{ return _eatLightAngle1; }
	    set{ _eatLightAngle1 = value; }
	}

	/** eatLightAngle2*/
    private float _eatLightAngle2;
	public float eatLightAngle2
	{
	    get{ return _eatLightAngle2; }
	    set{ _eatLightAngle2 = value; }
	}

	/** eatLightMinRadius1*/
    private float _eatLightMinRadius1;
	public float eatLightMinRadius1
	{
	    get{ return _eatLightMinRadius1; }
	    set{ _eatLightMinRadius1 = value; }
	}

	/** eatLightMaxRadius1*/
    private float _eatLightMaxRadius1;
	public float eatLightMaxRadius1
	{
	    get{ return _eatLightMaxRadius1; }
	    set{ _eatLightMaxRadius1 = value; }
	}

	/** eatLightMinRadius2*/
    private float _eatLightMinRadius2;
	public float eatLightMinRadius2
	{
	    get{ return _eatLightMinRadius2; }
	    set{ _eatLightMinRadius2 = value; }
	}

	/** eatLightMaxRadius2*/
    private float _eatLightMaxRadius2;
	public float eatLightMaxRadius2
	{
	    get{ return _eatLightMaxRadius2; }
	    set{ _eatLightMaxRadius2 = value; }
	}

	/** turnm1*/
    private float _turnm1;
	public float turnm1
	{
	    get{ return _turnm1; }
	    set{ _turnm1 = value; }
	}

	/** turnm2*/
    private float _turnm2;
	public float turnm2
	{
	    get{ return _turnm2; }
	    set{ _turnm2 = value; }
	}

	/** turnt1*/
    private float _turnt1;
	public float turnt1
	{
	    get{ return _turnt1; }
	    set{ _turnt1 = value; }
	}

	/** turnt2*/
    private float _turnt2;
	public float turnt2
	{
	    get{ return _turnt2; }
	    set{ _turnt2 = value; }
	}

	/** testDate*/
    private string _testDate;
	public string testDate
	{
	    get{ return _testDate; }
	    set{ _testDate = value; }
	}

	/** lightNumScale*/
    private List<float> _lightNumScale;
	/// <summary>
	/// Flat key/value table read by GetLightScale through the float GetNumByKey overload, so the
	/// entries at even indexes are thresholds and those at odd indexes are scales.
	/// </summary>
	public List<float> lightNumScale
	{
	    get{ return _lightNumScale; }
	    set{ _lightNumScale = value; }
	}

	/** showLocationStatLength*/
    private int _showLocationStatLength;
	public int showLocationStatLength
	{
	    get{ return _showLocationStatLength; }
	    set{ _showLocationStatLength = value; }
	}

	/** onPauseDeadTime*/
    private float _onPauseDeadTime;
	public float onPauseDeadTime
	{
	    get{ return _onPauseDeadTime; }
	    set{ _onPauseDeadTime = value; }
	}

	/** snakeCollideMinTime*/
    private float _snakeCollideMinTime;
	public float snakeCollideMinTime
	{
	    get{ return _snakeCollideMinTime; }
	    set{ _snakeCollideMinTime = value; }
	}

	/** 蛇移动间距最大距离*/
    private float _snakeFastMoveMaxDist;
	public float snakeFastMoveMaxDist
	{
	    get{ return _snakeFastMoveMaxDist; }
	    set{ _snakeFastMoveMaxDist = value; }
	}

	/** protectSec*/
    private float _protectSec;
	public float protectSec
	{
	    get{ return _protectSec; }
	    set{ _protectSec = value; }
	}

	/** cameraDistanceDic*/
    private string _cameraDistanceDic;
	/// <summary>
	/// Colon- and comma-separated key:value pairs that GetCameraDistance parses into cameraDistList
	/// once. Setting this after that first call has no effect, because the cached list is never
	/// cleared.
	/// </summary>
	public string cameraDistanceDic
	{
	    get{ return _cameraDistanceDic; }
	    set{ _cameraDistanceDic = value; }
	}

	/** musicPitchDic*/
    private string _musicPitchDic;
	/// <summary>
	/// Same format and same one-time parse as cameraDistanceDic, but consumed by GetMusicPitch into
	/// musicPitchList.
	/// </summary>
	public string musicPitchDic
	{
	    get{ return _musicPitchDic; }
	    set{ _musicPitchDic = value; }
	}

	/** showXunfeiText*/
    private bool _showXunfeiText;
	public bool showXunfeiText
	{
	    get{ return _showXunfeiText; }
	    set{ _showXunfeiText = value; }
	}

	/** guideSettingFps*/
    private float _guideSettingFps;
	public float guideSettingFps
	{
	    get{ return _guideSettingFps; }
	    set{ _guideSettingFps = value; }
	}

	/** targetFrame*/
    private int _targetFrame;
	public int targetFrame
	{
	    get{ return _targetFrame; }
	    set{ _targetFrame = value; }
	}

	/** highTargetFrame*/
    private int _highTargetFrame;
	public int highTargetFrame
	{
	    get{ return _highTargetFrame; }
	    set{ _highTargetFrame = value; }
	}

	/** bulletinWeb*/
    private string _bulletinWeb;
	public string bulletinWeb
	{
	    get{ return _bulletinWeb; }
	    set{ _bulletinWeb = value; }
	}

	/** survivalOpenLimit_w*/
    private string _survivalOpenLimit_w;
	public string survivalOpenLimit_w
	{
	    get{ return _survivalOpenLimit_w; }
	    set{ _survivalOpenLimit_w = value; }
	}

	/** newPlayerTime*/
    private int _newPlayerTime;
	public int newPlayerTime
	{
	    get{ return _newPlayerTime; }
	    set{ _newPlayerTime = value; }
	}

	/** areaRankId*/
    private int _areaRankId;
	public int areaRankId
	{
	    get{ return _areaRankId; }
	    set{ _areaRankId = value; }
	}

	/** serverSnakeSpeedUpRate*/
    private float _serverSnakeSpeedUpRate;
	public float serverSnakeSpeedUpRate
	{
	    get{ return _serverSnakeSpeedUpRate; }
	    set{ _serverSnakeSpeedUpRate = value; }
	}

	/** snakeRetractTime*/
    private float _snakeRetractTime;
	public float snakeRetractTime
	{
	    get{ return _snakeRetractTime; }
	    set{ _snakeRetractTime = value; }
	}

	/** mapMarkMinScale*/
    private float _mapMarkMinScale;
	public float mapMarkMinScale
	{
	    get{ return _mapMarkMinScale; }
	    set{ _mapMarkMinScale = value; }
	}

	/** mapMarkMaxScale*/
    private float _mapMarkMaxScale;
	public float mapMarkMaxScale
	{
	    get{ return _mapMarkMaxScale; }
	    set{ _mapMarkMaxScale = value; }
	}

	/** iosVerify*/
    private bool _iosVerify;
	public bool iosVerify
	{
	    get{ return _iosVerify; }
	    set{ _iosVerify = value; }
	}

	/** openChat*/
    private bool _openChat;
	public bool openChat
	{
	    get{ return _openChat; }
	    set{ _openChat = value; }
	}

	/** openMall*/
    private bool _openMall;
	public bool openMall
	{
	    get{ return _openMall; }
	    set{ _openMall = value; }
	}

	/** openMall2*/
    private bool _openMall2;
	public bool openMall2
	{
	    get{ return _openMall2; }
	    set{ _openMall2 = value; }
	}

    /// <summary>
    /// openAIMode
    /// </summary>
    private bool _openAiMode = true;

    /// <summary>
    /// Unlike the other bool settings here, which start false, this one starts true until something
    /// assigns it.
    /// </summary>
    public bool openAIMode {
        get { return _openAiMode; }
        set { _openAiMode = value; }
	}

	/** openHighFrame*/
    private bool _openHighFrame;
	public bool openHighFrame
	{
	    get{ return _openHighFrame; }
	    set{ _openHighFrame = value; }
	}

	/** gameboxIcon*/
    private string _gameboxIcon;
	public string gameboxIcon
	{
	    get{ return _gameboxIcon; }
	    set{ _gameboxIcon = value; }
	}

	/** barrageLimitLines*/
    private int _barrageLimitLines;
	public int barrageLimitLines
	{
	    get{ return _barrageLimitLines; }
	    set{ _barrageLimitLines = value; }
	}

	/** barrageInterval*/
    private float _barrageInterval;
	public float barrageInterval
	{
	    get{ return _barrageInterval; }
	    set{ _barrageInterval = value; }
	}

	/** barrageLimitWords*/
    private int _barrageLimitWords;
	public int barrageLimitWords
	{
	    get{ return _barrageLimitWords; }
	    set{ _barrageLimitWords = value; }
	}

	/** theme*/
    private int _theme;
	public int theme
	{
	    get{ return _theme; }
	    set{ _theme = value; }
	}

	/** screenShotMinLen*/
    private int _screenShotMinLen;
	public int screenShotMinLen
	{
	    get{ return _screenShotMinLen; }
	    set{ _screenShotMinLen = value; }
	}

	/** 蛇自动移动*/
    private bool _snakeAutoMove;
	public bool snakeAutoMove
	{
	    get{ return _snakeAutoMove; }
	    set{ _snakeAutoMove = value; }
	}

	/** 蛇碰撞小光球半径规则长度*/
    private uint _aiaSmallLightRLen;
	public uint aiaSmallLightRLen
	{
	    get{ return _aiaSmallLightRLen; }
	    set{ _aiaSmallLightRLen = value; }
	}

	/** 蛇碰撞大光球半径规则长度*/
    private uint _aibBigLightRLen;
	public uint aibBigLightRLen
	{
	    get{ return _aibBigLightRLen; }
	    set{ _aibBigLightRLen = value; }
	}

	/** 小光球长度*/
    private uint _aicSmallLightLen;
	public uint aicSmallLightLen
	{
	    get{ return _aicSmallLightLen; }
	    set{ _aicSmallLightLen = value; }
	}

	/** 龙珠长度*/
    private uint _aidBigLightLen;
	public uint aidBigLightLen
	{
	    get{ return _aidBigLightLen; }
	    set{ _aidBigLightLen = value; }
	}

	/** 玩家死亡增加的幽灵光球节点数量*/
    private int _aieDeadLightNodeNum;
	public int aieDeadLightNodeNum
	{
	    get{ return _aieDeadLightNodeNum; }
	    set{ _aieDeadLightNodeNum = value; }
	}

	/** 加速多少秒*/
    private float _aifSpeedTime;
	public float aifSpeedTime
	{
	    get{ return _aifSpeedTime; }
	    set{ _aifSpeedTime = value; }
	}

	/** 剪切头长度*/
    private float _aigCutLen;
	public float aigCutLen
	{
	    get{ return _aigCutLen; }
	    set{ _aigCutLen = value; }
	}

	/** 剪切头路径节点*/
    private float _aihCutNode;
	public float aihCutNode
	{
	    get{ return _aihCutNode; }
	    set{ _aihCutNode = value; }
	}

	/** 机器人數量*/
    private int _aiRobotNum;
	public int aiRobotNum
	{
	    get{ return _aiRobotNum; }
	    set{ _aiRobotNum = value; }
	}

	/** 最小光球数量*/
    private int _aiMinLightNum;
	public int aiMinLightNum
	{
	    get{ return _aiMinLightNum; }
	    set{ _aiMinLightNum = value; }
	}

	/** 最大光球数量*/
    private int _aiMaxLightNum;
	public int aiMaxLightNum
	{
	    get{ return _aiMaxLightNum; }
	    set{ _aiMaxLightNum = value; }
	}

	/** 刷新光球时间*/
    private float _aiRefreshLightTime;
	public float aiRefreshLightTime
	{
	    get{ return _aiRefreshLightTime; }
	    set{ _aiRefreshLightTime = value; }
	}

	/** 思考时间*/
    private int _aiTime;
	public int aiTime
	{
	    get{ return _aiTime; }
	    set{ _aiTime = value; }
	}

	/** 杀死的排名*/
    private int _aiKillRank;
	public int aiKillRank
	{
	    get{ return _aiKillRank; }
	    set{ _aiKillRank = value; }
	}

	/** 杀死的长度*/
    private int _aiKillLen;
	public int aiKillLen
	{
	    get{ return _aiKillLen; }
	    set{ _aiKillLen = value; }
	}

	/** aiLightSpot*/
    private List<uint> _aiLightSpot;
	/// <summary>
	/// This list and the aiDeadBigLightSpot, aiSnakeDeadLight and aiSpeed... lists below are flat
	/// key/value tables indexed by statLength through the uint GetNumByKey overload.
	/// </summary>
	public List<uint> aiLightSpot
	{
	    get{ return _aiLightSpot; }
	    set{ _aiLightSpot = value; }
	}

	/** aiDeadBigLightSpot*/
    private List<uint> _aiDeadBigLightSpot;
	public List<uint> aiDeadBigLightSpot
	{
	    get{ return _aiDeadBigLightSpot; }
	    set{ _aiDeadBigLightSpot = value; }
	}

	/** aiSnakeDeadLight*/
    private List<uint> _aiSnakeDeadLight;
	public List<uint> aiSnakeDeadLight
	{
	    get{ return _aiSnakeDeadLight; }
	    set{ _aiSnakeDeadLight = value; }
	}

	/** aiSpeedDecLenInterval*/
    private List<uint> _aiSpeedDecLenInterval;
	public List<uint> aiSpeedDecLenInterval
	{
	    get{ return _aiSpeedDecLenInterval; }
	    set{ _aiSpeedDecLenInterval = value; }
	}

	/** aiSpeedDecLen*/
    private List<uint> _aiSpeedDecLen;
	public List<uint> aiSpeedDecLen
	{
	    get{ return _aiSpeedDecLen; }
	    set{ _aiSpeedDecLen = value; }
	}

	/** aiSpeedDecRLenInterval*/
    private List<uint> _aiSpeedDecRLenInterval;
	public List<uint> aiSpeedDecRLenInterval
	{
	    get{ return _aiSpeedDecRLenInterval; }
	    set{ _aiSpeedDecRLenInterval = value; }
	}

	/** aiSpeedDecRLen*/
    private List<uint> _aiSpeedDecRLen;
	public List<uint> aiSpeedDecRLen
	{
	    get{ return _aiSpeedDecRLen; }
	    set{ _aiSpeedDecRLen = value; }
	}

	/** aiSpeedAddLightInterval*/
    private List<uint> _aiSpeedAddLightInterval;
	public List<uint> aiSpeedAddLightInterval
	{
	    get{ return _aiSpeedAddLightInterval; }
	    set{ _aiSpeedAddLightInterval = value; }
	}

	/** aiKillBroadcast*/
    private List<uint> _aiKillBroadcast;
	/// <summary>
	/// Pairs of kill count and language id, matched exactly (not as thresholds) by
	/// GetKillLanguageId.
	/// </summary>
	public List<uint> aiKillBroadcast
	{
	    get{ return _aiKillBroadcast; }
	    set{ _aiKillBroadcast = value; }
	}

	/** snakeInitalLen*/
    private uint _snakeInitalLen;
	public uint snakeInitalLen
	{
	    get{ return _snakeInitalLen; }
	    set{ _snakeInitalLen = value; }
	}

	/** 最大碰撞长度*/
    private uint _snakeLimitLen;
	public uint snakeLimitLen
	{
	    get{ return _snakeLimitLen; }
	    set{ _snakeLimitLen = value; }
	}

	/** snakeInitalRLen*/
    private uint _snakeInitalRLen;
	public uint snakeInitalRLen
	{
	    get{ return _snakeInitalRLen; }
	    set{ _snakeInitalRLen = value; }
	}

	/** 队伍定点点位置*/
    private string _point_w;
	/// <summary>
	/// Semicolon-separated entries of the form id,x,y that GetTeamPointPos reparses on every call.
	/// </summary>
	public string point_w
	{
	    get{ return _point_w; }
	    set{ _point_w = value; }
	}

	
	/// <summary>
	/// Builds a one-line dump of every public property that reflection finds on TCfg. Each entry is
	/// written as name=value followed by a comma, and a null value prints as nothing after the
	/// equals sign. stickMoveRadius is read through its getter, so the dump shows the GmCfg
	/// override when it is active. Reflection does not promise any property order.
	/// </summary>
	public override string ToString()
	{
	    PropertyInfo[] infos = typeof(TCfg).GetProperties();
        StringBuilder stringBuilder = new StringBuilder();
	    stringBuilder.AppendFormat("TCfg:");
	    foreach (PropertyInfo info in infos)
	    {
	        stringBuilder.AppendFormat("{0}={1},", info.Name, info.GetValue(this, null));
	    }
	    return stringBuilder.ToString();
	}

	/// <summary>
	/// Picks the leader or normal base speed, then multiplies it by snakeSpeedUpRate only when
	/// speeding up. For example, snakeMoveSpeed 5 with rate 1.5 gives 7.5 when boosted and 5
	/// otherwise. serverSnakeSpeedUpRate plays no part here.
	/// </summary>
	public float SnakeSpeed(bool isSpeedUp,bool isLeader)
	{
	    if (isSpeedUp)
	    {
	        return (isLeader ? leaderSnakeMoveSpeed : snakeMoveSpeed)* snakeSpeedUpRate;
	    }
	    else
	    {
	        return isLeader ? leaderSnakeMoveSpeed : snakeMoveSpeed ;
	    }
	}

    /// <summary>
    /// Returns the raw server-side speed for leader or normal snakes; no speed-up factor is applied
    /// on this path.
    /// </summary>
    public float SnakeServerSpeed(bool isLeader)
	{
	    if(isLeader) {
	        return sereverLeaderSnakeMoveSpeed;
	    }
	    else
	    {
	        return sereverSnakeMoveSpeed;
	    }
	}

    /// <summary>
    /// The int count is cast to uint before lookup, so a negative num wraps to a very large key,
    /// passes every threshold and lands on the last list element.
    /// </summary>
    public float GetLightScale(int num)
	{
	    return GetNumByKey(lightNumScale,(uint)num);
	}

    /// <summary>
    /// Cache of the numbers parsed from cameraDistanceDic, laid out flat as key, value, key, value.
    /// An empty list means no parse has happened yet.
    /// </summary>
    private List<float> cameraDistList = new List<float>();

    public float GetCameraDistance(float scale)
    {

        //初始化数据
        int index = 0;
        // Splitting on both ':' and ',' flattens "k:v,k:v" into one sequence of tokens, so even
        // positions hold keys and odd positions hold values. float.Parse uses the current culture
        // and throws on any token it cannot read.
        if(cameraDistList.Count<=0){
            string[] s1 = cameraDistanceDic.Split(new char[] {':',','});
            
            for (index = 0; index < s1.Length; index++)
            {
                cameraDistList.Add(float.Parse(s1[index]));
            }
        }

        index = 0;
        //查找数据
        for (index = 0; index < cameraDistList.Count; index+=2)
        {
            // The first pair covers every scale up to and including its key. After that, a scale
            // in [previous key, current key) returns the previous pair's value at index-1, so each
            // value holds from its own key up to the next key. For example, with "1:10,2:12,3:15",
            // scale 0.5 gives 10, 1.5 gives 10 and 2.5 gives 12. This differs from GetNumByKey,
            // where a value covers inputs up to its key instead of from it.
            if (index == 0) {
                if(cameraDistList[index]>=scale){
                    return cameraDistList[index+1];
                }
            } else if (index<cameraDistList.Count) {
                if (scale>= cameraDistList[index-2] && scale<cameraDistList[index])
                {
                    return cameraDistList[index - 1];
                }
            }

        }

        // Reached when the scale is at or past the last key; with "1:10,2:12,3:15", a scale of 3
        // or more returns 15.
        return cameraDistList[cameraDistList.Count - 1];

    }

    /// <summary>
    /// Cache for musicPitchDic, filled on the first GetMusicPitch call and reused afterward, just
    /// like cameraDistList.
    /// </summary>
    private List<float> musicPitchList = new List<float>();

    /// <summary>
    /// Maps a camera distance to a pitch with the same step rule as GetCameraDistance. Each pitch
    /// applies from its key up to the next key, the first pitch also covers everything below the
    /// first key, and the last element covers everything at or past the last key.
    /// </summary>
    public float GetMusicPitch(float cameraDist){

        //初始化数据
        int index = 0;
        if (musicPitchList.Count <= 0) {
            string[] s1 = musicPitchDic.Split(new char[] { ':', ',' });

            for (index = 0; index < s1.Length; index++) {
                musicPitchList.Add(float.Parse(s1[index]));
            }
        }

        index = 0;
        //查找数据
        for (index = 0; index < musicPitchList.Count; index += 2) {
            if (index == 0) {
                if (musicPitchList[index] >= cameraDist) {
                    return musicPitchList[index + 1];
                }
            }
            else if (index < musicPitchList.Count) {
                if (cameraDist >= musicPitchList[index - 2] && cameraDist < musicPitchList[index]) {
                    return musicPitchList[index - 1];
                }
            }

        }

        return musicPitchList[musicPitchList.Count - 1];

    }

    /// <summary>
    /// Looks up a team position by id. For example, point_w "1,10,20;2,30,40" with pointId 2 gives
    /// (30, 40, -1). An id with no match returns Vector3.zero, and a malformed entry scanned before
    /// the match makes int.Parse or float.Parse throw.
    /// </summary>
    public Vector3 GetTeamPointPos(int pointId)
    {
        Vector3 vet = Vector3.zero;
        string[] strs = point_w.Split(';');
        // Only the first seven entries are examined, so an id listed eighth or later is never
        // found.
        for (var i = 0; i < strs.Length && i < 7; i++) {
            string[] pointIdVec = strs[i].Split(',');
            if(int.Parse(pointIdVec[0]) == pointId)
            {
                // The z coordinate is fixed at -1 whatever the entry holds.
                vet = new Vector3(float.Parse(pointIdVec[1]), float.Parse(pointIdVec[2]) ,-1);
                break;
            }
        }
        return vet;
    }

    /// <summary>
    /// Each statLength helper from here to GetSpeedDecRLen passes its own pair table to
    /// GetNumByKey. It returns the value of the first key at or above statLength, or the list's
    /// last element when statLength exceeds every key.
    /// </summary>
    public uint GetAiLightSpot(uint statLength)
    {
        return GetNumByKey(aiLightSpot,statLength);
    }

    public uint GetDeadLightSpot(uint statLength)
    {
        return GetNumByKey(aiDeadBigLightSpot,statLength);
    }

    public uint GetSnakeDeadEachLightCount(uint statLength)
    {
        return GetNumByKey(aiSnakeDeadLight,statLength);
    }

    public uint GetSpeedDecLenTime(uint statLength)
    {
        return GetNumByKey(aiSpeedDecLenInterval,statLength);
    }

    public uint GetSpeedDecRLenTime(uint statLength)
    {
        return GetNumByKey(aiSpeedDecRLenInterval, statLength);
    }

    public uint GetSpeedAddLightTime(uint statLength)
    {
        return GetNumByKey(aiSpeedAddLightInterval, statLength);
    }

    /// <summary>
    /// Reads aiSpeedDecLen, the amount table. GetSpeedDecLenTime reads aiSpeedDecLenInterval with
    /// the same statLength key.
    /// </summary>
    public uint GetSpeedDecLen(uint statLength)
    {
        return GetNumByKey(aiSpeedDecLen, statLength);
    }

    public uint GetSpeedDecRLen(uint statLength)
    {
        return GetNumByKey(aiSpeedDecRLen, statLength);
    }

    /// <summary>
    /// Unlike the threshold lookups, this needs an exact key match. For example, with
    /// [3,1001,5,1002], killNum 5 returns 1002 and killNum 4 returns 0, so 0 means "no broadcast
    /// for this count".
    /// </summary>
    public uint GetKillLanguageId(uint killNum)
    {

        int count = aiKillBroadcast.Count;

        for (var i = 0; i < count; i += 2) {
            if(killNum == aiKillBroadcast[i]){
                return aiKillBroadcast[i+1];
            }
        }

        return 0u;
    }

    /// <summary>
    /// Threshold lookup over a flat list of key, value pairs. It walks the keys in list order and
    /// returns the value after the first key that is not below the input. For example, with
    /// [10,1,50,2,100,3], key 5 gives 1, 10 gives 1, 11 gives 2 and 200 gives 3. Because the scan
    /// stops at the first qualifying key, the result depends on the keys' order in the list.
    /// </summary>
    private uint GetNumByKey(List<uint> list, uint key)
    {
        var count = list.Count;
        for (var i = 0; i < count; i += 2) {
            if(key <= list[i]){
                return list[i+1];
            }
        }
        // When every key is below the input, the last element is returned, which is the final
        // value when the list has an even length. An empty list makes this index -1 and throws
        // ArgumentOutOfRangeException.
        return list[count-1];
    }

    /// <summary>
    /// Same threshold walk as the uint overload, except the uint key is widened to float for each
    /// comparison against the stored keys.
    /// </summary>
    private float GetNumByKey(List<float> list, uint key) {
        var count = list.Count;
        for (var i = 0; i < count; i += 2) {
            if (key <= list[i]) {
                return list[i + 1];
            }
        }
        return list[count - 1];
    }

}
