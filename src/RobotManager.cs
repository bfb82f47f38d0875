/*
 * Runs an offline match against computer-controlled snakes: it spawns the player, the robots and
 * the food lights, moves them, handles deaths, and works out the results at the end. Init must run
 * first. It reads the map bounds, builds the player snake, and fills two queues with grow times
 * and AI levels. Each initial robot takes one value from each queue; robots that respawn reuse the
 * values of the one that died. Update runs once per logic frame. It refreshes the ranking every
 * three seconds, plays queued voice lines, changes how many robots target the player, and raises
 * the robots' AI level as the player grows. When a snake dies, AddRobotDeadBigLight records the
 * big lights it drops, and RobotEatBigLight uses that record to steer robots along the trail.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Com.Data;
using Com.Core;
using Com.Net;
using DORVOZA.Common;
using Com.Game.Behavior.View;

public class RobotManager : Singleton<RobotManager>
{
    //这配置在策划案，但现在协议已定死
    public static int MIN_AI_LEVEL = 0;
    /// <summary>
    /// InitAiLevel hands out levels 0 through 4, one for each of the five share columns in
    /// AI_LEVEL_DATA. SetAttackType forces any attack-type robot to MAX_AI_LEVEL.
    /// </summary>
    public static int MAX_AI_LEVEL = 4;

    private ulong myId = 1;

    /// <summary>
    /// Counter for robot ids, taken with post-increment in GetRobotId. Init resets it to 65535, and
    /// GetRobotId skips any value equal to World.pid.
    /// </summary>
    private ulong snakeIdIndex = 2;
    /// <summary>
    /// Small lights and big lights share this one id counter through GetLightId. Init resets it to
    /// 2.
    /// </summary>
    private ulong lightIdIndex = 1;
    private readonly List<ushort> freeLightIdQueue = new List<ushort>();
    private float minX = 0;
    private float maxX = 0;
    private float minY = 0;
    private float maxY = 0;
    /// <summary>
    /// InitGrowTime fills this queue with exactly aiRobotNum values. GetGrowTime takes one per
    /// robot spawned in Init.
    /// </summary>
    private Queue<float> growTimeQueue = new Queue<float>();
    /// <summary>
    /// InitAiLevel fills this with one level per robot, grouped by level in ascending order.
    /// GetAiLevel takes one per robot spawned in Init.
    /// </summary>
    private Queue<int> aiLevelQueue = new Queue<int>();
    /// <summary>
    /// AddVoice enqueues voices and Update dequeues one per voice tick. Each played vcode goes into
    /// playedVoice, so a voice that was already played is not enqueued again.
    /// </summary>
    private Queue<PlayerVoiceData> voiceQueue = new Queue<PlayerVoiceData>();
    private HashSet<string> playedVoice = new HashSet<string>();

    /// <summary>
    /// Rebuilt on every UpdateRankList call. myRankData is one reused instance that gets appended
    /// on each rebuild.
    /// </summary>
    private List<MainRankData> rankList = new List<MainRankData>();
    private MainRankData myRankData = new MainRankData();
    /// <summary>
    /// Maps a dead snake's id to the ids of the big lights it dropped, in spawn order along its
    /// body. RobotEatBigLight reads the neighbours of the eaten light from this list.
    /// </summary>
    private Dictionary<ulong, List<ulong>> deadBigLightDic = new Dictionary<ulong, List<ulong>>();//内部记录死亡小蛇释放的亮点

    private float rankTime = RANK_TIME_TICK;
    private float voiceTime = 5;//5秒后才出对话，第一次快进快出防止主界面场景未加载

    private Vector3 currHeadPos;
    private static float RANK_TIME_TICK = 3f;//3秒更新一次排行
    private static float CFG_ID_RATE = 0.7f;
    /// <summary>
    /// Each group of three is (share of robots, minimum seconds, maximum seconds). With 20 robots,
    /// row 0 gives (int)(0.5*20)=10 robots a time between 1 and 2, and row 1 gives 6 robots a time
    /// between 0.5 and 1. The last row takes the remainder, 20-16=4 robots, between 0.2 and 0.5.
    /// </summary>
    private static float[] GROW_DATA =
    {
        0.5f,1f,2f,
        0.3f,0.5f,1f,
        0.2f,0.2f,0.5f,
    };//比例，最小时间，最大时间
    private static int AI_LEVEL_DATA_NUM = 7;
    /// <summary>
    /// Each row has seven values: min grade, max grade, then the shares for levels 0 to 4. With
    /// grade 10 and 20 robots, the 8-19 row applies: level 1 gets (int)(20*0.8)=16 robots, and
    /// level 4 gets the remainder, 4.
    /// </summary>
    private static float[] AI_LEVEL_DATA = {
        //积分0-7
        0,7,0.8f,0,0,0,0.2f,
        //积分8-19
        8,19,0,0.8f,0,0,0.2f,
        //积分20-39
        20,39,0,0,0.8f,0,0.2f,
        //积分40-63
        40,63,0,0,0,0.8f,0.2f,
        //积分64-以上
        64,9999,0,0,0,0,1f,
    };

    //当前玩家最多允许的AI攻击者数按玩家长度分布
    private static int[] attack_robot_num_list = { 1000,1 };

    //AI怪等级提升起始长度
    private static uint maxStatLenForAIIncrease = 500;

    //AI怪每提升100点长度增加一级
    private static uint eachStatLenForAIIncrease = 100;

    //大光点生成位置偏移随机值
    private static float BIG_LIGHT_POS_RANDOM_DIFF = 0.4f;

    //当前AI攻击玩家数
    public int currAttackRobotNum = 0;

    //应该产生的最大AI攻击玩家数
    public int destAttackRobotNum = 0;

    /// <summary>
    /// Both timers count down by World.logicFrameTime, so their pace follows logic frames rather
    /// than the wall clock.
    /// </summary>
    public void Update()
    {
        rankTime -= World.logicFrameTime;
        voiceTime -= World.logicFrameTime;
        if (rankTime <= 0)
        {
            UpdateMainRank();
            rankTime = RANK_TIME_TICK;
        }
        // In the DJ version no voices play at all. The next interval comes from the integer
        // Random.Range, which excludes its upper bound, so the wait is 4 to 19 seconds.
        if (voiceTime <= 0 && !World.IsDJVersion())
        {
            voiceTime = UnityEngine.Random.Range(4, 20);
            if (voiceQueue.Count > 0)
            {
                PlayerVoiceData playerVoice = voiceQueue.Dequeue();
                playedVoice.Add(playerVoice.vcode);
                Singleton<SpeechModel>.Instance.UpdatePlayerTalk(playerVoice);
            }
            else
            {
                // An empty queue triggers a request for a new voice list. Nothing plays on this
                // tick; voices added later through AddVoice play on later ticks.
                Singleton<LoginControl>.Instance.Send1020_NewPlayerVoiceList();
            }
        }
        // These run every frame, but each returns early unless the player's length has crossed its
        // threshold.
        CheckMaxAttackRobotNum();
        CheckAiLevelIncrease();
    }

    private void UpdateMainRank()
    {
        UpdateRankList();
        Singleton<MainView>.Instance.UpdateRankList(myRankData, rankList);
    }

    /// <summary>
    /// Collects every snake except the player, appends the player's own entry, and sorts using
    /// MainRankData's comparison. It then writes 1-based ranks and pushes each rank into
    /// SceneManager. The provisional ranks set on the way in are overwritten by the final loop.
    /// </summary>
    private void UpdateRankList()
    {
        rankList.Clear();
        myRankData.id = World.myself.id;
        myRankData.rank = 11;
        myRankData.name = World.myself.name;
        myRankData.length = World.myself.statLength;

        List<ulong> snakeIdList = SceneManager.Instance.SnakeIdList;
        for (int i = 0; i < snakeIdList.Count; i++)
        {
            // The player is appended separately as myRankData, so skipping it here keeps it from
            // appearing twice.
            if (snakeIdList[i] == World.myself.id)
            {
                continue;
            }
            EntitySnake snake = SceneManager.Instance.GetEntity<EntitySnake>(snakeIdList[i]);
            MainRankData rankData = new MainRankData();
            rankData.id = snake.id;
            rankData.rank = i;
            rankData.name = snake.name;
            rankData.length = snake.statLength;
            rankList.Add(rankData);
        }
        rankList.Add(myRankData);
        //从大到小排序
        rankList.Sort();
        //刷新真实排名，含机器人
        for (int i = 0; i < rankList.Count; i++)
        {
            rankList[i].rank = i + 1;
            SceneManager.Instance.SetSnakeRank(rankList[i].id, (uint)rankList[i].rank);
            //针对非机器人：如果没有排行则不会收到后台的机器人增长，因而应该刷新排名，不然出现1000名等末尾情况不刷新
            if (rankList[i].id == World.myself.id)
                myRankData.rank = i + 1;    //还须刷自己的
        }
    }

    /// <summary>
    /// Refreshes the ranking first so that ranks and lengths are current, then copies each entry
    /// into a FightRankData. Kill counts come from SceneManager rather than from the rank entries.
    /// </summary>
    public List<FightRankData> GetAllFightRankData()
    {
        UpdateRankList();
        List<FightRankData> list = new List<FightRankData>();
        for (int i = 0; i < rankList.Count; i++)
        {
            FightRankData data = new FightRankData();
            data.pid = rankList[i].id;
            data.name = rankList[i].name;
            data.rank = rankList[i].rank;
            data.lenght = rankList[i].length;
            data.location = "中国";
            data.robot = 0;
            data.headUrl = "";
            data.killNum = SceneManager.Instance.GetRobotTotalKillNum(data.pid);
            data.candyNum = 0;
            data.killCandyNum = 0;
            data.mvp = 0;
            list.Add(data);
        }
        return list;
    }

    /// <summary>
    /// Reads myRankData as left by the last UpdateRankList, so the rank is only current after a
    /// refresh. FightEnd calls GetAllFightRankData just before this for that reason. The kill count
    /// comes straight from World.myself.
    /// </summary>
    public FightRankData GetMyRankData()
    {
        FightRankData data = new FightRankData();
        data.pid = myRankData.id;
        data.name = myRankData.name;
        data.rank = myRankData.rank;
        data.lenght = myRankData.length;
        data.location = World.myself.location;
        data.robot = 0;
        data.headUrl = "";
        data.killNum = World.myself.totalKillNum;
        data.candyNum = 0;
        data.killCandyNum = 0;
        data.mvp = 0;
        return data;
    }

    /// <summary>
    /// The order matters. InitAIGMParam may change aiRobotNum, which the queue builders and the
    /// spawn loop read. The map bounds must be set before InitMyself picks a spawn point. The
    /// player's length must exist before CheckMaxAttackRobotNum reads it.
    /// </summary>
    public void Init()
    {
        InitAIGMParam();
        lightIdIndex = 2;
        snakeIdIndex = 65535;

        currAttackRobotNum = destAttackRobotNum = 0;
        // Sets the AI-increase baseline back to 500 and clears the "full" flag, so level increases
        // start over for each match.
        lastCheckAiIncreaseStatLen = maxStatLenForAIIncrease;
        isAiLevelFull = false;

        minX = SceneManager.Instance.tmap.minMapX;
        maxX = SceneManager.Instance.tmap.maxMapX;
        minY = SceneManager.Instance.tmap.minMapY;
        maxY = SceneManager.Instance.tmap.maxMapY;
        voiceTime = 5;//5秒后才出对话，第一次快进快出防止主界面场景未加载

        freeLightIdQueue.Clear();

        InitMyself(0);
        InitGrowTime();
        InitAiLevel();
        InitTime();
        UpdateMyName();
        // Works out destAttackRobotNum before any robot spawns, so that SetAttackType inside
        // AddRobot can mark attackers.
        CheckMaxAttackRobotNum();

        SettingCfg.djGameProgress = (int)GameProgress.Start;

        // Each initial robot gets the same value for aiLevel and initAiLevel, both taken from the
        // prebuilt queue.
        for (int i = 0; i < World.cfg.aiRobotNum; i++)
        {
            int aiLevel = GetAiLevel(i);
            AddRobot(GetGrowTime(i), aiLevel, aiLevel, false, false, TRandomName.GetRandomName(), GetRandomCfgId(), 0);
        }
        for (int i = 0; i < World.cfg.aiMaxLightNum; i++)
        {
            AddSmallLight();
        }
    }

    /// <summary>
    /// Applies GM overrides only on non-formal servers. A value of zero or below leaves the config
    /// untouched, except aiSpeed, which applies whenever it is nonzero and sets both speed fields.
    /// </summary>
    private void InitAIGMParam()
    {
        if (AppStart.IsFormalServer)
            return;

        if (GmCfg.aiNum > 0)
            World.cfg.aiRobotNum = GmCfg.aiNum;
        if (GmCfg.aiTime > 0)
            World.cfg.aiTime = GmCfg.aiTime;
        if (GmCfg.aiSpeed != 0)
        {
            World.cfg.snakeMoveSpeed = GmCfg.aiSpeed;
            World.cfg.sereverSnakeMoveSpeed = GmCfg.aiSpeed;
        }
        if (GmCfg.minTurnAngle > 0)
            World.cfg.turnMinAngle = GmCfg.minTurnAngle;
        if (GmCfg.maxTurnAngle > 0)
            World.cfg.turnMaxAngle = GmCfg.maxTurnAngle;
        if (GmCfg.aiSpeedRate > 0)
            World.cfg.snakeSpeedUpRate = GmCfg.aiSpeedRate;
    }

    /// <summary>
    /// If the queue is exhausted, for example because more robots were spawned than InitGrowTime
    /// queued, it logs an error and returns 1 second.
    /// </summary>
    private float GetGrowTime(int index)
    {
        if (growTimeQueue.Count > 0)
        {
            return growTimeQueue.Dequeue();
        }
        OutLog.Error((string)null, "grow time queue empty,index=" + index + ",robotNum=" + World.cfg.aiRobotNum);
        return 1;
    }

    /// <summary>
    /// If the queue is empty, which happens when InitAiLevel found no matching grade row, it logs
    /// an error and returns level 2.
    /// </summary>
    private int GetAiLevel(int index)
    {
        if (aiLevelQueue.Count > 0)
        {
            return aiLevelQueue.Dequeue();
        }
        OutLog.Error((string)null, "ai level queue empty,index=" + index + ",robotNum=" + World.cfg.aiRobotNum);
        return 2;
    }

    private void InitTime()
    {
        if (World.IsDJVersion())
        {
            // The room's end timestamp is now plus aiTime minus one second.
            uint currTime = ServerTime.Instance.Timestamp + (uint)World.cfg.aiTime - 1;
            Singleton<FightModel>.Instance.UpdateRoomTimeRemain(currTime);
        }
    }

    /// <summary>
    /// Every row except the last gets a truncated share. The last row gets aiRobotNum minus the sum
    /// of the others, so the queue length always equals aiRobotNum even when the shares round down.
    /// </summary>
    private void InitGrowTime()
    {
        growTimeQueue.Clear();
        int num = GROW_DATA.Length / 3;
        int offset = 0;
        for (int i = 0; i < num; i++)
        {
            int index = (int)(GROW_DATA[i * 3] * World.cfg.aiRobotNum);
            if (i < num - 1)
                offset += index;
            else
                index = World.cfg.aiRobotNum - offset;

            float minTime = GROW_DATA[i * 3 + 1];
            float maxTime = GROW_DATA[i * 3 + 2];
            for (int j = 0; j < index; j++)
            {
                growTimeQueue.Enqueue(UnityEngine.Random.Range(minTime, maxTime));
            }
        }
    }

    /// <summary>
    /// Only the first row whose grade range contains outlineGrade is used. If the grade falls
    /// outside every row, such as a negative grade, the queue stays empty and an error is logged.
    /// </summary>
    private void InitAiLevel()
    {
        aiLevelQueue.Clear();
        int num = AI_LEVEL_DATA.Length / AI_LEVEL_DATA_NUM;
        int offset = 0;
        int grade = SettingCfg.outlineGrade;
        for (int i = 0; i < num; i++)
        {
            float startRankScore = AI_LEVEL_DATA[i * AI_LEVEL_DATA_NUM];
            float endRankScore = AI_LEVEL_DATA[i * AI_LEVEL_DATA_NUM + 1];
            if (grade >= startRankScore && grade <= endRankScore)
            {
                // Two leading columns are the grade bounds; the remaining five are the shares for
                // levels 0 to 4. The loop index j is the level that gets enqueued.
                int count = AI_LEVEL_DATA_NUM - 2;
                for (int j = 0; j < count; j++)
                {
                    int index = (int)(World.cfg.aiRobotNum * AI_LEVEL_DATA[i * AI_LEVEL_DATA_NUM + 2 + j]);//字段起始为2
                    if (j < count - 1)
                        offset += index;
                    else
                        index = World.cfg.aiRobotNum - offset;

                    for (int k = 0; k < index; k++)
                    {
                        aiLevelQueue.Enqueue(j);
                    }
                }
                break;
            }
        }
        if (!(aiLevelQueue.Count > 0))
        {
            OutLog.Error(this, "InitAiLevel ERROR:myGrade=" + grade);
        }
    }

    /// <summary>
    /// Spawns nothing outside an AI battle, or when the scene's playerCount is already above
    /// aiRobotNum. The robot comes from a pool, so its fields are set explicitly below.
    /// </summary>
    public void AddRobot(float growTime, int aiLevel, int initAiLevel, bool needProtected, bool isAttackType, string name, int cfgId, uint totalKillNum)
    {
        if (!World.isInAIBattle)
            return;
        if (SceneManager.Instance.playerCount > World.cfg.aiRobotNum)
            return;
        EntityRobot robot = Singleton<RobotPools>.Instance.GetRobot();
        robot.speed = World.cfg.sereverSnakeMoveSpeed;
        robot.id = GetRobotId();
        robot.sceneId = robot.id;
        robot.name = name;
        robot.location = "中国";

        Vector3 pos = Vector3.zero;
        // Attack-type robots appear inside the player's visible area. All other robots appear
        // anywhere on the map at least 5 units from the edge.
        if (isAttackType)
            pos = GetMyScreenPos();
        else
            pos = GetBornRandomPos();

        robot.posX = pos.x;
        robot.posY = pos.y;
        robot.Pos();

        robot.face = 0;
        robot.firstNodeList = GetFirstNodeList(pos, robot.face);
        robot.cfgId = cfgId;
        robot.speedEffectId = 0;
        if (World.IsDJVersion())
        {
            float ranresult = UnityEngine.Random.Range(0f, 1f);
            if (ranresult < 0.3f)
            {
                robot.wearId = TDecorationRecipe.GetRandomId();
            }
        }
        else
        {
            robot.wearId = 0;
        }

        robot.realNodeNum = (uint)(World.cfg.snakeInitalRLen + robot.cfg.addRLen);
        robot.currNodeNum = (uint)(World.cfg.snakeInitalRLen + robot.cfg.addRLen);
        robot.destNodeNum = (uint)(World.cfg.snakeInitalRLen + robot.cfg.addRLen);
        robot.statLength = (uint)(World.cfg.snakeInitalLen + robot.cfg.addLen);
        robot.camp = 0;
        robot.sso = SceneManager.Instance.GetUnuseLayer(robot.camp);
        // Respawned robots are protected until the current server timestamp plus protectSec.
        // Robots spawned in Init are not protected.
        if (needProtected)
            robot.Protected((uint)(ServerTime.Instance.Timestamp + World.cfg.protectSec));
        robot.isSpeedUp = false;
        robot.isDead = false;
        robot.growTime = growTime;

        robot.killNum = 0;
        robot.totalKillNum = totalKillNum;

        // The order is needed because SetAttackType can replace the level chosen by SetAiLevel
        // with MAX_AI_LEVEL.
        SetAiLevel(robot, aiLevel, initAiLevel);
        SetAttackType(robot, isAttackType);

        SceneManager.Instance.EntityAdd(robot);
    }

    /// <summary>
    /// A GM level of 0 or above overrides everything. Otherwise a robot runs at its base level
    /// until the player's length passes 500; after that, the passed-in aiLevel applies, which for a
    /// respawn is the possibly raised level of the robot it replaces.
    /// </summary>
    private void SetAiLevel(EntityRobot entity, int aiLevel, int initAiLevel)
    {
        if (GmCfg.aiLevel >= 0)
        {
            entity.aiLevel = GmCfg.aiLevel;
            entity.initAiLevel = initAiLevel;
            return;
        }
        else if (World.myself.statLength > maxStatLenForAIIncrease)
        {
            entity.aiLevel = aiLevel;
            entity.initAiLevel = initAiLevel;
        }
        else
        {
            entity.aiLevel = initAiLevel;
            entity.initAiLevel = initAiLevel;
        }
    }

    /// <summary>
    /// A robot already flagged as an attacker keeps the flag without using up a slot. Any other
    /// robot becomes an attacker only while currAttackRobotNum is below destAttackRobotNum, and
    /// takes one slot when it does.
    /// </summary>
    private void SetAttackType(EntityRobot entity, bool isAttackType)
    {
        if (isAttackType)
            entity.isAttackType = true;
        else
        {
            if (currAttackRobotNum < destAttackRobotNum)
            {
                currAttackRobotNum++;
                entity.isAttackType = true;
            }
            else
            {
                entity.isAttackType = false;
            }
        }

        if (entity.isAttackType)
        {
			//攻击玩家的AI模型为 高等级 的
            entity.aiLevel = MAX_AI_LEVEL; 
        }
    }

    /// <summary>
    /// A roll at or below 0.7 picks a regular player config, restricted by argument 3 in the DJ
    /// version. Higher rolls, about 30%, pick a show config.
    /// </summary>
    private int GetRandomCfgId()
    {
        float result = UnityEngine.Random.Range(0f, 1f);
        if (result <= CFG_ID_RATE)
        {
            if (World.IsDJVersion())
                return TPlayer.GetRandomId(3);
            else
                return TPlayer.GetRandomId();
        }
        else
        {
            return TPlayer.GetRandomShowId();
        }
    }

    public void AddSmallLight()
    {
        // The random position is kept at least 1 unit inside the map bounds.
        AddSmallLight(TLight.GetRandomId(), UnityEngine.Random.Range(minX + 1, maxX - 1), UnityEngine.Random.Range(minY + 1, maxY - 1));
    }

    public void AddSmallLight(int color, float posX, float posY)
    {
        LightVo lightVo = new LightVo(GetLightId(), 0, color, 0, (int)LightSubType.LIGHT_SUBTYTPE_NORMAL, false, posX, posY, Time.realtimeSinceStartup);
        SceneManager.Instance.AddLight(lightVo);
    }

    /// <summary>
    /// The caller supplies the id, so AddRobotDeadBigLight can record it. count is stored on the
    /// light as given.
    /// </summary>
    public void AddBigLight(ulong lightId, ulong ownerId, int cfgId, float posX, float posY, uint count)
    {
        LightVo lightVo = new LightVo(lightId, ownerId, cfgId, 0, (int)LightSubType.LIGHT_SUBTYTPE_NORMAL, true, posX, posY, Time.realtimeSinceStartup);
        lightVo.count = count;
        SceneManager.Instance.AddLight(lightVo);
    }

    /// <summary>
    /// Rebuilds the player snake for a new life with the given total kill count, then adds it to
    /// the scene. On non-formal servers, positive GM values replace the initial node count and
    /// length.
    /// </summary>
    public void InitMyself(uint totalKillNum)
    {
        BillboardManager.Instance.RemoveAllOther();

        World.myself.id = World.pid;
        World.myself.sceneId = World.pid;
        World.myself.name = Singleton<LoginModel>.Instance.userName;
        World.myself.speed = World.cfg.sereverSnakeMoveSpeed;
        World.myself.cfgId = GetMyCfgId();
        World.myself.speedEffectId = 0;
        if (AppStart.IsFormalServer)
        {
            World.myself.realNodeNum = (uint)(World.cfg.snakeInitalRLen + World.myself.cfg.addRLen);
            World.myself.currNodeNum = (uint)(World.cfg.snakeInitalRLen + World.myself.cfg.addRLen);
            World.myself.destNodeNum = (uint)(World.cfg.snakeInitalRLen + World.myself.cfg.addRLen);
            World.myself.statLength = (uint)(World.cfg.snakeInitalLen + World.myself.cfg.addLen);
        }
        else
        {
            World.myself.realNodeNum = (uint)((GmCfg.aiInitNode > 0 ? (uint)GmCfg.aiInitNode : World.cfg.snakeInitalRLen) + World.myself.cfg.addRLen);
            World.myself.currNodeNum = (uint)((GmCfg.aiInitNode > 0 ? (uint)GmCfg.aiInitNode : World.cfg.snakeInitalRLen) + World.myself.cfg.addRLen);
            World.myself.destNodeNum = (uint)((GmCfg.aiInitNode > 0 ? (uint)GmCfg.aiInitNode : World.cfg.snakeInitalRLen) + World.myself.cfg.addRLen);
            World.myself.statLength = (uint)((GmCfg.aiInitLen > 0 ? (uint)GmCfg.aiInitLen : World.cfg.snakeInitalLen) + World.myself.cfg.addLen);
        }

        World.myself.face = 0;
        Vector3 pos = GetBornRandomPos();
        World.myself.firstNodeList = GetFirstNodeList(pos, World.myself.face);
        World.myself.camp = 0;
        World.myself.Protected((uint)(ServerTime.Instance.Timestamp + World.cfg.protectSec));
        World.myself.isSpeedUp = false;
        World.myself.posX = pos.x;
        World.myself.posY = pos.y;
        World.myself.Pos();
        // Relive runs after position, face and protection are set, and the snake is only added to
        // the scene after that.
        World.myself.Relive();

        World.myself.killNum = 0;
        World.myself.totalKillNum = totalKillNum;

        SceneManager.Instance.EntityAdd(World.myself);
    }

    /// <summary>
    /// Values of 140000 or more are used directly as the config id. Lower positive values go to
    /// TPlayer.GetRandomId as a filter, and zero or less picks with no filter.
    /// </summary>
    private int GetMyCfgId()
    {
        int outlineSheleType = SettingCfg.outlineSnakeModel;
        if (outlineSheleType < 140000)
        {
            if (outlineSheleType <= 0)
                return TPlayer.GetRandomId();
            else
                return TPlayer.GetRandomId(outlineSheleType);
        }
        return outlineSheleType;
    }

    public void InitMapInfo(TMap tmap)
    {
        minX = tmap.minMapX;
        maxX = tmap.maxMapX;
        minY = tmap.minMapY;
        maxY = tmap.maxMapY;
    }

    /// <summary>
    /// Skips while the GM stop flag is set, after the room times out, for dead or null robots, and
    /// while destAiFace is negative. GetFace may retarget destAiFace near a wall, but this step
    /// always moves along currAiFace.
    /// </summary>
    public void RobotMove(EntityRobot robot, float deltaTime)
    {
        if (GmCfg.isStop)
            return;
        if (World.isRoomTimeout)
            return;
        if (robot == null || robot.isDead)
            return;
        if (robot.controller.destAiFace < 0)
            return;
        float tempAiFace = GetFace(robot);
        robot.MoveByCheck(GetNextHeadPos(robot, tempAiFace, deltaTime), tempAiFace);
    }

    /// <summary>
    /// Handles one death. The player's own death goes to FightControl. If the player made the kill,
    /// the kill sound plays. Notices show for notable victims, and the killer's counters go up.
    /// SceneManager.PlayerDead runs last, after the victim's rank and length have been read.
    /// </summary>
    public void RobotDead(ulong snakeId, ulong killId)
    {
        EntitySnake entity = SceneManager.Instance.GetEntity<EntitySnake>(snakeId);
        EntitySnake killEntity = SceneManager.Instance.GetEntity<EntitySnake>(killId);

        if (entity != null)
        {
            if (entity.type == EntityType.Myself)
            {
                World.isCollideOther = true;
                if (killEntity != null)
                    Singleton<FightControl>.Instance.DealMyDead(snakeId, killId, killEntity.name, killEntity.statLength, false, 0, 0, entity.killNum, 0);
                else
                    Singleton<FightControl>.Instance.DealMyDead(snakeId, killId, "", 0, false, 0, 0, entity.killNum, 0);
            }
        }
        if (killId == World.myself.id)
            SoundManager.PlaySound(SoundId.SOUND_ID_20);
        if (entity != null)
        {
            if (killEntity == null)
            {
                // A death notice appears only for a victim ranked above aiKillRank, numerically
                // smaller, whose length is at least aiKillLen.
                if (entity.rank < World.cfg.aiKillRank && entity.statLength >= World.cfg.aiKillLen)
                {
                    Singleton<NotifyView>.Instance.ShowFlow(TLanguage.GetContent((int)LanguageId.LANGUAGE_ID_10035, entity.rank, entity.name, entity.statLength), 1f);
                }
            }
            else
            {
                killEntity.killNum += 1;
                killEntity.totalKillNum += 1;
                if (entity.rank < World.cfg.aiKillRank && entity.statLength >= World.cfg.aiKillLen)
                {
                    Singleton<NotifyView>.Instance.ShowFlow(TLanguage.GetContent((int)LanguageId.LANGUAGE_ID_10033, killEntity.name, killEntity.rank, entity.name, entity.rank), 1f);
                }
                // killNum counts kills in the current life, so the streak text comes from that
                // count. A language id of 0 means no streak message.
                uint languageId = World.cfg.GetKillLanguageId(killEntity.killNum);
                if (languageId != 0)
                {
                    Singleton<NotifyView>.Instance.ShowFlow(TLanguage.GetContent((int)languageId, killEntity.name), 1f);
                }
            }
        }
        SceneManager.Instance.PlayerDead(snakeId);
    }

    /// <summary>
    /// Marks the snake dead and hides it. Unless the room has timed out, it removes every light in
    /// its eatLightList. While the battle continues, a robot is replaced by a protected robot with
    /// the same grow time, levels, attack flag, name, config and total kills.
    /// </summary>
    public void RobotLeave(EntitySnake robot)
    {
        robot.isDead = true;
        robot.CheckModeVisible();
        if (World.isRoomTimeout)
            return;
        foreach (ushort lightId in robot.eatLightList)
        {
            SceneManager.Instance.EntityLeave(lightId, false);
        }

        if (robot is EntityRobot && World.isInBattle)
        {
            AddRobot((robot as EntityRobot).growTime, (robot as EntityRobot).aiLevel, (robot as EntityRobot).initAiLevel, true, robot.isAttackType, robot.name, robot.cfgId, robot.totalKillNum);
        }
    }

    /// <summary>
    /// Resets or creates the dead snake's light list. Lights spawn only when the snake was on
    /// screen. With 10 key points, aieDeadLightNodeNum 3 and bigLightNum 2, points 0, 3, 6 and 9
    /// each get 2 lights jittered by up to 0.4, giving 8 lights in total.
    /// </summary>
    public void AddRobotDeadBigLight(EntitySnake robot)
    {
        List<Vector2> keyPointList = robot.controller.KeyPoints;
        if (deadBigLightDic.ContainsKey(robot.id))
        {
            deadBigLightDic[robot.id].Clear();
        }
        else
        {
            deadBigLightDic[robot.id] = new List<ulong>();
        }
        if (robot.isInScreen)
        {
            uint totalCount = World.cfg.GetDeadLightSpot(robot.statLength);
            uint bigLightNum = World.cfg.GetSnakeDeadEachLightCount(robot.statLength);
            for (int i = 0; i < keyPointList.Count; i += World.cfg.aieDeadLightNodeNum)
            {
                for (int j = 0; j < bigLightNum; j++)
                {
                    ulong lightId = GetLightId();
                    float tempX = keyPointList[i].x + UnityEngine.Random.Range(-BIG_LIGHT_POS_RANDOM_DIFF, BIG_LIGHT_POS_RANDOM_DIFF);
                    float tempY = keyPointList[i].y + UnityEngine.Random.Range(-BIG_LIGHT_POS_RANDOM_DIFF, BIG_LIGHT_POS_RANDOM_DIFF);
                    AddBigLight(lightId, robot.id, robot.cfg.GetRandomColor(), tempX, tempY, totalCount);
                    deadBigLightDic[robot.id].Add(lightId);
                }
            }
        }
    }

    /// <summary>
    /// Only lights from a tracked dead snake matter. An eating robot aims at the next light in the
    /// list if that turn is under 180 degrees from its current face; otherwise it aims at the
    /// previous one. IsTryEatBigLight marks whether a target was set. For every eater, the eaten id
    /// is then removed from the list.
    /// </summary>
    public void RobotEatBigLight(EntitySnake robot, LightVo lightVo)
    {
        if (deadBigLightDic.ContainsKey(lightVo.ownerId))
        {
            List<ulong> lightIdList = deadBigLightDic[lightVo.ownerId];
            if (robot.type == EntityType.Robot)
            {
                (robot.controller as RobotController).IsTryEatBigLight = false;
                int index = lightIdList.IndexOf(lightVo.id);
                // An eaten light that is no longer in the list is treated as position 0, so the
                // robot looks toward the light at index 1.
                index = index < 0 ? 0 : index;
                if (index + 1 < lightIdList.Count)
                {
                    EntityLight lightEntity = SceneManager.Instance.GetEntity<EntityLight>(lightIdList[index + 1]);
                    if (lightEntity != null)
                    {
                        int aiFace = (int)EntityUtils.GetEulerAngle(Vector3.Normalize(lightEntity.pos - robot.pos));
                        // This is a plain difference of angles with no wrap-around, so faces of 10
                        // and 350 count as 340 apart.
                        if (Mathf.Abs(robot.controller.currAiFace - aiFace) < 180)
                        {
                            robot.controller.destAiFace = aiFace;
                            (robot.controller as RobotController).IsTryEatBigLight = true;
                        }
                        else if (index - 1 >= 0)
                        {
                            lightEntity = SceneManager.Instance.GetEntity<EntityLight>(lightIdList[index - 1]);
                            if (lightEntity != null)
                            {
                                aiFace = (int)EntityUtils.GetEulerAngle(Vector3.Normalize(lightEntity.pos - robot.pos));
                                robot.controller.destAiFace = aiFace;
                                (robot.controller as RobotController).IsTryEatBigLight = true;
                            }
                        }
                    }
                }
                else if (index - 1 >= 0)
                {
                    EntityLight lightEntity = SceneManager.Instance.GetEntity<EntityLight>(lightIdList[index - 1]);
                    if (lightEntity != null)
                    {
                        int aiFace = (int)EntityUtils.GetEulerAngle(Vector3.Normalize(lightEntity.pos - robot.pos));
                        robot.controller.destAiFace = aiFace;
                        (robot.controller as RobotController).IsTryEatBigLight = true;
                    }
                }
            }
            deadBigLightDic[lightVo.ownerId].Remove(lightVo.id);
        }
    }

    /// <summary>
    /// Besides the checks shared with RobotMove, this also pauses while TeachView is open. Unlike
    /// robots, the player never gets wall steering from GetFace.
    /// </summary>
    public void MyselfMove(float deltaTime)
    {
        if (GmCfg.isStop)
            return;
        if (World.isRoomTimeout)
            return;
        if (World.myself.isDead)
            return;
        if (Singleton<TeachView>.Instance.isOpened)
            return;
        if (World.myself.controller.destAiFace < 0)
            return;
        float tempAiFace = World.myself.controller.currAiFace;
        World.myself.canStartMove = true;
        World.myself.MoveByCheck(GetNextHeadPos(World.myself, tempAiFace, deltaTime), tempAiFace);
    }

    /// <summary>
    /// Only in AI battles; UpdateBestLength itself then limits the upload to the DJ version.
    /// </summary>
    public void MyselfDead()
    {
        if (!World.isInAIBattle)
            return;
        UpdateBestLength(World.myself.statLength);
    }

    public void RecycleLightId(ulong id)
    {
    }

    private uint lastCheckStatLength = 0;
    /// <summary>
    /// Recomputes only when the player's length moves into a different 100-unit bucket. The list
    /// holds (minimum length, count) pairs scanned from the last pair backwards. With {1000,1}, a
    /// length of 1250 gives 1 attacker; below 1000 it gives 0, and any existing attackers are reset
    /// and cleared from the scene.
    /// </summary>
    private void CheckMaxAttackRobotNum()
    {
        if (World.myself.statLength / 100 == lastCheckStatLength)
            return;
        lastCheckStatLength = World.myself.statLength / 100;
        int length = attack_robot_num_list.Length;
        destAttackRobotNum = 0;
        for (int i = length-2; i >= 0; i -= 2)
        {
            if (World.myself.statLength >= attack_robot_num_list[i])
            {
                destAttackRobotNum = attack_robot_num_list[i + 1];
                break;
            }
        }
        if (destAttackRobotNum <= 0 && currAttackRobotNum > 0)
        {
            currAttackRobotNum = 0;
            SceneManager.Instance.ClearRobotAttackState();
        }
    }

    private uint lastCheckAiIncreaseStatLen = 0;
    private bool isAiLevelFull = false;

    private void CheckAiLevelIncrease()
    {
        if (World.myself.statLength <= maxStatLenForAIIncrease)
            return;
        if (isAiLevelFull)
            return;
        // The AI level goes up once for every 100 length gained past 500. The baseline starts at
        // 500 (set in Init), so the first step happens at 600. The checks stop for the rest of the
        // match once RobotAiLevelIncrease reports that all levels are full.
        uint diff = World.myself.statLength - lastCheckAiIncreaseStatLen;
        // The baseline moves to the length at which the increase happened, not up by exactly 100.
        // A jump from 500 to 650 triggers once, and the next step needs 750.
        if (diff < eachStatLenForAIIncrease)
            return;
        lastCheckAiIncreaseStatLen = World.myself.statLength;
        isAiLevelFull = SceneManager.Instance.RobotAiLevelIncrease();
    }

    /// <summary>
    /// Within 3.5 units of any map edge, it picks a random point on the map and sets destAiFace
    /// toward it. Both branches return currAiFace, so only the target direction changes here.
    /// </summary>
    private float GetFace(EntityRobot robot)
    {
        currHeadPos = robot.pos;
        float distance = 3.5f;
        if (currHeadPos.x < minX+distance || currHeadPos.x > maxX-distance || currHeadPos.y > maxY-distance || currHeadPos.y < minY+distance)
        {
            Vector3 destPos = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 0);
            int aiFace = (int)EntityUtils.GetEulerAngle(Vector3.Normalize(destPos - currHeadPos));
            robot.controller.destAiFace = aiFace;
            return robot.controller.currAiFace;
        }

        return robot.controller.currAiFace;
    }

    /// <summary>
    /// Advances nextHeadPos in place by speed times deltaTime along the face angle in degrees,
    /// where 0 is +x and 90 is +y. At speed 4, deltaTime 0.05 and face 90, y grows by 0.2.
    /// </summary>
    private Vector3 GetNextHeadPos(EntitySnake robot, float tempFace, float deltaTime)
    {
        float speed = robot.controller.GetDefaultSpeed();
        robot.nextHeadPos.x += speed * deltaTime * Mathf.Cos(tempFace * Mathf.PI / 180f);
        robot.nextHeadPos.y += speed * deltaTime * Mathf.Sin(tempFace * Mathf.PI / 180f);
        return robot.nextHeadPos;
    }

    /// <summary>
    /// Post-increments the counter. If the value equals the player's pid, it recurses once to take
    /// the next id.
    /// </summary>
    private ulong GetRobotId()
    {
        ulong id = snakeIdIndex++;
        if (id == World.pid)
            return GetRobotId();
        return id;
    }

    private ulong GetLightId()
    {
        return lightIdIndex++;
    }

    private Vector3 GetBornRandomPos()
    {
        float border = 5;
        return new Vector3(UnityEngine.Random.Range(minX + border, maxX - border), UnityEngine.Random.Range(minY + border, maxY - border), 0);
    }

    //获取自己周围固定区域随机数，也不会太靠边，用于新增怪
    private Vector3 GetMyScreenPos()
    {
        // Uses the overlap of the camera rectangle and the map, shrunk by 2 units on each side.
        float border = 2f;
        float tempMinX = Mathf.Max(World.mainCameraScreenMinX, minX);
        float tempMaxX = Mathf.Min(World.mainCameraScreenMaxX, maxX);
        float tempMinY = Mathf.Max(World.mainCameraScreenMinY, minY);
        float tempMaxY = Mathf.Min(World.mainCameraScreenMaxY, maxY);
        return new Vector3(UnityEngine.Random.Range(tempMinX + border, tempMaxX - border), UnityEngine.Random.Range(tempMinY + border, tempMaxY - border), 0);
    }

    public List<PSnakeNode> GetFirstNodeList(Vector3 headPos, int face)
    {
        List<PSnakeNode> list = new List<PSnakeNode>();
        PSnakeNode node = new PSnakeNode();
        // Coordinates are stored as hundredths in a short, truncated, so 12.345 becomes 1234.
        // Values must stay within about ±327.67 to fit.
        node.node_x = (short)(headPos.x * 100);
        node.node_y = (short)(headPos.y * 100);
        list.Add(node);
        return list;
    }

    /// <summary>
    /// Ignored in the DJ version. Voices whose vcode has already played are dropped.
    /// </summary>
    public void AddVoice(PlayerVoiceData voice)
    {
        if (World.IsDJVersion())
            return;
        if (!playedVoice.Contains(voice.vcode))
        {
            voiceQueue.Enqueue(voice);
        }
    }

    /// <summary>
    /// Only for DJ AI battles. It saves the best length, marks progress as ended, snapshots the
    /// rankings, and adjusts the grade from the player's rank. It then hides the player and removes
    /// every other entity.
    /// </summary>
    public void FightEnd()
    {
        if (!World.IsDJVersion())
            return;
        if (!World.isInAIBattle)
        {
            return;
        }
        OutLog.Info(this, "FightEnd:socket is connect=" + World.socket.IsConnected());
        UpdateBestLength(World.myself.statLength);
        SettingCfg.djGameProgress = (int)GameProgress.End;
        Singleton<FightModel>.Instance.listFightRank = GetAllFightRankData();
        Singleton<FightModel>.Instance.myFightRank = GetMyRankData();
        CheckGrade(Singleton<FightModel>.Instance.myFightRank.rank);
        if (!World.socket.IsConnected())
        {
            // Offline, this applies the grade locally using outlineGrade, which CheckGrade has
            // already updated.
            Singleton<PersonCenterControl>.Instance.Rece1308_PersonGradeUpdate(SettingCfg.outlineGrade, 0,0);  //白打，升级并加对战值
        }
        //攻击者将暂时死去；但结算界面有一特效特写指向攻击者，因而攻击者消失时机在下一次进入游戏大厅
        World.myself.isDead = true;
        World.myself.CheckModeVisible();                        //【因同时死亡将没机会进行下一局逻辑】如此就暂时死去了
        SceneManager.Instance.RemoveAllEntityButMyself();        //结算界面会有溜蛇准备继续游戏(设置可见)
    }

    /// <summary>
    /// 段位相关逻辑：上一局的是看本局，下一局是查上一局
    /// </summary>
    private void CheckGrade(int myRank)
    {
        // A rank at or below addDjRank raises both cacheGrade and outlineGrade by one. A rank
        // above delDjRank lowers both by one. The server is sent cacheGrade in all three cases.
        // With addDjRank 3 and delDjRank 8, rank 2 raises the grade, rank 9 lowers it, and rank 5
        // keeps it.
        int curGrade = SettingCfg.outlineGrade;
        int gradeId = TGrade.GetGradeId(curGrade);
        TGrade grade = TData<TGrade>.GetData(gradeId);
        // If the grade has no table row, it logs and changes nothing, and nothing is sent.
        if (grade == null)
        {
            OutLog.Error(this, "CheckGrade:not exist gradeId=" + gradeId + ",star=" + curGrade);
            return;
        }

        if (myRank <= grade.addDjRank)
        {
            SettingCfg.cacheGrade++;
            curGrade++;
            Singleton<PersonCenterControl>.Instance.Send1328_DJUpdateGrade(SettingCfg.cacheGrade);        //升级
        }
        else if (myRank > grade.delDjRank)
        {
            SettingCfg.cacheGrade--;
            curGrade--;
            Singleton<PersonCenterControl>.Instance.Send1328_DJUpdateGrade(SettingCfg.cacheGrade);        //降级
        }
        else
        {
            Singleton<PersonCenterControl>.Instance.Send1328_DJUpdateGrade(SettingCfg.cacheGrade);        //保持,也调用，目的在于通知后台，为了日后具有减少本地表和后台表相同配置数据的可能
        }
        SettingCfg.outlineGrade = curGrade;
    }

    public void UpdateMyName()
    {
        // Sends a rename request only when the profile name differs from the in-match name.
        if (Singleton<PersonCenterModule>.Instance.myPcData.name != World.myself.name)
        {
            Singleton<PersonCenterModule>.Instance.SetRoleNameReq(World.myself.name);
        }
    }

    /// <summary>
    /// If a DJ match is still at Start, meaning FightEnd never ran, the grade is settled as if the
    /// player finished at rank aiRobotNum.
    /// </summary>
    public void CheckRunAway()
    {
        if (!World.IsDJVersion())
            return;
        GameProgress djGameProgress = (GameProgress)(SettingCfg.djGameProgress);
        if (djGameProgress == GameProgress.Start)
        {
            CheckGrade(World.cfg.aiRobotNum);
        }
    }

    /// <summary>
    /// Only a length above the server's todayBestLength counts. It is cached locally with today's
    /// date before the upload, so CheckUpdateCacheBestLength can send it again later.
    /// </summary>
    public void UpdateBestLength(uint length)
    {
        if (!World.IsDJVersion())
            return;
        OutLog.Debug(this, "UpdateBestLength:todayBestLength=" + Singleton<LoginModel>.Instance.todayBestLength + "，myLength=" + length);
        if (length > Singleton<LoginModel>.Instance.todayBestLength)
        {
            SettingCfg.cacheBestLength = (int)length;
            SettingCfg.cacheBestLengthDate = CommonUtils.GetTodayDate();
            Singleton<LoginControl>.Instance.Send1024_UploadTodayBestMsg(length);
        }
    }

    /// <summary>
    /// Re-uploads the cached best length if it is from today and above the server's value. A stale
    /// or no-longer-higher cache is cleared instead. If the server's value is 0 or below, it
    /// returns and leaves the cache unchanged.
    /// </summary>
    public void CheckUpdateCacheBestLength()
    {
        if (!World.IsDJVersion())
            return;
        if (Singleton<LoginModel>.Instance.todayBestLength <= 0)
            return;
        string date = SettingCfg.cacheBestLengthDate;
        int length = SettingCfg.cacheBestLength;
        if (length <= 0)
            return;
        if (date != CommonUtils.GetTodayDate() || length <= Singleton<LoginModel>.Instance.todayBestLength)
        {
            SettingCfg.cacheBestLength = 0;
            SettingCfg.cacheBestLengthDate = "";
            return;
        }
        Singleton<LoginControl>.Instance.Send1024_UploadTodayBestMsg((uint)length);
    }
}
