/*
 * Runs the battle scene: it creates, tracks, checks and removes snakes, lights and stamps, and
 * drives map loading. Light data first goes into a spatial grid (lightGridDic maps a cell id to
 * light ids, and lightVoDic maps a light id to its data). CheckLight regularly scans the cells
 * around the local snake and puts on-screen lights into the AOI queues. UpdateLogic then drains
 * those queues a few items per frame through EntityAdd. Removal goes through EntityLeave, which
 * keeps a per-id leave counter, so a leave for an id not yet in the scene cancels the next add for
 * that id. LoadMap resets the scene and loads the level, and the loading screen closes once the
 * scene, the local snake and the snake queue are all ready.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Com.Net;
using Com.Core;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;
using Com.Game.Behavior.View;

// 战斗场景管理器
public class SceneManager
{
    /// <summary>
    /// Created lazily on the first read of Instance; every caller shares this one object and its
    /// lists.
    /// </summary>
    private static volatile SceneManager instance = null;
    public static SceneManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SceneManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Static and not const, because the constructor can raise the little-light cap; being static,
    /// that change applies to the whole class.
    /// </summary>
    public static int MAX_BIG_LIGHT_NUM = 280;      // 最大大光点数
    public static int MAX_LITTIE_LIGHT_NUM = 160;   // 最大小光点数
    private const int MAX_CREATE_SNAKE_NUM_PER_FRAME = 1;   // 每帧最大刷新蛇数
    /// <summary>
    /// Static rather than const because judge mode multiplies it in the constructor.
    /// </summary>
    private static int MAX_CREATE_LIGHT_NUM_PER_FRAME = 4;  // 每帧最大刷新光点数
    /// <summary>
    /// Despite its name, this value limits how many queued light removals UpdateLogic handles per
    /// frame (see leaveLightPerFrame).
    /// </summary>
    private const int MAX_LEAVE_SNAKE_NUM_PER_FRAME = 4;   // 每帧最大移除蛇数
    /// <summary>
    /// checkSnakeTime adds up logic frame time, and snake collision tests only run on the frame it
    /// reaches this value, which then resets the timer.
    /// </summary>
    public const float CHECK_SNAKE_TIME = 0.06f;             // 碰撞检测时间(秒) 
    /// <summary>
    /// Interval at which CheckLight rescans the grid cells around the local snake for lights to
    /// show.
    /// </summary>
    private const float CHECK_LIGHT_TIME = 0.08f;            // 光点吃时间
    /// <summary>
    /// Side length of one square grid cell in world units; for example, a map 100 units wide has
    /// (int)(100/4)+1 = 26 cells across.
    /// </summary>
    public const float LIGHT_GRID_LEN = 4f;                 // 光点分块长度

    public int mapId;                // 地图编号
    public TMap tmap;                // 地图数据
    public bool IsSceneLoaded = false; //是否加载完场景
    private float minMapX;          // 场景X最小值
    private float maxMapX;          // 场景X最大值
    private float minMapY;          // 场景Y最小值
    private float maxMapY;          // 场景Y最大值
    private int lightGridCountX;    // 光块X方向数量
    private int lightGridCountY;    // 光块Y方向数量
    private float checkTime;
    private Transform dm01;         // 背景1 
    private Transform dm02;         // 背景2

    /// <summary>
    /// Scratch fields shared by the check methods in place of locals; each check overwrites them,
    /// so their values only mean something inside the method that is running.
    /// </summary>
    private LightVo tempLightVo;
    private EntitySnake checkSnake;
    private float checkDist;
    private float myHeadRadius;
    private Vector3 mypos;
    private float checkSnakeDebugInfoTime;
    private bool updateDebugInfo;
    private bool needCheckRobot;
    private bool needCheckSnake;
    private float checkSnakeTime;
    private BodyInfo tempBody;
    private List<BodyInfo> tempBodyList;
    private List<Vector2> tempKeyPosList;
    private float diffX;
    private float diffY;
    private EntityLight light;
    private float maxWidth;
    private EntityStamp checkStamp;

    /// <summary>
    /// Returns the live dictionary itself, so callers see and can change the same entries the
    /// manager iterates.
    /// </summary>
    public Dictionary<ulong, EntityParent> EntityList
    {
        get { return entityList; }
    }

    public List<ulong> SnakeIdList
    {
        get { return snakeIdList; }
    }

    /// <summary>
    /// playerCount rises for Myself, Snake and Robot entities in EntityAdd and falls for Snake and
    /// Robot in EntityLeave, clamped at zero.
    /// </summary>
    public int playerCount = 0;         // 玩家数量
    public int playerInScreenCount = 0; // 屏幕内玩家数量
    public int snakeBodyCount = 0;      // 蛇身子数
    public int bigLightCount = 0;       // 场景中大光点数
    public int littleLightCount = 0;    // 场景中小光点数

    /// <summary>
    /// Counts little lights registered in the grid, whether or not they have an entity;
    /// littleLightCount counts only created entities.
    /// </summary>
    public int totalLittleLightCount = 0;    // 场景中小光点总数(包括格子外)

    /// <summary>
    /// FIFO queues that UpdateLogic drains under per-frame budgets; items wait here until the scene
    /// is loaded.
    /// </summary>
    private Queue<PSnake> aoiInfoList = new Queue<PSnake>(20);    // 新增蛇队列
    private Queue<LightVo> aoiLittleLightList = new Queue<LightVo>(300);   // 新增小光点队列
    private Queue<LightVo> aoiBigLightList = new Queue<LightVo>(200);// 新增大光点队列
    private Queue<ulong> aoiLightLeaveIdList = new Queue<ulong>(200);      // 移除光点队列
    /// <summary>
    /// These sets mirror the light queues so AddAoiInfo queues an id at most once while it waits;
    /// UpdateLogic removes the id as it dequeues it.
    /// </summary>
    private HashSet<ulong> aoiLittleLightIdSet = new HashSet<ulong>();
    private HashSet<ulong> aoiBigLightIdSet = new HashSet<ulong>();

    /// <summary>
    /// Keyed by entity id, except the local snake, which EntityAdd stores under its sceneId.
    /// </summary>
    private Dictionary<ulong, EntityParent> entityList = new Dictionary<ulong, EntityParent>(); // 蛇和光点
    /// <summary>
    /// Pending-leave counter per id: a value above zero means a leave arrived with no entity to
    /// remove, and the next add for that id will use up one count instead of creating the entity.
    /// </summary>
    private Dictionary<ulong, int> leaveCountDic = new Dictionary<ulong, int>(); // 退出计数

    /// <summary>
    /// Per-frame budgets, spent while draining the queues and restored at the end of each loaded
    /// frame.
    /// </summary>
    private int createSnakePerFrame = MAX_CREATE_SNAKE_NUM_PER_FRAME;
    private int createLightPerFrame = MAX_CREATE_LIGHT_NUM_PER_FRAME;
    private int leaveLightPerFrame = MAX_LEAVE_SNAKE_NUM_PER_FRAME;

    /// <summary>
    /// Ordered id lists per entity kind. The loops index entityList directly with these ids, so
    /// every id here must also be a key in entityList or the lookup throws.
    /// </summary>
    private List<ulong> snakeIdList = new List<ulong>();
    private List<ulong> lightIdList = new List<ulong>();
    private List<ulong> stampIdList = new List<ulong>();

    /// <summary>
    /// Cell id to light ids in that cell; the lists come from ListPool and go back when a cell
    /// empties or on LeaveMap.
    /// </summary>
    private Dictionary<int, List<ulong>> lightGridDic = new Dictionary<int, List<ulong>>(); // 光块区域
    /// <summary>
    /// Data for every light known to the grid, on screen or not; CheckLight looks lights up here
    /// when scanning cells.
    /// </summary>
    private Dictionary<ulong, LightVo> lightVoDic = new Dictionary<ulong, LightVo>(); // 光块区域，每轮更新
    /// <summary>
    /// Shared loop index used by UpdateShow, CheckSnake, CheckAISnake, CheckLight, CheckStamp and
    /// GetNearSnake.
    /// </summary>
    private int checkIndex = 0;
    public int visibleLightCount = 0;   // 视野内光点数
    /// <summary>
    /// Holds the cell list from the latest scan; it is the same reused myGridlist object, so it
    /// changes on the next scan.
    /// </summary>
    private List<int> lastGridList = new List<int>();

    /// <summary>
    /// In judge mode the limits are raised: little-light cap 160 becomes 160000, the little-light
    /// queue is pre-sized for 20000, and lights per frame go from 4 to 400.
    /// </summary>
    public SceneManager()
    {
        // Field initializers run before this body, so createLightPerFrame still holds 4 on the
        // first frame and only becomes 400 after the first reset in UpdateLogic.
        if (World.IsJudge)
        {
            MAX_LITTIE_LIGHT_NUM *= 1000;
            aoiLittleLightList = new Queue<LightVo>(20000);
            MAX_CREATE_LIGHT_NUM_PER_FRAME *= 100;
        }
    }

    #region 逻辑帧处理
    /// <summary>
    /// Runs once per logic frame. It first spends the creation and removal budgets on the queues,
    /// then runs the timed checks, then robot updates and the loading-screen check.
    /// </summary>
    public void UpdateLogic()
    {
        if (IsSceneLoaded)
        {
            // At most one new snake is created per frame, in arrival order.
            while (aoiInfoList.Count > 0 && createSnakePerFrame > 0)
            {
                EntityAdd(aoiInfoList.Dequeue());
                createSnakePerFrame--;
            }

            // Big lights are drained before little ones and share one budget; with a budget of 4
            // and 3 big lights queued, only 1 little light is created this frame.
            while (aoiBigLightList.Count > 0 && createLightPerFrame > 0)
            {
                LightVo vo = aoiBigLightList.Dequeue();
                // A light over its cap is dropped but still leaves the id set; it stays in
                // lightVoDic, so a later grid scan can queue it again.
                if (bigLightCount < MAX_BIG_LIGHT_NUM) EntityAdd(vo);
                aoiBigLightIdSet.Remove(vo.id);
                createLightPerFrame--;
            }
            while (aoiLittleLightList.Count > 0 && createLightPerFrame > 0)
            {
                LightVo vo = aoiLittleLightList.Dequeue();
                if (littleLightCount < MAX_LITTIE_LIGHT_NUM) EntityAdd(vo);
                aoiLittleLightIdSet.Remove(vo.id);
                createLightPerFrame--;
            }
            // Removals queued by RemoveLightId pass true, so the light also leaves the grid and is
            // not queued again by later scans.
            while (aoiLightLeaveIdList.Count > 0 && leaveLightPerFrame > 0)
            {
                EntityLeave(aoiLightLeaveIdList.Dequeue(), true);
                leaveLightPerFrame--;
            }

            // Budgets are restored only while the scene is loaded; before that, nothing drains
            // them.
            createSnakePerFrame = MAX_CREATE_SNAKE_NUM_PER_FRAME;
            createLightPerFrame = MAX_CREATE_LIGHT_NUM_PER_FRAME;
            leaveLightPerFrame = MAX_LEAVE_SNAKE_NUM_PER_FRAME;
        }

        if (entityList.Count > 0)
        {
            checkSnakeTime += World.logicFrameTime;
			// The flag is computed once here so CheckLight, CheckSnake and CheckStamp all see the
			// same value for this frame.
			needCheckSnake = checkSnakeTime >= CHECK_SNAKE_TIME;
            // In AI battles, snake movement and collision run through AIMove instead of
            // CheckSnake, and stamps are not checked.
            if (World.isInAIBattle)
            {
                CheckAIRefreshLight();
                CheckLight();
            }
            else
            {
                CheckLight();
                CheckSnake();
                CheckStamp();
            }

            // The timer resets after all checks have run, so an early return inside CheckSnake
            // still resets it.
            if(needCheckSnake)
            {
                needCheckSnake = false;
                checkSnakeTime = 0f;
            }
        }

        if (World.isInAIBattle)
        {
            RobotManager.Instance.Update();
        }
        CheckLoadingView();
    }

    /// <summary>
    /// Refreshes the display of lights that the latest CheckLight marked on screen, or of all
    /// lights in free view; lights without a Transform are skipped.
    /// </summary>
    public void UpdateShow()
    {
        checkIndex = 0;
        while (checkIndex < lightIdList.Count)
        {
            light = entityList[lightIdList[checkIndex]] as EntityLight;
            if (light == null || light.Transform == null) { }
            else if (WatchManager.Instance.IsFreeView || light.isInScreen)
            {
                light.Update();
            }
            checkIndex++;
        }
    }

    /// <summary>
    /// Counts on-screen snakes and, on collision frames, tests the local head against each other
    /// snake's body and each other head against the local body, stopping at the first hit.
    /// </summary>
    private void CheckSnake()
    {
        mypos = World.myself.pos;       // 缓存自己头位置
		myHeadRadius = World.myself.headRadius;
        playerInScreenCount = 0;
        checkIndex = 0;
        for (; checkIndex < snakeIdList.Count; checkIndex++)
        {
            checkSnake = entityList[snakeIdList[checkIndex]] as EntitySnake;
			// A dead snake keeps its last on-screen value.
			if(!checkSnake.isDead) checkSnake.isInScreen = WatchManager.Instance.IsFreeView || EntityUtils.CheckSnakeInScreen(checkSnake);
            if (checkSnake.isInScreen)
            {
                playerInScreenCount++;
            }

            if (needCheckSnake && World.myself.CanCheckCollision() && checkSnake.CanCheckCollision())
            {
                // The local head touching another snake's body means the local snake crashed, so
                // the local snake is reported and the other snake's id is sent as the killer.
                if (EntityUtils.CheckHeadInSnakeRect(World.myself.pos, checkSnake))
                {
                    if (CheckCollide(mypos, myHeadRadius, checkSnake))
                    {
                        SendCollision(World.myself, checkSnake.sceneId );
						// Returning after the first hit means at most one collision is sent per
						// check, and later snakes are not counted for playerInScreenCount this
						// frame.
						return;
                    }
                }
                else if (!World.cfg.snakeAutoMove && EntityUtils.CheckHeadInSnakeRect(checkSnake.pos, World.myself) && World.myself.canStartMove)
                {
                    if (CheckCollide(checkSnake.pos, checkSnake.headRadius, World.myself))
                    {
                        SendCollision(checkSnake, World.myself.sceneId);
						return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The given delta replaces the accumulated checkSnakeTime and serves as the movement step for
    /// the local snake and every robot in CheckAISnake.
    /// </summary>
    public void AIMove(float deltaTime)
    {
        checkSnakeTime = deltaTime;
        CheckAISnake();
    }

	/// <summary>
	/// AI-battle version of CheckSnake: it moves every snake, then tests the local snake against
	/// each snake and each snake against all others, with no timer gate.
	/// </summary>
	private void CheckAISnake()
	{
        if (World.myself.head == null) return;
		mypos = World.myself.pos;       // 缓存自己头位置
		myHeadRadius = World.myself.headRadius;
        playerInScreenCount = 0;
        // The local snake moves before any robot, so the robots' checks use its updated position.
        RobotManager.Instance.MyselfMove(checkSnakeTime);
        checkIndex = 0;
		for (; checkIndex < snakeIdList.Count; checkIndex++)
		{
			checkSnake = entityList[snakeIdList[checkIndex]] as EntitySnake;
            checkSnake.isInScreen = EntityUtils.CheckSnakeInScreen(checkSnake);
			if (checkSnake.isInScreen)
			{
				playerInScreenCount++;
			}

            // Non-robot snakes reach RobotMove as null through the as cast.
            RobotManager.Instance.RobotMove(checkSnake as EntityRobot, checkSnakeTime);         // 机器人自动转向

			if (checkSnake.CanCheckCollision())
			{
			    if (World.myself.CanCheckCollision())
			    {
				    // A coin flip picks which head test runs first, so when both heads touch each
				    // other's body either snake can be judged the loser with roughly equal odds.
				    if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
				    {
					    if (EntityUtils.CheckHeadInSnakeRect(World.myself.pos, checkSnake))
					    {
						    if (CheckCollide(mypos, myHeadRadius, checkSnake))
						    {
							    SendCollision(World.myself, checkSnake.sceneId);
							    return;
						    }
					    }
					    else if (EntityUtils.CheckHeadInSnakeRect(checkSnake.pos, World.myself))
					    {
						    if (CheckCollide(checkSnake.pos, checkSnake.headRadius, World.myself))
						    {
							    SendCollision(checkSnake, World.myself.sceneId);
							    return;
						    }
					    }
				    }
				    else
				    {
					    if (EntityUtils.CheckHeadInSnakeRect(checkSnake.pos, World.myself))
					    {
						    if (CheckCollide(checkSnake.pos, checkSnake.headRadius, World.myself))
						    {
							    SendCollision(checkSnake, World.myself.sceneId);
							    return;
						    }
					    }
					    else if (EntityUtils.CheckHeadInSnakeRect(World.myself.pos, checkSnake))
					    {
						    if (CheckCollide(mypos, myHeadRadius, checkSnake))
						    {
							    SendCollision(World.myself, checkSnake.sceneId);
							    return;
						    }
					    }
				    }
			    }

                // Robot-against-robot pass: break stops after this snake's first hit, but the
                // outer loop goes on, so several snakes can be reported in one call.
                for(int si = 0; si < snakeIdList.Count; si++)
                {
                    EntitySnake snake = entityList[snakeIdList[si]] as EntitySnake;
                    if (snake.CanCheckCollision() && snake.id != checkSnake.id)
                    {
                        if (EntityUtils.CheckHeadInSnakeRect(checkSnake.pos, snake))
                        {
                            if (CheckCollide(checkSnake.pos, checkSnake.headRadius, snake))
                            {
                                SendCollision(checkSnake, snake.sceneId);
                                break;
                            }
                        }
                    }
                }
            }
		}
	}

    /// <summary>
    /// Reports a collision when pos is closer than radius to the transform's position, then marks
    /// the snake collided and sends the sync message, as SendCollision does.
    /// </summary>
    private bool CheckCollide(Transform check, Vector3 pos, float radius, EntitySnake snake, ulong killId)
    {
        float distance = MathUtils.Distance(pos, check.position);
        if (distance < radius)	// 碰撞检测
        {
            snake.controller.CollideOther(false);
            Singleton<FightControl>.Instance.Send1408_SyncSnakeCollision(snake.sceneId, killId);
            return true;
        }
        else return false;
    }

    // 新增蛇位置的圆心和半径
    private bool CheckCollide(Vector3 myHeadPos, float myHeadRadius, EntitySnake snake)
    {
		// A snake without a controller has no body list, so it never counts as hit.
		if (snake == null || snake.controller == null) return false;
        checkDist = MathUtils.Distance(myHeadPos, snake.pos);
        // Head against head uses the sum of both radii; for example, radii 0.5 and 0.6 hit at any
        // distance under 1.1.
        if (checkDist < myHeadRadius + snake.headRadius) return true;

        // Then every body node is tested against the head radius plus bodyRadius, stopping at the
        // first hit; the cost grows with body length.
        tempBodyList = snake.controller.BodyList;
        for (int i = 0; i < tempBodyList.Count; i++)
        {
            tempBody = tempBodyList[i];
            checkDist = MathUtils.Distance(myHeadPos, tempBody.pos);
            if (checkDist < myHeadRadius + snake.bodyRadius) return true;
        }
        return false;
    }

    /// <summary>
    /// For a robot, tells whether any snake's key points lie inside its forward detection triangle;
    /// robots off screen never report. isTooClose comes from the snake that matched.
    /// </summary>
    public bool IsCollideOther(EntitySnake robot, out bool isTooClose)
    {
        if (!robot.isInScreen)
        {
            isTooClose = false;
            return false;
        }
        else if (CheckSnakeIsInRect(World.myself, robot, out isTooClose)) return true;
        for (int i = 0; i < snakeIdList.Count; i++)
        {
            EntitySnake snake = entityList[snakeIdList[i]] as EntitySnake;
            if (snake == null || !snake.isLoadedRes || snake.head == null) continue;
            if (CheckSnakeIsInRect(snake, robot, out isTooClose)) return true;
        }
        isTooClose = false;
        return false;
    }

    // 蛇身体区域是否在矩形区域内
    public bool IsBackCollideOther(EntitySnake robot, out bool isTooClose)
    {
        if (!robot.isInScreen)
        {
            isTooClose = false;
            return false;
        }
        else if (CheckSnakeIsInBackRect(World.myself, robot, out isTooClose)) return true;
        for (int i = 0; i < snakeIdList.Count; i++)
        {
            EntitySnake snake = entityList[snakeIdList[i]] as EntitySnake;
            if (snake == null || !snake.isLoadedRes || snake.head == null) continue;
            if (CheckSnakeIsInBackRect(snake, robot, out isTooClose)) return true;
        }
        isTooClose = false;
        return false;
    }

    // 蛇身体区域是否在矩形区域内
    public bool CheckSnakeIsInRect(EntitySnake other, EntitySnake snake, out bool isTooClose)
    {
        // Its own body, a dead snake or one with no key points never matches.
        if (other.id == snake.id || other.isDead 
            || other.controller.KeyPoints.Count <=0)
        {
            isTooClose = false;
            return false;
        }
        tempKeyPosList = other.controller.KeyPoints;
        Vector3 pos = snake.pos;
        float radius = snake.checkSnakeRadius;

        for (int i = 0; i < tempKeyPosList.Count; i+=3)
        {
            checkDist = MathUtils.Distance(pos, tempKeyPosList[i]);
            if (checkDist < radius && MathUtils.IsInTriangle(tempKeyPosList[i], 
				snake.checkCollidePoint0, snake.checkCollidePoint1, snake.checkCollidePoint2))
            {
                // isTooClose means the point is within six times the sum of both head radii; for
                // radii 0.5 and 0.5 that is closer than 6.
                isTooClose = checkDist < (snake.headRadius + other.headRadius)*6;
                return true;
            }
        }

        Vector2 last = tempKeyPosList[tempKeyPosList.Count - 1];
        checkDist = MathUtils.Distance(pos, last);
		if (checkDist < radius && MathUtils.IsInTriangle(last, 
			snake.checkCollidePoint0, snake.checkCollidePoint1, snake.checkCollidePoint2))
        {
            isTooClose = checkDist < (snake.headRadius + other.headRadius) * 6;
            return true;
        }
        isTooClose = false;
        return false;
    }

    // 蛇身体区域是否在矩形区域内
    private bool CheckSnakeIsInBackRect(EntitySnake other, EntitySnake snake, out bool isTooClose)
    {
        if (other.id == snake.id || other.isDead
            || other.controller.KeyPoints.Count <= 0)
        {
            isTooClose = false;
            return false;
        }
        tempKeyPosList = other.controller.KeyPoints;
        Vector3 pos = snake.pos;
        float radius = snake.checkBackSnakeRadius;

        for (int i = 0; i < tempKeyPosList.Count; i += 3)
        {
            checkDist = MathUtils.Distance(pos, tempKeyPosList[i]);
            if (checkDist < radius && MathUtils.IsInTriangle(tempKeyPosList[i],
                snake.checkBackCollidePoint0, snake.checkBackCollidePoint1, snake.checkBackCollidePoint2))
            {
                isTooClose = checkDist < (snake.headRadius + other.headRadius) * 6;
                return true;
            }
        }

        Vector2 last = tempKeyPosList[tempKeyPosList.Count - 1];
        checkDist = MathUtils.Distance(pos, last);
        if (checkDist < radius && MathUtils.IsInTriangle(last,
            snake.checkBackCollidePoint0, snake.checkBackCollidePoint1, snake.checkBackCollidePoint2))
        {
            isTooClose = checkDist < (snake.headRadius + other.headRadius) * 6;
            return true;
        }
        isTooClose = false;
        return false;
    }

    /// <summary>
    /// snake is the one that crashed and killId is the sceneId of the snake it hit; the local crash
    /// state is set before the server is told.
    /// </summary>
    private void SendCollision(EntitySnake snake, ulong killId)
    {
        snake.controller.CollideOther(false);
        Singleton<FightControl>.Instance.Send1408_SyncSnakeCollision(snake.sceneId, killId);
    }

    /// <summary>
    /// Read from settings on every CheckLight call.
    /// </summary>
    public  bool isNeedLightEffect;
    // 光点被吃
    private float eatTime = 0;
    private float lastCheckLightTime;               // 上一次检查光点显示时间
    private float lastCheckLightEatTime;               // 上一次检查光点吃时间
    /// <summary>
    /// Position of the on-screen big light closest to the local head, found when GmCfg.isOpenAI is
    /// on; Vector3.zero when none is found within 1000.
    /// </summary>
    public Vector3 nearBigLightPos;

    /// <summary>
    /// Runs three timed jobs: a grid rescan every CHECK_LIGHT_TIME, a pass over existing lights for
    /// visibility, eating and nearest big light, and an eat flush every snakeEatMinTime.
    /// </summary>
    private void CheckLight()
    {
        if (WatchManager.Instance.IsFreeView) return;
        isNeedLightEffect = SettingCfg.GetSwitchState("LightEffect");
        eatTime += World.logicFrameTime;
        lastCheckLightTime += World.logicFrameTime;
        lastCheckLightEatTime += World.logicFrameTime;

        // For each non-empty cell near the local snake, lights that are on screen and not yet
        // entities are queued; AddAoiInfo drops ids already waiting.
        if (lastCheckLightEatTime >= CHECK_LIGHT_TIME)      // 获取所有地图光块数据并判断是否进入显示范围
        {
            List<int> gridList = GetMyScreenGridList();
            for (int i = 0; i < gridList.Count; i++)
            {
                List<ulong> dataList = lightGridDic[gridList[i]];
                for (int j = 0; j < dataList.Count; j++)
                {
                    if (lightVoDic.ContainsKey(dataList[j]))
                    {
                        LightVo vo = lightVoDic[dataList[j]];
                        if (EntityUtils.CheckPosInScreen(vo.posX, vo.posY) && !entityList.ContainsKey(vo.id))
                        {
                            AddAoiInfo(lightVoDic[dataList[j]]);
                        }
                    }
                }
            }
            lastGridList = gridList;
            lastCheckLightEatTime = 0;
        }

        // Only AI battles remove lights that go off screen; elsewhere they stay until the server
        // removes them.
        bool checkAIRecover = World.isInAIBattle;
        float now = Time.realtimeSinceStartup;
        float nearDist = 1000f;
        nearBigLightPos = Vector3.zero;
        checkIndex = 0;
        while(checkIndex < lightIdList.Count)
        {
            light = entityList[lightIdList[checkIndex]] as EntityLight;
            if (light == null || light.Transform == null) { }
            else
            {
                light.isInScreen = EntityUtils.CheckLightInScreen(light);
                if(!light.isInScreen)
                {
                    if(checkAIRecover)
                    {
                        // Lights older than 10 seconds also leave the grid for good, while younger
                        // ones stay in the grid and can be queued again when they come back on
                        // screen.
                        EntityLeave(light.id, (now - light.vo.createTime) > 10);
                    }
                }
                else
                {
                    // The local snake gets the first chance at each light, and the other snakes
                    // are only tried if it fails; the first snake that succeeds claims the light.
                    if (!CheckLightCanEat(light, World.myself))
                    {
                        for (int s = 0; s < snakeIdList.Count; s++)
                        {
                            checkSnake = entityList[snakeIdList[s]] as EntitySnake;
                            if(CheckLightCanEat(light, checkSnake))
                            {
                                break;
                            }
                        }
                    }
                    if (GmCfg.isOpenAI && light.vo.isBig)
                    {
                        float dist = MathUtils.Distance(light.pos, World.myself.pos);
                        if (dist < nearDist)
                        {
                            nearDist = dist;
                            nearBigLightPos = light.pos;
                        }
                    }
                }
            }
            checkIndex++;
        }

        if (WatchManager.Instance.IsFreeView) return;
        // The flush runs even when nothing was eaten; CheckLightEat itself skips empty lists.
        if (eatTime >= World.cfg.snakeEatMinTime)
        {
            eatTime = 0;
            CheckLightEat(World.myself);

			if (World.isInAIBattle) 
			{
				checkIndex = 0;
				while (checkIndex < snakeIdList.Count)
				{
					checkSnake = entityList[snakeIdList[checkIndex]] as EntitySnake;
					CheckLightEat(checkSnake);
					checkIndex++;
				}
            }
        }
    }

    /// <summary>
    /// Only the local snake can collect stamps.
    /// </summary>
    private void CheckStamp()
    {
        checkIndex = 0;
        for (; checkIndex < stampIdList.Count; checkIndex++)
        {
            checkStamp = entityList[stampIdList[checkIndex]] as EntityStamp;
            CheckStampCanEat(checkStamp, World.myself);
        }
    }
    private float refreshLightTime;
    /// <summary>
    /// Every aiRefreshLightTime, when total little lights drop below aiMinLightNum, requests enough
    /// to reach aiMaxLightNum; for example, min 100, max 150 and total 90 request 60.
    /// </summary>
    private void CheckAIRefreshLight()
    {
        refreshLightTime += World.logicFrameTime;
        if (refreshLightTime > World.cfg.aiRefreshLightTime)
        {
            refreshLightTime = 0;

            if (totalLittleLightCount < World.cfg.aiMinLightNum)
            {
                int needLightNum = World.cfg.aiMaxLightNum - totalLittleLightCount;
                for (int i = 0; i < needLightNum; i++)
                {
                    Singleton<RobotManager>.Instance.AddSmallLight();
                }
            }
        }
    }

    /// <summary>
    /// A light can be eaten when it is within eatLightRadius of the snake head and inside the
    /// snake's eating triangle; lights leaving, already eaten or not loaded are skipped.
    /// </summary>
    private bool CheckLightCanEat(EntityLight light, EntitySnake snake)
    {
        if (light.isLeaveWorld || light.isBeEated || !light.isLoadedRes) return false;
        checkDist = MathUtils.Distance(snake.pos, light.pos);
		if (checkDist <= snake.eatLightRadius && MathUtils.IsInTriangle(light.pos, 
			snake.eatLightPoint0, snake.eatLightPoint1, snake.eatLightPoint2))
        {
			// Starts the light moving toward this snake; the check only starts the move.
			light.MoveToTarget(snake);
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Same test as CheckLightCanEat but reads the stamp's Transform position, so it also guards
    /// against a missing snake, controller or Transform.
    /// </summary>
    private bool CheckStampCanEat(EntityStamp stamp, EntitySnake snake)
    {
        if (snake == null || snake.controller == null || 
            stamp == null || stamp.Transform == null || stamp.isLeaveWorld || stamp.isBeEated || !stamp.isLoadedRes) return false;
        checkDist = MathUtils.Distance(snake.pos, stamp.Transform.position);
        if (checkDist <= snake.eatLightRadius && MathUtils.IsInTriangle(stamp.Transform.position,
            snake.eatLightPoint0, snake.eatLightPoint1, snake.eatLightPoint2))
        {
            stamp.MoveToTarget(snake);
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Sends the snake's eaten light ids to the server outside AI battles; the list is cleared in
    /// every case so ids are never sent twice.
    /// </summary>
    private void CheckLightEat(EntitySnake snake)
    {
        if (snake.eatLightList.Count > 0)
        {
			if (!World.isInAIBattle) 
			{
                Singleton<FightControl>.Instance.Send1406_SnakeEat(snake.id, snake.eatLightList);
			}
			snake.eatLightList.Clear();
        }
    }
    #endregion

    // 加入视野列表
    public void AddAoiInfo(PSnake obj)
    {
        aoiInfoList.Enqueue(obj);
    }

    /// <summary>
    /// The id set keeps a light from being queued twice while it waits; the set entry is removed
    /// when UpdateLogic dequeues it.
    /// </summary>
    public void AddAoiInfo(LightVo light)
    {
        if (light.isBig)
        {
            if (!aoiBigLightIdSet.Contains(light.id))
            {
                aoiBigLightList.Enqueue(light);
                aoiBigLightIdSet.Add(light.id);
            }
        }
        else
        {
            if (!aoiLittleLightIdSet.Contains(light.id))
            {
                aoiLittleLightList.Enqueue(light);
                aoiLittleLightIdSet.Add(light.id);
            }
        }
    }
    // 视野之外区域操作
    // 添加光点
    public void AddLight(LightVo light)
    {
        LightGridAddLight(light);
    }

    // 移除光点
    public void RemoveLightId(ulong id)
    {
        aoiLightLeaveIdList.Enqueue(id);
    }

    /// <summary>
    /// Cycles through 101 to 107: when it holds 107, that value is used and the next call uses 101.
    /// </summary>
    private int littleLightId = 101;
    public void AddLight(PLittleLight light)
    {
        if (WatchManager.Instance.IsFreeView) return;
        
        int gridId = littleLightId++;
        if (littleLightId > 107) littleLightId = 101;

        // Seeding with the light id makes the offset repeatable, so the same id always gets the
        // same jitter of up to 0.8 in each axis. It also reseeds Unity's shared random generator
        // for all later Random calls.
        UnityEngine.Random.seed = (int)light.id;
        float x = light.x + UnityEngine.Random.Range(-0.8f, 0.8f);
        float y = light.y + UnityEngine.Random.Range(-0.8f, 0.8f);
        // The creation time is real time only in AI battles, so the 10-second age rule in
        // CheckLight only sees real ages there.
        float now = World.isInAIBattle ? Time.realtimeSinceStartup : 0f;
        LightVo vo = LightVoPools.Instance.GetLightVo(light.id, 0, gridId, 0, 0, false, x, y, now);
        AddLight(vo);
    }

    /// <summary>
    /// The type field packs bits: bits 4 to 6 hold the big type and bit 7 the light type; for
    /// example, type 144 gives (144&gt;&gt;4)&amp;7 = 1 and (144&gt;&gt;7)&amp;1 = 1. Coordinates
    /// arrive in hundredths, so 12345 becomes 123.45.
    /// </summary>
    public void AddLight(PBigLight light)
    {
        int color = light.color;                        // 颜色1-8
        int bigType = (light.type >> 4) & 0x7;          // 100大光
        int lightType = (light.type >> 7) & 0x1;        // 转化1，掉落0
        float x = light.x / 100f;
        float y = light.y / 100f;
        float now = World.isInAIBattle ? Time.realtimeSinceStartup : 0f;
        LightVo vo = LightVoPools.Instance.GetLightVo(light.id, 0, color, lightType, bigType, true, x, y, now);
        AddLight(vo);
    }

    // 创建蛇实体
    public void EntityAdd(PSnake obj)
    {
        // The old entity leaves first; its own leave counter rises and falls again, so it does not
        // block the new one.
        if (entityList.ContainsKey((ulong)obj.id))
        {
            EntityLeave(obj.id);
        }
        // 正在移除中
        if(leaveCountDic.ContainsKey((ulong)obj.id) && leaveCountDic[(ulong)obj.id] > 0)
        {
            leaveCountDic[(ulong)obj.id] = leaveCountDic[(ulong)obj.id] - 1;
        }
        else
        {
            EntitySnake entity = SnakePools.Instance.GetSnake();
            entity.id = obj.id;
            entity.sceneId = obj.id;
            entity.name = obj.name;
            entity.achieveId = (int)obj.achieve_id;
            entity.achieveLvl = obj.achieve_lvl;
            entity.location = obj.location;
            entity.posX = obj.x / 100f;
            entity.posY = obj.y / 100f;
            entity.firstNodeList = obj.nodes;
            // Face arrives scaled by 100 and is cut to an integer; 9050 becomes 90.
            entity.face = (int)(obj.face / 100f);
            entity.cfgId = (int)obj.res_id;
            entity.wearId = (int)obj.tire_id;
            entity.wingId = (int)obj.wing;
            entity.speedEffectId = (int)obj.sc_speed_id;
            entity.realNodeNum = obj.real_length;
            entity.currNodeNum = obj.curr_length;
            entity.destNodeNum = obj.curr_length;
            entity.statLength = (uint)obj.length;
            entity.camp = obj.team_id;
            // The sorting layer comes from the recycled pool and is handed back in EntityLeave.
            entity.sso = GetUnuseLayer((int)entity.camp);
            entity.Protected(obj.protect_sec);
            entity.isSpeedUp = obj.state == 1;
            entity.isFamilyWarTeamLeader = obj.leader_flag == 1;
            entity.speed = World.cfg.SnakeSpeed(entity.isSpeedUp, entity.isFamilyWarTeamLeader);
            EntityAdd(entity);
        }
    }

    // 创建光点实体
    public void EntityAdd(LightVo obj)
    {
        if(obj.isBig)
        {
            // Returns without creating when the matching count is already above its cap.
            if (bigLightCount > MAX_BIG_LIGHT_NUM) return;
        }
        else
        {
            if (littleLightCount > MAX_LITTIE_LIGHT_NUM) return;
        }
        
        if (entityList.ContainsKey(obj.id))
        {
            EntityLeave(obj.id);
        }
        if (leaveCountDic.ContainsKey(obj.id) && leaveCountDic[obj.id] > 0)
        {
            leaveCountDic[obj.id] = leaveCountDic[obj.id] - 1;
        }
        else
        {
            EntityLight entity= LightPools.Instance.GetLight();
            entity.vo = obj;
            entity.id = obj.id;
            entity.cfgId = obj.cfgId;
            entity.posX = obj.posX;
            entity.posY = obj.posY;
            entity.Pos();
            EntityAdd(entity);
        }
    }

    /// <summary>
    /// 创建一个实体, 注意不能重复创建实体
    /// 如果重新创建实体，则会先移除一个旧的实体
    /// </summary>
    /// <param name="entity"></param>
    public void EntityAdd(EntityParent entity)
    {
		// An entity with no config id is logged and never added.
		if (entity.cfgId <= 0) 
		{
			OutLog.Error (this, "EntityAdd ERROR:cfgId=" + entity.cfgId + ",type=" + entity.type +",id="+entity.id);
			return;
		}

        // In this overload an id already in entityList is ignored; the PSnake and LightVo
        // overloads remove the old entity first.
        if (!entityList.ContainsKey(entity.id))
        {
            switch (entity.type)
            {
                // The local snake is stored under its sceneId and not added to snakeIdList, so
                // loops over other snakes never visit it.
                case EntityType.Myself:
                    ++playerCount;
                    entityList[entity.sceneId] = entity;
                    break;
                case EntityType.Snake:
                case EntityType.Robot:
                    ++playerCount;
                    entityList[entity.id] = entity;
                    snakeIdList.Add(entity.id);
                    break;
                case EntityType.Light:
                    entityList[entity.id] = entity;
                    lightIdList.Add(entity.id);
                    if ((entity as EntityLight).vo.isBig) ++bigLightCount;
                    else ++littleLightCount;
                    break;
                case EntityType.Stamp:
                    entityList[entity.id] = entity;
                    stampIdList.Add(entity.id);
                    break;
            }
            // EnterWorld only runs for a newly stored entity.
            entity.EnterWorld();
        }
    }

    /// <summary>
    /// 移除一个实体
    /// </summary>
    /// <param name="id"></param>
	public void EntityLeave(ulong id, bool lightRemoveFromGrid = false)
    {
		if (lightRemoveFromGrid) LightGridRemoveLight (id);
        // The counter rises first and only falls again once an entity is actually removed, so a
        // leave for an unknown id remains pending and cancels the next add.
        if (leaveCountDic.ContainsKey(id)) leaveCountDic[id] = leaveCountDic[id] + 1;
        else leaveCountDic[id] = 1;

        BillboardManager.Instance.RemoveBillboard(id);
        if (entityList.ContainsKey(id))
        {
            EntityParent entity = entityList[id];
            switch (entity.type)
            {
                // The local snake is never removed here; it only goes to RobotLeave, and its
                // counter stays raised by one.
                case EntityType.Myself:
                    RobotManager.Instance.RobotLeave(entity as EntitySnake);
                    return;
                case EntityType.Snake:
                case EntityType.Robot:
                    --playerCount;
                    if (playerCount < 0) playerCount = 0;
                    snakeIdList.Remove(entity.id);
                    // The snake's sorting layer goes back to the pool for the next created snake.
                    SetUnuseLayer((int)entity.camp, (entity as EntitySnake).sso);
                    break;
                case EntityType.Light:
                    lightIdList.Remove(entity.id);
                    RobotManager.Instance.RecycleLightId(entity.id);
                    if ((entity as EntityLight).vo.isBig)
                    {
                        --bigLightCount;
                        if (bigLightCount < 0) bigLightCount = 0;
                    }
                    else
                    {
                        --littleLightCount;
                        if (littleLightCount < 0) littleLightCount = 0;
                    }
                    break;
                case EntityType.Stamp:
                    stampIdList.Remove(entity.id);
                    break;
            }
            // LeaveWorld runs while the entity is still in entityList.
            entity.LeaveWorld();
            entityList.Remove(id);
            leaveCountDic[id] = leaveCountDic[id] - 1;
            // Robots are also handed to RobotLeave after removal from the scene.
            if (entity.type == EntityType.Robot)
            {
                RobotManager.Instance.RobotLeave(entity as EntitySnake);
            }
        }
    }

    // 修正时间
    public void EntityMoveByCheck(ulong id, Vector3 checkPos, int destFace)
    {
        EntitySnake entity = GetEntity<EntitySnake>(id);
        if (entity == null) return;

        entity.MoveByCheck(checkPos, destFace);
    }

    // 玩家死亡
    public void PlayerDead(ulong id)
    {
        EntitySnake entity = GetEntity<EntitySnake>(id);
        if (entity == null) return;

        entity.Dead();

        if (entity.isInScreen)
        {
            EffectManager.Instance.PlayCollideEffect(GetDeadPos(entity));
        }
    }

    // 获取死亡位置
    private Vector3 GetDeadPos(EntitySnake entity)
    {
        Vector3 pos = entity.pos;
        Vector3 offset = Vector3.zero;
        offset.x = pos.x + entity.headRadius * 1.2f * MathUtils.Cos(entity.controller.currFace);
        offset.y = pos.y + entity.headRadius * 1.2f * MathUtils.Sin(entity.controller.currFace);
        return offset;
    }

    // 玩家死亡后开始移动到死亡位置
    public void PlayerMoveToDeadPos(ulong id, Vector3 pos)
    {
        EntitySnake entity = GetEntity<EntitySnake>(id);
        if (entity == null) return;

        entity.MoveToDeadPos(pos);
    }

    // 玩家开始或停止加速
    public void PlayerSpeedUp(ulong id, bool isUp)
    {
        EntitySnake entity = GetEntity<EntitySnake>(id);
        if (entity == null) return;

        entity.isSpeedUp = isUp;
        if (EntityUtils.IsMyself(entity))
        {
            MainView.Instance.PlaySpeedUpSound(isUp);
        }
    }

    // 玩家传送
    public void PlayerTeleport(ulong id, float x, float y, int face)
    {
        EntitySnake entity = GetEntity<EntitySnake>(id);
        if (entity == null) return;

        entity.face = face;
        entity.Pos(x,y);
    }


    // 玩家数值更新
    public void EntityAttrUpdate(ulong id, uint statLength, uint realNodeNum, uint currNodeNum)
    {
        EntitySnake entity = GetEntity<EntitySnake>(id);
        if (entity == null) return;

        entity.statLength = statLength;
        entity.realNodeNum = realNodeNum;
        entity.destNodeNum = currNodeNum;
    }

    private bool isUpload1203 = false;
    /// <summary>
    /// Clears the scene except the local snake, loads map data, resets flags and views, then loads
    /// the level; LoadMapCallback finishes the setup.
    /// </summary>
    public void LoadMap(int mapId)
    {
        OutLog.UploadEventCode("6480");
        Action progress = null;
        startLoadMapTime = Time.realtimeSinceStartup;
        RemoveAllEntityButMyself();
        UpdateMapInfo(mapId);
        IsSceneLoaded = false;
        isCheckClosing = false;
        World.myCollidedSnakeId = 0;
        World.isRoomTimeout = false;
		FPS.Instance.canDynamicChange = false;

        ViewManager.CloseAllView();
        BackgroundView.Instance.OpenView();
        LoadingView.Instance.OpenView();
        World.myself.canStartMove = false;
        NetManager.Instance.canCheckBgp = false;
        
		if (AppStart.UseAssetbundle) 
		{
			// 加载地图
			AssetManager.Instance.LoadSceneLevel (mapId, LoadMapCallback);
		} 
		else 
		{
            // Without asset bundles, the level is loaded by the map id as its name, and the
            // callback is scheduled on a 500 ms timer with a loop count of 0.
            UnityEngine.Application.LoadLevel(mapId.ToString());
			int progressTime = 500;
			int progressLoop = 0;
            if (progress == null) progress = () =>
            {
                LoadMapCallback(null);
            };
			TimerHeap.AddTimer((uint)progressTime, progressLoop, progress);
        }
    }

    // 离开地图
    public void LeaveMap()
    {
        foreach (List<ulong> list in lightGridDic.Values)
		{
			ListPool<ulong>.Release(list);
		}
        lightGridDic.Clear();
    }


    // 更新地图配置(需要重设外部表现)
    private void UpdateMapInfo(int mapId)
    {
        this.mapId = mapId;
        tmap = TData<TMap>.GetData(mapId);
        RobotManager.Instance.InitMapInfo(tmap);
        TDataController.Instance.UpdateCfg(tmap.client);

        if (MainCamera.Instance != null) MainCamera.Instance.UpdateMapBound();

        lightVoDic.Clear(); 

        totalLittleLightCount = 0;

        // 光点分块
        minMapX = Instance.tmap.minMapX;
        maxMapX = Instance.tmap.maxMapX;
        minMapY = Instance.tmap.minMapY;
        maxMapY = Instance.tmap.maxMapY;
        // One extra cell is added so the maximum edge still has a cell; bounds -50 to 50 give
        // (int)(100/4)+1 = 26 cells.
        lightGridCountX = (int)((maxMapX - minMapX) / LIGHT_GRID_LEN) + 1;
        lightGridCountY = (int)((maxMapY - minMapY) / LIGHT_GRID_LEN) + 1;
        int capacity = lightGridCountX * lightGridCountY;
        lightGridDic = new Dictionary<int, List<ulong>>(200);
    }

    /// <summary>
    /// Finds both background objects and, for map type 6, attaches TeamPoint with ids 1 to 3 to
    /// Sphere1 to Sphere3. A failure here is only logged, so the scene is still marked loaded.
    /// </summary>
    private void LoadMapCallback(GameObject obj)
    {
        try
        {
            dm01 = GameObject.Find(mapId.ToString()).transform.Find("dm01");
            dm02 = GameObject.Find(mapId.ToString()).transform.Find("dm02");

            if (tmap.type == 6)
            {
                for (int i = 1; i <= 3; i++)
                {
                    GameObject obj1 = GameObject.Find(mapId.ToString()).transform.Find("Sphere" + i).gameObject;
                    TeamPoint point = obj1.AddComponent<TeamPoint>();
                    point.SetID(i);
                }
            }
        }
        catch (Exception ex)
        {
            OutLog.Error(null, "LoadMapCallback ERROR:ex=" + ex.Message);
        }

        UpdateTheme(SettingCfg.theme);
        IsSceneLoaded = true;
		World.isInBattle = true;
        SettingView.Instance.CloseView();
        ConfirmView.Instance.CloseView();
		if (World.isInAIBattle)
        {
			RobotManager.Instance.Init();
        }
        BillboardManager.Instance.PreloadRes();
        // Tries to close the loading screen right away; CheckLoadingView retries later if the
        // conditions are not yet met.
        LoadedMapCheckCloseLoadingView();
    }

    /// <summary>
    /// Makes the closing sequence start only once per LoadMap, which resets it.
    /// </summary>
    bool isCheckClosing = false;
    private float checkLoadingTime;
    /// <summary>
    /// Retries the loading-screen check every 0.3 seconds of logic time.
    /// </summary>
    public void CheckLoadingView()
    {
        checkLoadingTime += World.logicFrameTime;
        if (checkLoadingTime > 0.3f)
        {
            checkLoadingTime = 0;
            LoadedMapCheckCloseLoadingView();
        }
    }

    private float startLoadMapTime;
    /// <summary>
    /// Closes the loading screen only when it is open after login, the local snake's resources are
    /// loaded, the scene is loaded and no snakes are still queued.
    /// </summary>
    public void LoadedMapCheckCloseLoadingView()
    {
        if (!LoadingView.Instance.isOpened || !LoadingView.Instance.isLogin) return;
        if (World.myself.isLoadedRes && IsSceneLoaded && aoiInfoList.Count <= 0  && !isCheckClosing)
        {
            isCheckClosing = true;
            // After the main view loads, the camera is created, and once the music is preloaded
            // the UI switches to the battle view.
            Action resetMyself = () =>
            {
                LoadMainCamera();
                // 进入场景，全部初始化完成
                SoundManager.PreloadMusic(240002, () => 
                {
                    LoginView.Instance.CloseView();
                    LoadingView.Instance.CloseView();
                    ViewManager.CloseAllView();
                    MainView.Instance.OpenView();
                    SoundManager.PlayMusic(240002);
                    World.startABattleTime = Time.realtimeSinceStartup;
                    StatManager.Instance.StatDelay();
                    StatManager.Instance.UpdateMissData();
                    OutLog.UploadApmCode("50", "");
                    // Dynamic FPS changes are re-enabled after 10 seconds and the BGP check after
                    // 60 seconds.
                    TimerHeap.AddTimer(10 * 1000, 0, () =>
                    {
						FPS.Instance.canDynamicChange = true;
                    });
                    TimerHeap.AddTimer(60 * 1000, 0, () =>
                    {
                        NetManager.Instance.canCheckBgp = true;
                    });

                    NewTeach();
                    CheckUpload1203();
                    CheckWatchDead();
                    ChatManager.Instance.OpenOrCloseMsg(false);
                });
            };
            MainView.Instance.LoadView(resetMyself);
        }
    }

    /// <summary>
    /// When watching a snake that is already dead on entry, shows a notice that stays open.
    /// </summary>
    private void CheckWatchDead()
    {
        if(World.myself.isDead && WatchManager.Instance.IsWatching)
        {
            NotifyView.Instance.ShowMiddleDontClose("您观战的虫虫撞车了");
        }
    }

    /// <summary>
    /// True once every queued snake has been created.
    /// </summary>
    public bool IsInitedAllSnake()
    {
        return aoiInfoList.Count <= 0;
    }

    /// <summary>
    /// Spectators set up the watched snake's nodes (unless in free view) and enter; players who
    /// need teaching get the teach view instead; everyone else enters directly.
    /// </summary>
    private void NewTeach()
    {
        if (WatchManager.Instance.IsWatching)
        {
            if (!WatchManager.Instance.IsFreeView)
            {
                World.myself.controller.InitNode(new Vector3(World.myself.posX, World.myself.posY, 0), World.myself.firstNodeList);
            }
            EventDispatcher.TriggerEvent(GameEvent.Scene_Enter);
        }
        else if (NeedNewTeach()) TeachView.Instance.OpenView();
        else
        {
            MyselfEnterScene();
        }
    }

    /// <summary>
    /// Team mode teaches whenever its flag is set; free and AI modes teach only a new account on a
    /// new device that has not had the free teach.
    /// </summary>
    private bool NeedNewTeach()
    {
        if (FightModel.Instance.mode == FightMode.Team && SettingCfg.teamTeach) return true;
        else return (FightModel.Instance.mode == FightMode.Free || FightModel.Instance.mode == FightMode.AI) && World.isNewAccount && World.isNewDevice && !SettingCfg.isFreeTeach;
    }

    /// <summary>
    /// Builds the local snake's body from its spawn position and first node list, then fires the
    /// scene-enter event.
    /// </summary>
    public void MyselfEnterScene()
    {
        World.myself.controller.InitNode(new Vector3(World.myself.posX, World.myself.posY, 0), World.myself.firstNodeList);
        EventDispatcher.TriggerEvent(GameEvent.Scene_Enter);
    }

    /// <summary>
    /// Reports a load that took over 10 seconds, at most once for the lifetime of this manager,
    /// since nothing shown resets the flag.
    /// </summary>
    private void CheckUpload1203()
    {
        float dt = Time.realtimeSinceStartup - startLoadMapTime;
        if (dt > 10f && !isUpload1203)
        {
            isUpload1203 = true;
            OutLog.UploadApmCode("1206", string.Format("mapId={0},time={1}s", mapId, (int)dt));
        }
    }

    private bool hasLoadMainCamera = false;
    /// <summary>
    /// Creates the main camera once and links it to the billboard manager.
    /// </summary>
    private void LoadMainCamera()
    {
        if (hasLoadMainCamera) return;

        hasLoadMainCamera = true;
        GameObject obj = ResManager.Instance.Load("Default/Main_Camera") as GameObject;
        GameObject cameraObj = UnityEngine.Object.Instantiate(obj) as GameObject;
        cameraObj.name = "camera_main";
        cameraObj.AddComponent<MainCamera>();

        cameraObj.transform.parent = World.driver;
        cameraObj.SetActive(true);
        BillboardManager.Instance.RelatedCamera = cameraObj.GetComponent<Camera>();
		BillboardManager.Instance.RelatedCamera.nearClipPlane = -165f;
    }

    // 根据id获取实体
    public EntityParent GetEntity(ulong id)
    {
        if (entityList.ContainsKey(id)) return entityList[id];
        else return null;
    }
    // 根据id获取实体
    public T GetEntity<T>(ulong id) where T : EntityParent
    {
        return GetEntity(id) as T;
    }

    #region 移除玩家
    /// <summary>
    /// Clears the grid and queues first so the removals below do no grid work. Keys are copied
    /// because EntityLeave changes the dictionary, which would break a live enumeration.
    /// </summary>
    public void RemoveAllEntityButMyself()
	{
        List<ulong> removeList = new List<ulong>();
        lightGridDic.Clear();
        lightVoDic.Clear();
		aoiBigLightList.Clear ();
        aoiBigLightIdSet.Clear();
		aoiLittleLightList.Clear ();
        aoiLittleLightIdSet.Clear();
		aoiLightLeaveIdList.Clear ();
        foreach (ulong id in entityList.Keys)
		{
            removeList.Add(id);
		}
        foreach(ulong id in removeList)
        {
            if (id != World.myself.sceneId)
            {
				EntityLeave(id);
            }
        }
        // Resets counters to zero, including playerCount, although the local snake stays, and
        // forgets pending leaves.
        ClearCount();
    }

    /// <summary>
    /// Drops local-snake entries directly, without LeaveWorld or billboard and layer handling.
    /// </summary>
    public void RemoveOldMyself()
    {
        List<ulong> removeList = new List<ulong>();
        foreach (ulong id in entityList.Keys)
        {
            removeList.Add(id);
        }
        foreach (ulong id in removeList)
        {
            EntitySnake snake = GetEntity<EntitySnake>(id);
            if (snake != null && snake.type == EntityType.Myself)
            {
                playerCount--;
                snakeIdList.Remove(id);
                entityList.Remove(id);
            }
        }
    }

    /// <summary>
    /// Resets queues, pending leave counters and all counts, and removes other billboards.
    /// </summary>
    public void ClearCount()
	{
		aoiBigLightList.Clear ();
        aoiBigLightIdSet.Clear();
		aoiLittleLightList.Clear ();
        aoiLittleLightIdSet.Clear();
		aoiLightLeaveIdList.Clear ();
		leaveCountDic.Clear();
		bigLightCount = 0;
		littleLightCount = 0;
        totalLittleLightCount = 0;
		playerCount = 0;
		BillboardManager.Instance.RemoveAllOther();
    }
    #endregion

    private List<Vector3> posList = new List<Vector3>();
    /// <summary>
    /// Collects positions of Snake-type entities only, leaving out robots and the local snake; the
    /// same list is returned each call and refilled next time.
    /// </summary>
    public List<Vector3> GetSnakePosList()
    {
        posList.Clear();
        foreach(EntityParent entity in entityList.Values)
        {
            if(entity.type == EntityType.Snake)
            {
                posList.Add(entity.pos);
            }
        }
        return posList;
    }

    #region 场景层级管理
    private Dictionary<int, HashSet<int>> teamLayer = new Dictionary<int, HashSet<int>>();
    private Queue<SpriteSortingOrder> layerQueue = new Queue<SpriteSortingOrder>();
    /// <summary>
    /// layerIndex is raised before use, so the first newly made layer uses index 2: wear 32700-200
    /// = 32500, shine 22700-600 = 22100 and body -7500-600 = -8100.
    /// </summary>
    public static int bodyStep = 300;
    public static int wearStep = 100;

    public static int bodyLayer = -7500;
    public static int wearLayer = 32700;
    public static int shineLayer = 22700;

    private int layerIndex = 1;
    /// <summary>
    /// Restarts layer numbering and discards recycled layers.
    /// </summary>
    public void ResetLayer()
    {
        layerIndex = 1;
        layerQueue.Clear();
    }

    /// <summary>
    /// Fixed top layers for the local snake, above every value GetUnuseLayer creates.
    /// </summary>
    public SpriteSortingOrder GetMyLayer()
    {
        return new SpriteSortingOrder()
        {
            wearOrderIndex = wearLayer,
            shineOrderIndex = shineLayer,
            bodyOrderIndex = bodyLayer
        };
    }

    /// <summary>
    /// Reuses a returned layer first, in FIFO order, and makes a new lower one only when none is
    /// free; team is not used.
    /// </summary>
    public SpriteSortingOrder GetUnuseLayer(int team)
    {
        if (layerQueue.Count <= 0)
        {
            layerIndex++;
            return new SpriteSortingOrder()
            {
                wearOrderIndex = wearLayer - layerIndex * wearStep,
                shineOrderIndex = shineLayer - layerIndex * bodyStep,
                bodyOrderIndex = bodyLayer - layerIndex * bodyStep
            };
        }
        return layerQueue.Dequeue();
    }

    private void SetUnuseLayer(int team, SpriteSortingOrder sso)
    {
        layerQueue.Enqueue(sso);
    }

    #endregion

    /// <summary>
    /// Reused result list for GetMyScreenGridList.
    /// </summary>
    private List<int> myGridlist = new List<int>(200);

    public bool ContainInScene(ulong id)
    {
        return entityList.ContainsKey(id);
    }

    /// <summary>
    /// True for any id that has ever had a leave counter, even if the count is back to zero.
    /// </summary>
    public bool ContainInLeave(ulong id)
    {
        return leaveCountDic.ContainsKey(id);
    }

    /// <summary>
    /// True for an id with a pending leave or an id never seen; false only when a counter exists at
    /// zero.
    /// </summary>
    public bool IsLeave(ulong id)
    {
        if(leaveCountDic.ContainsKey(id)) return leaveCountDic[id] > 0;
        else return true;
    }

    /// <summary>
    /// Switches to AI mode, logs the event and loads the AI map.
    /// </summary>
    public void EnterAIMap()
    {
        FightModel.Instance.mode = FightMode.AI;
        OutLog.UploadEventCode("6450");
        LoadMap(110004);
    }

    /// <summary>
    /// Switches the background for the chosen theme and swaps the light shader, then lets every
    /// light refresh its theme.
    /// </summary>
    public void UpdateTheme(ThemeType theme)
    {
        switch (theme)
        {
            case ThemeType.Classic:
                if (dm01 != null) dm01.gameObject.SetActive(true);
                if (dm02 != null) dm02.gameObject.SetActive(false);
                break;
            case ThemeType.Youth:
                if (dm01 != null) dm01.gameObject.SetActive(false);
                if (dm02 != null) dm02.gameObject.SetActive(true);
                break;
        }

        if (LightController.defaultMaterial != null)
        {
			if (SettingCfg.theme == ThemeType.Classic && !World.IsDJVersion()) 
			{
                LightController.defaultMaterial.shader = ShaderManager.Instance.GetShader("Mobile/Particles/Additive");
			}
			else 
			{
				LightController.defaultMaterial.shader = ShaderManager.Instance.GetShader("Mobile/Particles/Alpha Blended");
			}
            for(int i = 0; i < lightIdList.Count; i++)
            {
                light = entityList[lightIdList[i]] as EntityLight;
                light.controller.UpdateTheme();
            }
        }
        MapBgManager.Instance.CheckActive();
    }

    #region 光点分块
    // 根据位置获取格子ID
    private int GetLightGridId(Vector3 pos)
    {
        return GetLightGridId(pos.x, pos.y);
    }
    // 根据位置获取格子ID
    private int GetLightGridId(float posX, float posY)
    {
        int x = (int)((posX - minMapX) / LIGHT_GRID_LEN);
        int y = (int)((maxMapY - posY) / LIGHT_GRID_LEN);
        return GetLightGridId(x,y);
    }
    // 根据位置获取格子ID
    private int GetLightGridId(int x, int y)
    {
        return y * lightGridCountX + x;
    }
    // 客户端随机产生新光点
    private void LightGridAddLight(LightVo light)
    {
        // With lights hidden, new lights are never registered, so none can appear.
        if (GmCfg.isHideLight) return;

        int gridId = GetLightGridId(light.posX, light.posY);
        light.gridId = gridId;

        if (!light.isBig) totalLittleLightCount++;
        // A cell's list is taken from the pool the first time a light falls in it.
        if (!lightGridDic.ContainsKey(gridId))
        {
            lightGridDic[gridId] = ListPool<ulong>.Claim();  
        }
        lightGridDic[gridId].Add(light.id);
        lightVoDic[light.id] = light;
    }

    public int GetLightGridNum()
    {
        return lightGridDic.Keys.Count;
    }

    // 移除光点
    private void LightGridRemoveLight(ulong lightId)
    {
        if (!lightVoDic.ContainsKey(lightId)) return;
        LightVo info = lightVoDic[lightId];
        if (!info.isBig) totalLittleLightCount--;
        int gridId = info.gridId ;
        if (lightGridDic.ContainsKey(gridId))
        {
            lightGridDic[gridId].Remove(lightId);
            if (lightGridDic[gridId].Count <= 0)
            {
                ListPool<ulong>.Release(lightGridDic[gridId]);
                lightGridDic.Remove(gridId);
            }
        }
        lightVoDic.Remove(lightId);
    }

    /// <summary>
    /// Scans every cell list, so the cost grows with the number of registered lights.
    /// </summary>
    private bool isExistInLightGrid(ulong id)
    {
        foreach(List<ulong> list in lightGridDic.Values)
        {
            if (list.Contains(id)) return true;
        }
        return false;
    }
    
    /// <summary>
    /// Collects light data from the 3 by 3 block of cells around pos into a new list on each call.
    /// </summary>
    private List<LightVo> GetNineGridLightList(Vector3 pos)
    {
        List<LightVo> list = new List<LightVo>(50);
        int posX = (int)((pos.x - minMapX) / LIGHT_GRID_LEN);
        int posY = (int)((maxMapY - pos.y) / LIGHT_GRID_LEN);
        int xOffset = 1;
        int yOffset = 1;
        for (int y = posY - yOffset; y <= posY + yOffset; y++)
        {
            for (int x = posX - xOffset; x <= posX + xOffset; x++)
            {
                if (x >= 0 && x <= lightGridCountX && y >= 0 && y < lightGridCountY)
                {
                    int gridId = GetLightGridId(x, y);
                    if (lightGridDic.ContainsKey(gridId))
                    {
                        for(int i = 0; i < lightGridDic[gridId].Count; i++)
                        {
                            list.Add(lightVoDic[lightGridDic[gridId][i]]);
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Lists non-empty cells around the local head, with half-widths taken from the camera's
    /// lower-left bounds; for example, 10 units to the left edge gives 2 columns each side, and 7
    /// units to the bottom edge gives 1+1 = 2 rows each side.
    /// </summary>
    private List<int> GetMyScreenGridList()
	{
        myGridlist.Clear();
        if (World.myself == null || World.myself.head == null) return myGridlist;

		Vector3 pos = World.myself.pos;
        int posX = (int)((pos.x - minMapX) / LIGHT_GRID_LEN);                               // 获取我显示的格子列表
        int posY = (int)((maxMapY - pos.y) / LIGHT_GRID_LEN);
        int xOffset = (int)((pos.x - World.mainCameraScreenMinX) / LIGHT_GRID_LEN) ;        // 玩家视野多1个格子
        int yOffset = (int)((pos.y - World.mainCameraScreenMinY) / LIGHT_GRID_LEN) + 1;
        for (int y = posY - yOffset; y <= posY + yOffset; y++)
        {
            for (int x = posX - xOffset; x <= posX + xOffset; x++)
            {
                if (x >= 0 && x <= lightGridCountX && y >= 0 && y < lightGridCountY)
                {
                    int gridId = GetLightGridId(x, y);
                    if (lightGridDic.ContainsKey(gridId)) myGridlist.Add(gridId);
                }
            }
        }
        return myGridlist;
    }

    // 格子是否在我的视野中
    private bool IsGridInMyScreen(int key)
    {
        int x = key % lightGridCountX;
        int y = Mathf.CeilToInt(key * 1.0f / lightGridCountX);
        float posX = minMapX + x * LIGHT_GRID_LEN;
        float posY = maxMapY - y * LIGHT_GRID_LEN;
        return posX >= World.mainCameraScreenMinX && posX <= World.mainCameraScreenMaxX 
            && posY <= World.mainCameraScreenMaxY && posY >= World.mainCameraScreenMinY;
    }

    /// <summary>
    /// Counts little lights by scanning the grid, for comparison with totalLittleLightCount.
    /// </summary>
    public int GetLightGridDicCount()
    {
        int count = 0;
        foreach (List<ulong> list in lightGridDic.Values)
        {
            foreach (ulong id in list)
            {
                if (lightVoDic.ContainsKey(id) && !lightVoDic[id].isBig) count++; 
            }
        }
        return count;
    }
    #endregion

    #region robot states
    /// <summary>
    /// Clears the attack flag on every snake in snakeIdList.
    /// </summary>
    public void ClearRobotAttackState()
    {
        for (int i = 0; i < snakeIdList.Count; i++)
        {
            checkSnake = entityList[snakeIdList[i]] as EntitySnake;
            if (checkSnake != null) checkSnake.isAttackType = false;
        }
    }

    /// <summary>
    /// Raises by one the first robot found at the lowest level between MIN_AI_LEVEL and
    /// MAX_AI_LEVEL-1 and returns false; returns true when no robot is below the maximum.
    /// </summary>
    public bool RobotAiLevelIncrease()
    {
        EntityRobot robot;
        for (int lvl = RobotManager.MIN_AI_LEVEL; lvl < RobotManager.MAX_AI_LEVEL; lvl++)
        {
            for (int i = 0; i < snakeIdList.Count; i++)
            {
                robot = entityList[snakeIdList[i]] as EntityRobot;
                if (robot == null) continue;
                if(robot.aiLevel == lvl)
                {
                    robot.aiLevel = robot.aiLevel + 1;
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Builds counts per AI level from 0 to MAX_AI_LEVEL, joined by slashes and followed by the
    /// attacker count; with a maximum of 2, counts 0, 2, 1 and one attacker give "0/2/1/1".
    /// </summary>
    public string GetRobotAiInfo()
    {
        int[] ats = new int[RobotManager.MAX_AI_LEVEL + 1];
        for (int i = 0; i < ats.Length; i++) { ats[i] = 0; }
        
        EntityRobot robot; int attackNum = 0;
        for (int i = 0; i < snakeIdList.Count; i++)
        {
            robot = entityList[snakeIdList[i]] as EntityRobot;
            if(robot == null) continue;
            ats[robot.aiLevel]++;
            if (robot.isAttackType) attackNum++;
        }
        var stb = new StringBuilder();
        for (int i = 0; i < ats.Length; i++)
        {
            stb.Append(ats[i]).Append("/");
        }
        stb.Append(attackNum);
        return stb.ToString();
    }

    public void SetSnakeRank(ulong id, uint rank)
    {
        EntitySnake entity = GetEntity<EntitySnake>(id);
        if (entity != null) entity.rank = rank;
    }

    /// <summary>
    /// Returns 0 for unknown ids.
    /// </summary>
    public uint GetRobotTotalKillNum(ulong id)
    {
        EntitySnake entity = GetEntity<EntitySnake>(id);
        if (entity != null) return entity.totalKillNum;
        else return 0;
    }

    /// <summary>
    /// Copies the queue to an array on each call to scan it by id.
    /// </summary>
    public bool SnakeIsInAoiInfo(ulong id)
    {
        PSnake[] snakes = aoiInfoList.ToArray();
        for(int i = 0; i < snakes.Length; i++)
        {
            if (snakes[i].id == id) return true;
        }
        return false;
    }

    /// <summary>
    /// Finds the snake whose key points, sampled every second one, come closest to the local head
    /// among snakes whose rectangle holds that head. minDist is then reduced by both radii, so it
    /// can be negative when they overlap; with no match it stays 100000 and null is returned.
    /// </summary>
    public EntitySnake GetNearSnake(out float minDist)
    {
        EntitySnake minEntity = null;
        minDist = 100000f;
        for (checkIndex = 0; checkIndex < snakeIdList.Count; checkIndex++)
        {
            checkSnake = entityList[snakeIdList[checkIndex]] as EntitySnake;
            if (checkSnake.head == null || checkSnake.controller == null || !checkSnake.CanCheckCollision()) continue;
            if (EntityUtils.CheckHeadInSnakeRect(World.myself.pos, checkSnake))
            {
                var points = checkSnake.controller.KeyPoints;
                for (int i = 0; i < points.Count; i += 2)
                {
                    float d = MathUtils.Distance(World.myself.pos, points[i]);
                    if (d < minDist)
                    {
                        minDist = d;
                        minEntity = checkSnake;
                    }
                }
            }
        }

        if (minEntity != null)
        {
            minDist = minDist - (World.myself.headRadius + minEntity.bodyRadius);
        }
        return minEntity;
    }
    #endregion
}
