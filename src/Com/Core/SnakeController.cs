// ゲーム中における操作体頭部の表示と制御を行います
using Com.Net;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DORVOZA.Common;
namespace Com.Core
{
    /// <summary>
    /// Drives the on-screen movement of one snake: a rotated head, a trail of key points that
    /// follows it, and pooled body segments laid along that trail. Server checkpoints come in
    /// through the public MoveByCheck and wait in a queue. Each frame cbUpdate ages the current
    /// target, CheckMove decides whether the head has reached it and pulls the next one through
    /// CheckNextPos, and Move turns the head toward destFace, moves it at a speed set by how far it
    /// lags behind, drags the key points after it and places the segments again. InitNode must run
    /// first, because its sprite-load callback builds the key points and sets isBodyInited, and
    /// most other methods check that flag. Dead, Relive, Protected and the glow code only change
    /// colors, alpha and flags that later frames read.
    /// </summary>
    public class SnakeController : MonoBehaviour
    {
        /// <summary>
        /// Frame-rate threshold for maxLimitSpeed: below 30 fps the head speed is capped at
        /// SAFE_SPEED (8.5) instead of MAX_SPEED (12).
        /// </summary>
        protected const float SAFE_FPS = 30;

        //安全速度
        protected const float SAFE_SPEED = 8.5f;

        //最高速度
        protected const float MAX_SPEED = 12.0f;
        //保证怪物的头部发亮闪烁
        private float headStep = blendColorStep;
        /// <summary>
        /// Brightness factor of the pulsing glow. UpdateColor bounces it between minBlendColor and
        /// 1 with headStep, and it starts in the middle of that range.
        /// </summary>
        private float headCurrent = 0.5f;
        //默认闪烁光效颜色
        public static Material defaultMaterial;
        //默认发亮的闪烁光效颜色
        public static Material blendMaterial;
        //是否为当前玩家的蛇
        public bool isMe = false;
        //当前蛇的网络数据
        public EntitySnake snake;
        //AI朝向
        public float currAiFace = -1;
        //检测点朝向
        public float destAiFace = -1;
        //蛇当前速度
        public float currSpeed = 0;
        /// <summary>
        /// The highest currSpeed seen so far. UpdateCurrSpeed only ever raises it, and nothing in
        /// this class lowers it.
        /// </summary>
        public float maxCurrSpeed = 0;
        //当前检测点的位置
        protected Vector3 checkPos = Vector3.zero;

        /// <summary>
        /// Kept equal to head.position and snake.pos whenever the head moves. MoveKeyPoints copies
        /// it into key point 0 on every frame that it runs.
        /// </summary>
        protected Vector3 currHeadPos = Vector3.zero;

        //エリアスキン間の空間の実測値
        public float bodySpace;

        //見た目上の本体(当たり判定とは別。当たり判定は今は設定してない。)間の距離
        public float skinSpace;

        //开始检测点的朝向
        public int stickFace;

        //蛇的头部朝向 发生旋转时和服务器的朝向不一样
        public float currFace;

        //检测点的朝向
        public float destFace;

        /// <summary>
        /// Amount added to currentBlend per glow tick, up to 0.3, while the snake is speeding up or
        /// dead. Fading uses the larger blendDecStep (0.04), so the glow goes away about four times
        /// faster than it comes in.
        /// </summary>
        private float blendStep = 0.01f;
        private const float blendDecStep = 0.04f;
        //发光体刚出来时的透明度
        private float currentBlend = 0;
        //退出非战斗场景
        public bool isLeave = false;

        /// <summary>
        /// Counts the segments BodyIncrease adds during one UpdateSkins pass. It is reset at the
        /// start of each pass and checked against maxIncreaseSkinPerFrame, so a long body grows in
        /// over several frames instead of in one.
        /// </summary>
        private int currentIncreaseSkin = 0;
        //当前蛇尾的比例
        protected float currScale;
        //地图跟随视野大小
        protected float cameraSize = 0;
        //当前视野未进行插值运算前的结果
        protected float currCameraSize = 0;

        private Transform head;
        /// <summary>
        /// Set at the end of InitNodeAfterLoadSprite and cleared by Reset. Update, UpdateNode,
        /// Dead, Protected, MoveByCheck and UpdateSkins all return early while it is false.
        /// </summary>
        public bool isBodyInited;
        private SpriteRenderer headRenderer;
        //蛇头光效
        private Transform circle;
        private SpriteRenderer circleRenderer;
        protected SnakeWingController wingController;
        protected SnakeWearController wearController;
        protected SnakeAreaController areaController;  // 领地显示管理
        /// <summary>
        /// Set by CollideOther. While it is true, Move returns before turning or moving, so the
        /// snake holds still until a later CollideOther, Dead or Relive clears it.
        /// </summary>
        private bool isColliderWall;
        /// <summary>
        /// Gates UpdateColor. It is set at init and again when the effect setting changes, from
        /// IsNeedEffect.
        /// </summary>
        private bool isNeedEffect = false;
        /// <summary>
        /// Trail of positions behind the head, about bodySpace apart, with index 0 at the head.
        /// UpdateSkins places segments along this polyline, so the number of key points decides how
        /// long the body looks.
        /// </summary>
        List<Vector2> keyPoints = new List<Vector2>();
        /// <summary>
        /// Pooled segments in order from the head backwards. Their sorting order and glow index
        /// both depend on their place in this list.
        /// </summary>
        protected List<BodyInfo> bodyList = new List<BodyInfo>();
        /// <summary>
        /// Base sorting order. The head takes snake.sso.bodyOrderIndex and this value is then
        /// lowered by one, so every new segment draws under the head and under all earlier
        /// segments.
        /// </summary>
        private int bodyLayerIndex = 0;
        private bool isDown = true;               //渐变标志位
        /// <summary>
        /// Lets the glow-hide pass run once after a fade-out. SpeedUp clears it again.
        /// </summary>
        private bool isCloseBlendColor = false;  //frame幅度达到足够小时屏蔽渐变色，直接干掉渐变色
        private bool isFadeout = false;                //蛇头光效渐变标志位
        private bool isAddRobotDeadBigLight = false; // 是否加入机器人死亡光
        /// <summary>
        /// Fade rate of the circle: 2 × 0.8 = 1.6 alpha per second, so a circle at alpha 1
        /// disappears in about 0.625 s.
        /// </summary>
        private float DETAL_ALPHA = 2f;

        /// <summary>
        /// Smallest number of key points UpdateNode allows. The trail keeps this many points even
        /// while it retracts at zero speed.
        /// </summary>
        private uint minNodeNum = 0;
        /// <summary>
        /// Slope of the linear map that UpdateScale uses from scale to bodySpace; skinRateConst
        /// does the same for skinSpace.
        /// </summary>
        private float speedRateConst = 0;
        private float skinRateConst = 0;
        /// <summary>
        /// Template sprite for the track markers that MoveByCheck spawns when track display is on.
        /// </summary>
        private GameObject clonePoint;
        private Vector3 initHeadPos;
        private List<PSnakeNode> initNodeList;
        private BodyInfo tempBody;
        /// <summary>
        /// Only every shine_space-th segment (by list index) shows the speed-up glow. The config
        /// replaces this value at init.
        /// </summary>
        private int shine_space = 2;
        //颜色发亮速率
        private float updateColorTime = 0;

        /// <summary>
        /// Finds the head, point and circle children and hides the helper sprites, then builds the
        /// wing, wear and area helpers. It also subscribes to setting changes so the effect toggle
        /// applies at once.
        /// </summary>
        private void Awake()
        {
            head = transform.Find("head");
            clonePoint = transform.Find("point").gameObject;
            clonePoint.HideObjByPos();
            clonePoint.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetSprite("light_sprite_0");//point
            circle = transform.Find("circle");
            if (circle != null)
            {
                circle.HideObjByPos();
                circle.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetSprite("shine_sprite_14");//circle
            }
            headRenderer = head.GetComponent<SpriteRenderer>();
            circleRenderer = circle.GetComponent<SpriteRenderer>();
            wingController = new SnakeWingController(head.Find("wing"));
            wearController = new SnakeWearController();
            areaController = new SnakeAreaController(); // 蛇的领地显示
            // The materials are static, so the first controller to wake creates them and every
            // later instance reuses them.
            if (defaultMaterial == null)
            {
                defaultMaterial = new Material(ShaderManager.Instance.GetShader("Sprites/Default"));
                defaultMaterial.color = whiteColor;
                blendMaterial = new Material(ShaderManager.Instance.GetShader("Sprites/BlendAdd"));
                blendMaterial.color = whiteColor;
            }
            cbAwake();

            EventDispatcher.AddEventListener<string, bool>(GameEvent.Setting_Change, OnSettingChange);
        }

        /// <summary>
        /// Only the "Effect" setting matters here. The bool argument is ignored, and IsNeedEffect
        /// is read again from SettingCfg instead. Turning effects off hides every segment glow at
        /// once.
        /// </summary>
        private void OnSettingChange(string evt, bool isOpen)
        {
            if (evt != "Effect") return;
            isNeedEffect = IsNeedEffect();
            if (!isNeedEffect)
            {
                CloseBlendColor();
            }
        }

        // 设置蛇使用的头像等各种贴图
        // 因为服务器上应用的段数与客户显示的段数有差，所以可能会增加段数，具体长度也会有差异(会有一两段的差异)。
        public virtual void InitNode(Vector3 headPos, List<PSnakeNode> nodeList)
        {
            // The positions are stored because the atlas loads asynchronously. The callback checks
            // that the snake still exists and has not left the world, so a snake removed while
            // loading never gets a body.
            initHeadPos = headPos;
            initNodeList = nodeList;
            wingController.Init(snake);
            wearController.Init(snake, head.gameObject.layer);
            areaController.Init(snake); // 领地装饰
            Singleton<SpriteManager>.Instance.LoadSnakeSprite(snake.cfg.spriteName, () =>
            {
                if (snake != null && !snake.isLeaveWorld)
                {
                    InitNodeAfterLoadSprite();
                    wingController.InitWing(currScale);
                    wearController.ReturnWear();
                    wearController.InitWear(currFace, currScale);
                }
            });
        }

        // 设置蛇加载贴图后的表现变化
        protected virtual void InitNodeAfterLoadSprite()
        {
            // Resets through LeaveWorld first, so a controller reused for a new snake starts with
            // no segments, queued checkpoints or pending timers.
            LeaveWorld();
            isTryFastMove = false;
            snake.canStartMove = false;

            isNeedEffect = IsNeedEffect();
            circle.localScale = Vector3.one;
            circle.HideObjByPos();
            shine_space = snake.cfg.shine_space;
            // Example: snakeInitalRLen 10, addRLen 2 and growth 0.5 give 12 / 0.5 = 24 key points
            // at minimum. The cast drops any fraction.
            minNodeNum = (uint)((World.cfg.snakeInitalRLen + snake.cfg.addRLen) / snake.cfg.growth);
            // Example: space 0.2 to 0.4 over scale 1 to 3 gives a slope of 0.1, so UpdateScale
            // turns scale 2 into bodySpace 0.3.
            speedRateConst = (float)(snake.cfg.maxSpace - snake.cfg.minSpace) / (float)(snake.cfg.maxScale - snake.cfg.minScale);
            skinRateConst = (float)(snake.cfg.skin_maxSpace - snake.cfg.skin_minSpace) / (float)(snake.cfg.maxScale - snake.cfg.minScale);
            // Twice the request interval. Once lastCheckTime passes this, a new checkpoint is
            // taken as the target even if the head has not reached the old one.
            CHECK_NEXT_POS_MAX_TIME = World.cfg.reqSnakeMoveTime * 2f;

            // If the head sprite is missing, the default snake sprite is used and the error is
            // logged. If both are missing, the renderer keeps its old sprite.
            Sprite sp = Singleton<SpriteManager>.Instance.GetSnakeSprite(snake.cfg.spriteName, GetHeadSpriteIndex(), true);
            if (headRenderer == null)
            {
                OutLog.Error(null, "headRenderer is null");
            }
            else
            {
                if (sp == null)
                {
                    Sprite sp2 = Singleton<SpriteManager>.Instance.GetSnakeDefaultSprite(true);
                    OutLog.Error(null, "head sprite is null:atlas=" + snake.cfg.spriteName + ",name=" + GetHeadSpriteIndex() + ",sprite2=" + (sp2 == null));
                    if (sp2 != null)
                    {
                        headRenderer.sprite = sp2;
                    }
                }
                else
                {
                    headRenderer.sprite = sp;
                }
            }


            // The head and circle get their sorting orders from the snake's sort settings.
            // Segments are placed below the head by BodyIncrease.
            bodyLayerIndex = snake.sso.bodyOrderIndex;
            headRenderer.sortingOrder = bodyLayerIndex;
            circleRenderer.sortingOrder = snake.sso.shineOrderIndex;

            bodyLayerIndex--;
            currFace = snake.face;

            lastCfgId = snake.cfgId;

            head.localEulerAngles = new Vector3(0, 0, currFace);
            UpdateScale(true);
            GameObject cloneParent;
            // The clone container is registered with BodyPool once per snake uuid, so a later init
            // for the same uuid reuses what is already pooled.
            if (!BodyPool.ContainClone(snake.uuid))
            {
                cloneParent = transform.Find("clone").gameObject;
                cloneParent.SetActive(true);
                BodyPool.SetClone(snake.uuid, cloneParent);
                BodyPool.InitBody(snake.uuid, snake.body, snake.cfg, 250);
            }

            head.position = initHeadPos;
            snake.nextHeadPos = initHeadPos;
            currHeadPos.x = initHeadPos.x;
            currHeadPos.y = initHeadPos.y;

            // The bounding box starts as a single point at the head. MoveKeyPoints grows it and
            // pads it with headRadius.
            snake.maxRectX = snake.minRectX = currHeadPos.x;
            snake.maxRectY = snake.minRectY = currHeadPos.y;

            int dis;
            float x1, y1, x2, y2, x, y;
            keyPoints.Clear();
            // Fills in extra points between the server nodes, whose coordinates are in hundredths.
            // Each span from the previous point is split into dis+1 equal steps, where dis is its
            // length divided by bodySpace. Example: head (0,0), node (100,0) → (1,0), bodySpace
            // 0.3: dis is 3, so points at x 0.25, 0.5, 0.75 and 1.0 are added. A span shorter than
            // bodySpace adds only its end point.
            for (int j = 0; j < initNodeList.Count; j++)
            {
                if (j == 0)
                {
                    x1 = initHeadPos.x;
                    y1 = initHeadPos.y;
                    x2 = initNodeList[j].node_x / 100f;
                    y2 = initNodeList[j].node_y / 100f;
                }
                else
                {
                    x1 = initNodeList[j - 1].node_x / 100f;
                    y1 = initNodeList[j - 1].node_y / 100f;
                    x2 = initNodeList[j].node_x / 100f;
                    y2 = initNodeList[j].node_y / 100f;
                }
                dis = (int)(MathUtils.Distance(new Vector2(x1, y1), new Vector2(x2, y2)) / bodySpace);
                if (dis > 0)
                {
                    for (int i = 1; i <= dis + 1; i++)
                    {
                        x = x1 + (x2 - x1) * i / (dis + 1);
                        y = y1 + (y2 - y1) * i / (dis + 1);
                        keyPoints.Add(new Vector2(x, y));
                    }
                }
                else
                {
                    keyPoints.Add(new Vector2(x2, y2));
                }
            }
            // Must be set before UpdateNode, Protected and UpdateSkins below, because each of them
            // returns at once while it is false.
            isBodyInited = true;

            checkPos.x = initHeadPos.x;
            checkPos.y = initHeadPos.y;
            snake.pos.x = initHeadPos.x;
            snake.pos.y = initHeadPos.y;
            // Order matters. UpdateNode pads or trims the trail to the server node count,
            // MoveKeyPoints spaces the points out, and only then can UpdateSkins place segments on
            // the final trail.
            UpdateNode(snake.destNodeNum);
            Protected(snake.isProtected);
            MoveKeyPoints();
            UpdateSkins();
            InitCriclePos();
            
            BillboardManager.Instance.AddBillboard(snake);
        }

        // 头部光圈初始化
        private void InitCriclePos()
        {
            circle.localScale = Vector3.one;
        }

        // 初始化蛇身方向  
        private void InitBodyDire()
        {
            // Turns every segment toward the one in front of it (segment 0 toward the head) and
            // applies the current scale. It runs at the end of every UpdateSkins pass.
            currBodyListCount = bodyList.Count;
            for (int i = 0; i < currBodyListCount; i++)
            {
                if (i >= bodyList.Count)
                    continue;
                currBody = bodyList[i];
                prevBodyPos = i > 0 ? bodyList[i - 1].pos : currHeadPos;
                UpdateBodyDire(i, currBody, currBody.pos, prevBodyPos, true, true);
            }
        }

        /// <summary>
        /// The body is empty, so calling it on this class does nothing.
        /// </summary>
        public virtual void ReqMove(bool checkTime = true)
        {

        }

        // 蛇段数，即内节点个数，但是由于关键点控制蛇身显示，所以移除使用的梯度。关键点会始终包含段数端点。
        // 又因为段数可能增加。所以会把关键点扩充到段数的最大值(至少为minNodeNum,当速度为0时，蛇身会收缩，减少关键点)
        public virtual void UpdateNode(uint nodeNum, int decNum = 0)
        {
            // In AI battles the count is first divided by growth, and it is never allowed below
            // minNodeNum. Example: with 24 key points, nodeNum 30 appends six copies of the last
            // point, which MoveKeyPoints spreads out later. With 40 points, RemoveRange(30, 10)
            // cuts off the tail.
            if (!isBodyInited) return;
            if (World.isInAIBattle)
            {
                nodeNum = (uint)((float)nodeNum / snake.cfg.growth);
            }
            if (nodeNum < minNodeNum) nodeNum = minNodeNum;
            long dis;
            if (nodeNum > keyPoints.Count)
            {
                dis = nodeNum - keyPoints.Count;
                Vector2 addPos = currHeadPos;
                if (keyPoints.Count > 0) addPos = keyPoints[keyPoints.Count - 1];
                for (int i = 0; i < dis; i++)
                {
                    keyPoints.Add(new Vector2(addPos.x, addPos.y));
                }
            }
            else if (nodeNum < keyPoints.Count)
            {
                dis = keyPoints.Count - nodeNum;
                keyPoints.RemoveRange((int)nodeNum, (int)dis);
            }
        }

        // 移除最后一个身体
        private void RemoveLastBody()
        {
            // Returns the tail segment to BodyPool and lowers both this snake's count and the
            // scene-wide count, which keeps SceneManager.snakeBodyCount in step with BodyIncrease.
            if (!(bodyList.Count > 0))
                return;
            tempBody = bodyList[bodyList.Count - 1];
            BodyPool.ReturnBody(tempBody);
            bodyList.Remove(tempBody);
            bodyCount--;
            SceneManager.Instance.snakeBodyCount--;
        }

        // 离开时操作
        public virtual void LeaveWorld()
        {
            Reset();
        }

        // 蛇的身体重置
        public void Reset()
        {
            // Cancels the pending fast-move timer, returns every segment and empties the trail and
            // the queue. With isMoveEnd true and no target, the next checkpoint starts movement
            // right away.
            TimerHeap.DelTimer(tryMoveTimerId);
            isBodyInited = false;
            isFadeout = false;
            int len = bodyList.Count;
            for (int i = 0; i < len; i++)
            {
                if (bodyList.Count <= 0)
                {
                    break;
                }
                RemoveLastBody();
            }
            bodyCount = 0;
            keyPoints.Clear();

            checkPosQueue.Clear();
            // Zero means there is no previous checkpoint, so MoveByCheck counts the distance of
            // the first checkpoint after a reset as 0.
            lastPushCheckPos = Vector3.zero;
            isTryFastMove = false;

            isMoveToDeadPos = false;
            isMoveEnd = true;
            if (circle != null)
            {
                circle.localScale = Vector3.one;
                circle.ActiveByPos(false);
            }
        }

        /// <summary>
        /// Clears isCloseBlendColor so UpdateColor can hide the glow again after the next fade-out.
        /// The up flag itself is not read here.
        /// </summary>
        public virtual void SpeedUp(bool up)
        {
            isCloseBlendColor = false;
            if (wingController != null)
            {
                wingController.UpdateWingSprite();
            }
        }

        /// <summary>
        /// For glow, alpha comes from currentBlend, or from 0.3 × deadAlpha plus the dead sprite
        /// while the snake is dead. The object is shown only on indices that hasSpeedUpEffect
        /// accepts. Example: with shine_space 3, segments 0, 3 and 6 glow.
        /// </summary>
        private void SetBlendColor(GameObject go, SpriteRenderer renderer, Color color, bool isBlend, int index = -1)
        {
            if (renderer == null) return;
            if (isBlend)
            {
                if (snake.isDead)
                {
                    color.a = 0.3f * deadAlpha; 
                    renderer.sprite = deadShineSprite;
                }
                else color.a = currentBlend;

                bool active = hasSpeedUpEffect(index);
                go.ActiveByPos(active);
                renderer.color = color;
            }
            else
            {
                go.HideObjByPos();
            }
        }

        private bool hasSpeedUpEffect(int index) { 
            return index % shine_space == 0;
        }

        /// <summary>
        /// Runs at most once per 0.022 s of summed frame time. It has three states: pulsing while
        /// speeding up or dead, fading after that ends, and then one CloseBlendColor once the glow
        /// has fully faded.
        /// </summary>
        private void UpdateColor()
        {
            if(!isNeedEffect)
                return;
            updateColorTime += currDeltaTime;
            if (updateColorTime < 0.022f)
                return;
            updateColorTime = 0;
            if (snake.isSpeedUp || snake.isDead)
            {
                // headCurrent bounces with a step of 0.15. Starting at 0.5 it goes 0.65, 0.8,
                // 0.95, 1.1, and once it reaches 1 the step turns to −0.15 until it falls to 0.2.
                if (headCurrent <= minBlendColor) headStep = blendColorStep;
                if (headCurrent >= 1) headStep = -blendColorStep;
                headCurrent += headStep;

                // curr is a moving copy of the phase. It moves one step for each glowing segment,
                // so neighbouring glowing segments get different brightness and the pulse appears
                // to run down the body.
                float delta = -headStep;
                float curr = headCurrent;
                //从无到有
                if (currentBlend < 0.3f) currentBlend += blendStep;

                //保证头部渐变
                Color cb = Color.Lerp(Color.black, whiteColor, curr);

                if (curr <= minBlendColor) delta = blendColorStep;
                if (curr >= 1) delta = -blendColorStep;
                curr += delta;

                for (int i = 0; i < bodyList.Count; i++)
                {
                    cb = Color.Lerp(Color.clear, whiteColor, curr);
                    SetBlendColor(bodyList[i].lightGo, bodyList[i].light, cb, true, i);
                    if (hasSpeedUpEffect(i))
                    {
                        if (curr <= minBlendColor) delta = blendColorStep;
                        if (curr >= 1) delta = -blendColorStep;
                        curr += delta;
                    }
                }
            }
            else if (currentBlend > 0)
            {
                //从有到无
                currentBlend -= blendDecStep;

                // Each light's current color is applied again; SetBlendColor replaces its alpha
                // with the lowered currentBlend, so only the alpha changes. Once currentBlend
                // drops to zero or below, this branch stops on the next tick.
                for (int i = 0; i < bodyList.Count; i++)
                {
                    if (bodyList[i].light != null) SetBlendColor(bodyList[i].lightGo, bodyList[i].light, bodyList[i].light.color, true, i);
                }
            }
            else if (!isCloseBlendColor)
            {
                // The flag lets the hide pass run once per fade-out instead of on every tick.
                isCloseBlendColor = true;
                CloseBlendColor();
            }

        }
        static float minBlendColor = 0.2f;
        static float blendColorStep = 0.1f * 1.5f;
        //是否接受特效
        private bool IsNeedEffect()
        {
            // Effects are on when the global setting is on. Otherwise they are on only when
            // speedCfg.randomFlag is 0 and either the snake belongs to someone else or the player
            // is watching.
            return SettingCfg.isOpenEffect || (snake.speedCfg.randomFlag == 0 && (!isMe || Singleton<WatchManager>.Instance.IsWatching));
        }
        private void CloseBlendColor()
        {
            for (int i = 0; i < bodyList.Count; i++)
            {
                SetBlendColor(bodyList[i].lightGo, bodyList[i].light, whiteColor, false);
            }
        }
        public void ResetColor()
        {
            for (int i = 0; i < bodyList.Count; i++)
            {
                SetBlendColor(bodyList[i].lightGo, bodyList[i].light, whiteColor, false);
            }
        }

        // 碰撞到其他蛇
        uint collideTimerId;
        /// <summary>
        /// Marks the entity as collided for snakeCollideMinTime seconds (multiplied by 1000 for the
        /// timer). A wall hit sets speed to 0 and sets isColliderWall, which stops Move. A hit on
        /// another snake drops to snakeSlowMoveSpeed and brings back the default speed after three
        /// average send delays; any earlier restore timer is cancelled first, so only the latest
        /// one fires.
        /// </summary>
        public void CollideOther(bool isWall)
        {
            snake.isCollide = true;
            TimerHeap.AddTimer((uint)(World.cfg.snakeCollideMinTime * 1000), 0, () =>
            {
                if (snake != null) snake.isCollide = false;
            });
            isColliderWall = isWall;
            if (isWall)
            {
                currSpeed = 0;
            }
            else
            {
                currSpeed = World.cfg.snakeSlowMoveSpeed;
                TimerHeap.DelTimer(collideTimerId);
                collideTimerId = TimerHeap.AddTimer(World.sendToServerAvgDeay * 3, 0, () =>
                {
                    currSpeed = GetDefaultSpeed();
                });
            }
        }

        // 蛇死亡时的表现
        Color headColor;
        /// <summary>
        /// Example: snakeDeadMissTime 1.5 s and TAGET_FRAME 30 give 1/45 per frame, so the death
        /// fade lasts 45 Update calls whatever the real frame time is.
        /// </summary>
        float deadAlphaCut = 0;
        float deadAlpha = 0;
        Sprite deadShineSprite;
        private bool isPreDead;
        /// <summary>
        /// Only records the starting values. The fade itself runs in UpdateDeadAlphaAndColor on
        /// later frames while isPreDead holds. Clearing the queue and the backlog stops checkpoint
        /// movement, apart from whatever MoveToDeadPos sets up.
        /// </summary>
        public virtual void Dead()
        {
            if (!isBodyInited) return;
            isAddRobotDeadBigLight = false;    // 是否加入机器人死亡光
            lastPushCheckPos = Vector3.zero;
            snake.canStartMove = false;
            newCheckWithHeadRealDist = 0;
            if (headRenderer != null)
            {
                headColor = headRenderer.color;
            }

            deadAlpha = 1;
            deadAlphaCut = 1.0f / (World.cfg.snakeDeadMissTime * World.TAGET_FRAME);
            // SetBlendColor shows this sprite on glowing segments while the snake is dead.
            deadShineSprite = BodyPool.GetSprite(snake.cfg.deadShineName);

            TimerHeap.DelTimer(collideTimerId);
            isColliderWall = false;
            isPreDead = true;
            checkPosQueue.Clear();
            newCheckWithHeadRealDist = 0;
            snake.isSpeedUp = false;
            if (snake.wear != null)
            {
                snake.wear.HideObjByPos();
            }
        }

        // 蛇复活
        public virtual void Relive()
        {
            // Brings the head, wings and segments back to full white, resets the camera size,
            // cancels the collision restore timer and drops queued checkpoints. The body itself is
            // not rebuilt here.
            isTryFastMove = false;
            headColor = whiteColor;
            wingController.SetColor(headColor);
            headRenderer.color = headColor;
            for(int i = 0;i < bodyList.Count;i ++)
            {
                bodyList[i].renderer.color = headColor;
            }
            currCameraSize = 0;
            TimerHeap.DelTimer(collideTimerId);
            isColliderWall = false;
            checkPosQueue.Clear();
            snake.isSpeedUp = false;
        }

        // 无敌的表现
        public void Protected(bool flag)
        {
            // While protected, the head and segments use snakeProtectAlpha and the circle is fully
            // opaque, and UpdateCricle sizes and centres it. When protection ends the color
            // returns to white and isFadeout lets the circle fade over later frames instead of
            // vanishing. BodyIncrease also gives headColor to segments added while protected.
            if (!isBodyInited) return;
            if (flag)
            {
                headColor = whiteColor;
                headColor.a = World.cfg.snakeProtectAlpha;

                circleAlpha = 1;
                circleRenderer.color = whiteColor;
            }
            else
            {
                headColor = whiteColor;
                isFadeout = true;

            }

            headRenderer.color = headColor;
            for (int i = 0; i < bodyList.Count; i++)
            {
                bodyList[i].renderer.color = headColor;
            }

            snake.CheckWearVisible();
        }

        private float circleAlpha;
        private Color circleColor;

        /// <summary>
        /// Runs from MoveKeyPoints while protected or fading. Its size comes from the bounding box:
        /// a 4 × 2 box gives 4 × 0.6 = 2.4, a 2 × 1 box gives 1.2, which is raised to 1.8, and
        /// boxes wider than about 8.3 are capped at 5.
        /// </summary>
        private void UpdateCricle()
        {
            if (snake.isProtected || isFadeout)
            {
                if (snake.isInScreen)
                {
                    float scale = Mathf.Max(snake.maxRectX - snake.minRectX, snake.maxRectY - snake.minRectY) * 0.6f;
                    if (scale < 1.8f) scale = 1.8f;
                    else if (scale > 5.0f) scale = 5f;
                    // The circle sits on the middle key point, which needs a non-empty trail.
                    circle.position = keyPoints[keyPoints.Count / 2];
                    circle.localScale = new Vector3(scale, scale, scale);
                    circle.ActiveByPos(true);
                }
                if (isFadeout)
                {
                    circleColor = whiteColor;
                    // Fading uses the frame time, so it takes about the same number of seconds at
                    // any frame rate.
                    circleAlpha -= DETAL_ALPHA * 0.8f * currDeltaTime;
                    if (circleAlpha <= 0)
                    {
                        isFadeout = false;
                        circleAlpha = 0;
                        circle.HideObjByPos();
                    }
                    circleColor.a = circleAlpha;
                    circleRenderer.color = circleColor;
                }
            }
        }

        //检测的队列长度
        public int checkPosCount
        {
            get { return checkPosQueue.Count; }
        }

        /// <summary>
        /// Sum of the distances between queued checkpoints that are still ahead of the head.
        /// MoveByCheck adds to it, CheckNextPos subtracts as each one is dequeued, and it is zeroed
        /// whenever the queue is cleared. Together with the distance to the current target it forms
        /// the backlog that sets the speed.
        /// </summary>
        public float newCheckWithHeadRealDist = 0f;
        public float distDiff;

        //根据检测信息移动
        public void MoveByCheck(Vector3 checkPos, float dface)
        {
            // Public entry for each server checkpoint. If the backlog passes snakeFastMoveMaxDist,
            // the point is not queued and a 100 ms timer jumps the snake forward with TryFastMove.
            // Otherwise the point is queued, and it is taken at once when the snake is idle, has
            // not started yet, or has waited past CHECK_NEXT_POS_MAX_TIME.
            if (!isBodyInited) return;
            if (snake.isDead) return;
            // With track display on, a copy of the point sprite marks each checkpoint for 0.3 s.
            if (World.tswitch.isOpenTrack)
            {
                GameObject clone = GameObject.Instantiate(clonePoint);
                clone.transform.parent = head.parent;
                clone.transform.localScale = Vector3.one;	
                clone.transform.localPosition = checkPos;
                GameObject.Destroy(clone, 0.3f);
            }
            float curCheckRealDistWithLastCheckPoint = 0;
            // Distance from the previously received checkpoint, not from the head. The first
            // checkpoint after a reset counts as 0.
            if (lastPushCheckPos != Vector3.zero) curCheckRealDistWithLastCheckPoint = MathUtils.Distance(lastPushCheckPos, checkPos);
            lastPushCheckPos = checkPos;

            newCheckWithHeadRealDist += curCheckRealDistWithLastCheckPoint;
            // Example: limit 3 and backlog 2.5; a checkpoint 0.8 further on makes 3.3, so it
            // becomes lastPushCheckPos and the timed jump goes straight to it.
            if (newCheckWithHeadRealDist > World.cfg.snakeFastMoveMaxDist)
            {
                // The flag stops timers from stacking. While it is set, CheckNextPos and Move do
                // nothing, so the snake holds still until the jump.
                if (!isTryFastMove)
                {
                    isTryFastMove = true;
                    tryMoveTimerId = TimerHeap.AddTimer<EntitySnake>(100, 0, (obj) =>
                    {
                        obj.controller.isTryFastMove = false;
                        if (obj != null && !obj.isDead)
                        {
                            obj.controller.TryFastMove();
                        }
                    }, snake);
                }
            }
            else
            {
                checkPosQueue.Enqueue(CheckPosPool.GetCheckPos(checkPos, dface, curCheckRealDistWithLastCheckPoint));
                if (!snake.canStartMove || isMoveEnd || lastCheckTime > CHECK_NEXT_POS_MAX_TIME)
                {
                    CheckNextPos();
                }
            }
        }

        bool isMoveToDeadPos = false;
        Vector3 deadPos;
        public void MoveToDeadPos(Vector3 checkPos)
        {
            // Makes the death position the only target. CheckMove then watches deadPos instead of
            // checkPos and reports SnakeDead to FightControl once the head passes it. The face
            // passed on is destFace truncated to a whole number.
            isMoveToDeadPos = true;
            isMoveEnd = false;
            deadPos = checkPos;
            int newFace = (int)destFace;
            // The death position replaces any pending checkpoints and is taken immediately, so
            // the queue and the distance backlog are cleared together.
            float curCheckRealDistWithLastCheckPoint = MathUtils.Distance(lastPushCheckPos, checkPos);
            checkPosQueue.Clear();
            newCheckWithHeadRealDist = 0;
            CheckPosInfo info = CheckPosPool.GetCheckPos(checkPos, newFace, curCheckRealDistWithLastCheckPoint);
            CheckPosPool.ReturnCheckPos(info);
            MoveByCheck(info);
        }

        /// <summary>
        /// Moves the head straight to the last received checkpoint and rebuilds the front of the
        /// trail. count = distance / bodySpace + 1 points are laid from the old head toward the new
        /// one, and the earlier points move down behind them, losing the last count of them.
        /// Example: distance 1.0, bodySpace 0.3 gives count 4, so points 4 down to 0 get the old
        /// head and the spots 0.2, 0.4, 0.6 and 0.8 of the way, and the old points go on from index
        /// 5.
        /// </summary>
        public void TryFastMove()
        {
            if (head == null) return;
            Vector3 curCheckPos = lastPushCheckPos;

            checkPosQueue.Clear();
            newCheckWithHeadRealDist = 0;//　newCheckWithHeadRealDist是段头获得最新检测点时，之前所有检测点的真实距离和。故他的重置在这里
            currSpeed = 0;
            checkPos = curCheckPos;
            headDire = (curCheckPos - currHeadPos).normalized;
            dist = MathUtils.Distance(currHeadPos, curCheckPos);
            int count = (int)(dist / bodySpace) + 1;
            if (count < 0)
            {
                count = 0;
            }
            float startPosX = currHeadPos.x, startPosY = currHeadPos.y;
            float endPosX = curCheckPos.x, endPosY = curCheckPos.y;

            head.position = curCheckPos;
            currHeadPos.x = curCheckPos.x;
            currHeadPos.y = curCheckPos.y;
            snake.pos.x = currHeadPos.x;
            snake.pos.y = currHeadPos.y;

            float x, y;
            List<Vector3> tempList = new List<Vector3>();
            for (int i = 0; i < keyPoints.Count - count; i++)
            {
                tempList.Add(new Vector3(keyPoints[i].x, keyPoints[i].y, 0));
            }

            int index = Mathf.Min(count, keyPoints.Count);
            for (int i = 0; i <= index; i++)
            {
                x = startPosX + i * (endPosX - startPosX) / (count + 1);
                y = startPosY + i * (endPosY - startPosY) / (count + 1);
                if (index - i < keyPoints.Count)
                {
                    keyPoints[index - i] = new Vector3(x, y, 0); ;
                }

            }

            int j = 0;
            for (int i = index + 1; i < keyPoints.Count; i++)
            {
                if (j < tempList.Count)
                    keyPoints[i] = tempList[j++];
            }
            UpdateSkins();
        }

        // CheckPosQueue队列,Pop的是检测点,[此处为未运行的检测点],不断的push检测点，取出下一个检测点，并赋值到checkpos
        private void CheckNextPos()
        {
            // Does nothing while a fast move is pending. It takes the oldest queued checkpoint,
            // removes its distance from the backlog and passes it to the private MoveByCheck. When
            // the queue is empty the head stops, and if it was heading to its death position, the
            // death is reported here.
            if (isTryFastMove) return;
            if (checkPosQueue.Count > 0)
            {
                CheckPosInfo info = checkPosQueue.Dequeue();
                newCheckWithHeadRealDist -= info.checkDist;
                CheckPosPool.ReturnCheckPos(info);
                MoveByCheck(info);
            }
            else
            {
                currSpeed = 0;
                if (isMoveToDeadPos)
                {
					Singleton<FightControl>.Instance.SnakeDead(snake.sceneId);
                }
            }
        }

        // 更新下一个检测点的那条路线及方向
        float faceDiff;
        private void MoveByCheck(CheckPosInfo info)
        {
            // faceDiff is the angle still to turn. When the two faces lie on either side of 0°,
            // the raw difference is reduced modulo 90. Example: currFace 10 and checkFace 350 give
            // 340 % 90 = 70.
            faceDiff = Mathf.Abs(currFace - info.checkFace);
            if (currFace < 90f && info.checkFace > 270f ||
                currFace > 270f && info.checkFace < 90f)
            {
                faceDiff %= 90f;
            }
            // Dot product of the heading with (head − checkpoint). A negative value means the
            // checkpoint is still ahead, so it becomes the target. Example: heading (1,0), head at
            // x 2 and checkpoint at x 5 give −3, so it is taken. A checkpoint already behind is
            // skipped unless the snake has not started yet or has waited too long.
            constA = headDire.x * (currHeadPos.x - info.checkPos.x) + headDire.y * (currHeadPos.y - info.checkPos.y);
            if (constA < 0 || !snake.canStartMove || lastCheckTime > CHECK_NEXT_POS_MAX_TIME)
            {
                float dis = MathUtils.Distance(info.checkPos, currHeadPos);
                destFace = info.checkFace;
                checkPos = info.checkPos;
                // Degrees per frame needed to finish the turn on arrival at default speed, where
                // the travel time is dis / speed seconds times TAGET_FRAME frames. Example: 60°
                // over 3 units at 6 units/s and 30 fps is 60 / 15 = 4° per frame. UpdateDirection
                // works out turnAngle again before it turns.
                turnAngle = faceDiff / (dis / GetDefaultSpeed() * World.TAGET_FRAME);
                isMoveEnd = false;
                headDire = (checkPos - currHeadPos).normalized;
                lastCheckTime = 0;
                snake.moveCount++;
                // The first checkpoint taken starts movement and checks visibility.
                if (!snake.canStartMove)
                {
                    snake.canStartMove = true;
                    snake.CheckVisible();
                }
            }
            else
            {
                // The recursion through CheckNextPos goes on until it finds a checkpoint ahead or
                // the queue runs out.
                isMoveEnd = true;
                CheckNextPos();
            }
        }

        /// <summary>
        /// Sets speed from the backlog distDiff against a threshold T. Below T the speed is
        /// proportional to the backlog; from T to 1.5T it is the default speed; above 1.5T it
        /// climbs by 2 × default × showFrameTime each frame. The result is capped at maxLimitSpeed
        /// and set to 0 when below 0.2.
        /// </summary>
        private void UpdateCurrSpeed()
        {
            if (isMoveEnd)
            {
                currSpeed = 0;
            }
            else if (isMoveToDeadPos)
            {
                currSpeed = GetDefaultSpeed();
            }
            else
            {
                distDiff = newCheckWithHeadRealDist + MathUtils.Distance(currHeadPos, checkPos);
                if (distDiff < 0.1f) currSpeed = 0;
                else
                {
                    float defaultSpeed = GetDefaultSpeed();
                    // Example: clientMoveDelay 0.2 and server speed 6 give T = 1.2. A backlog of
                    // 0.6 with a default speed of 6 gives 3, and a backlog of 1.5 gives 6.
                    CHECK_DSET_SPEED_DIST_NORMAL = World.cfg.clientMoveDelay * World.cfg.sereverSnakeMoveSpeed;
                    if (distDiff < CHECK_DSET_SPEED_DIST_NORMAL)
                    {
                        // Speed scales with the backlog's share of the threshold, reaching the
                        // default speed at the threshold.
                        currSpeed = defaultSpeed * distDiff / CHECK_DSET_SPEED_DIST_NORMAL;
                    }
                    else if (distDiff < 1.5f * CHECK_DSET_SPEED_DIST_NORMAL)
                    {
                        currSpeed = defaultSpeed;
                    }
                    else
                    {
                        if (currSpeed < defaultSpeed) currSpeed = defaultSpeed;
                        //※所有身体都必须根据段头位置制作走到路线，且是在独立于帧速度(和电脑性能无关，恒定一秒走多少帧)走，所以不能根据帧时间来判断如何拉开距离。
                        currSpeed += defaultSpeed * World.showFrameTime * 2.0f;
                    }

                }
                if (currSpeed > maxLimitSpeed) currSpeed = maxLimitSpeed;
                if (currSpeed > maxCurrSpeed) maxCurrSpeed = currSpeed;
                if (currSpeed < 0.2f) currSpeed = 0;
            }
        }
        /// <summary>
        /// Example: at 25 fps the cap is 8.5; at 30 fps or more it is 12.
        /// </summary>
        public float maxLimitSpeed
        {
            get { return World.fps < SAFE_FPS ? SAFE_SPEED : MAX_SPEED; }
        }
        /// <summary>
        /// Backlog as a share of the threshold from the last UpdateCurrSpeed, where 1 means exactly
        /// at the threshold.
        /// </summary>
        public float GetDiffRate()
        {
            return distDiff / CHECK_DSET_SPEED_DIST_NORMAL;
        }


        public float GetDefaultSpeed()
        {
            return World.cfg.SnakeSpeed(snake.isSpeedUp, snake.isFamilyWarTeamLeader);
        }

        protected virtual void cbAwake() { }

        //帧函数
        void Update()
        {
            // Nothing runs before init, after isLeave is set, or while GmCfg.isStop is on.
            if (!isBodyInited || isLeave || GmCfg.isStop) return;
            cbUpdate();
        }

        protected virtual void cbUpdate()
        {
            // The order matters. Scale comes first so bodySpace and the turn rate are current,
            // CheckMove may choose a new target before Move turns toward it, and colors and the
            // death fade come last. lastCheckTime grows every frame and is reset only when a
            // checkpoint is taken.
            if (snake == null || !World.isInBattle || snake.isFree) return;
            currDeltaTime = Time.deltaTime;
            lastCheckTime += currDeltaTime;
            UpdateScale();
            wingController.UpdateWingPos(currScale);
            CheckMove();
            Move();
            UpdateColor();//更新光效渐变
            UpdateDeadAlphaAndColor();
        }

        //当前帧时间
        protected float currDeltaTime = 0;

        //检测那条线是否完成
        protected void CheckMove()
        {
            // Uses the same dot-product test as when a checkpoint is taken: constA ≥ 0 means the
            // head has reached or passed the target along its heading. A normal target pulls the
            // next checkpoint; the death target reports the death once, guarded by isMoveEnd.
            if (isMoveToDeadPos)
            {
                constA = headDire.x * (currHeadPos.x - deadPos.x) + headDire.y * (currHeadPos.y - deadPos.y);
                if (constA >= 0)
                {
                    if (!isMoveEnd)
                    {
                        isMoveToDeadPos = false;
                        isMoveEnd = true;
                        Singleton<FightControl>.Instance.SnakeDead(snake.sceneId);
                    }
                }
            }
            else
            {
                constA = headDire.x * (currHeadPos.x - checkPos.x) + headDire.y * (currHeadPos.y - checkPos.y);
                if (constA >= 0)
                {
                    if (!isMoveEnd)
                    {
                        isMoveEnd = true;
                        CheckNextPos();
                    }
                }
            }
        }

        //移动
        protected void Move()
        {
            // The billboard follows the snake whenever it is on screen or in an AI battle, even
            // when the rest of Move is skipped. A destFace below 0 means no checkpoint has been
            // taken yet.
            if ((snake.isInScreen || World.isInAIBattle) && isBodyInited && !snake.isDead)
                BillboardManager.Instance.UpdateBillboardPos(snake);
            if (destFace < 0 || snake.isDead || isColliderWall || !snake.canStartMove || isTryFastMove) return;
            UpdateAiDirection();
            UpdateDirection();
            MoveRangeSpeed();
            MoveKeyPoints();
            // Segments are placed again only while the snake is on screen. Off screen, the key
            // points and bounds still move, so the body is correct as soon as it comes back into
            // view.
            if (!(keyPoints.Count > 1)) return;
            if (snake.isInScreen)
            {
                UpdateSkins();
            }
            wearController.MoveWear(currFace, currScale);
        }

        public float turnAiAngle = 0;
        // 移动蛇头
        private void MoveRangeSpeed()
        {
            UpdateCurrSpeed();
            // headDire points at the target again every frame, so the head moves in a straight
            // line to it. currFace only turns the sprite.
            if (currSpeed > 0 && !isMoveEnd)
            {
                headDire = (checkPos - currHeadPos).normalized;
                head.position = head.position + headDire * currSpeed * Time.deltaTime;
                currHeadPos.x = head.position.x;
                currHeadPos.y = head.position.y;
                snake.pos.x = currHeadPos.x;
                snake.pos.y = currHeadPos.y;
            }
        }

        float keyPointAngle;
        float speedParam;
        private float zeroSpeedTime = 0f;
        //运动坐标点
        private void MoveKeyPoints()
        {
            // Once the speed has stayed at 0 for longer than snakeRetractTime, the trail stops
            // updating altogether. Otherwise there are two passes: first a pass from the head
            // pulls each point to at most bodySpace from the one before it, then a pass from the
            // tail moves points part of the way toward the one before them.
            if (currSpeed <= 0)
            {
                zeroSpeedTime += currDeltaTime;
                if (zeroSpeedTime > World.cfg.snakeRetractTime) return;
            }
            else
            {
                zeroSpeedTime = 0f;
            }
            snake.maxRectX = snake.minRectX = currHeadPos.x;
            snake.maxRectY = snake.minRectY = currHeadPos.y;
            // The bounding box starts again at the head and is widened by every point moved in
            // either pass, then padded by headRadius.
            keyPoints[0] = currHeadPos;
            for (int i = 1; i < keyPoints.Count; i++)
            {
                currBodyPos = keyPoints[i];
                diffy = keyPoints[i - 1].y - currBodyPos.y;
                diffx = keyPoints[i - 1].x - currBodyPos.x;
                // Example: the point ahead is 0.5 away and bodySpace is 0.3, so diffz is 0.2 and
                // the point moves 0.2 toward it, ending 0.3 away. The first point that is already
                // close enough ends this pass.
                diffz = Mathf.Sqrt(diffx * diffx + diffy * diffy) - bodySpace;
                if (diffz > 0)
                {
                    keyPointAngle = Mathf.Atan2(diffy, diffx);
                    currBodyPos.x += diffz * Mathf.Cos(keyPointAngle);
                    currBodyPos.y += diffz * Mathf.Sin(keyPointAngle);
                    keyPoints[i] = currBodyPos;
                    UpdateSnakeRect(currBodyPos);
                }
                else
                {
                    break;
                }
            }
            // Share of each gap closed per frame. Example: speed 6, a 1/30 s frame and bodySpace
            // 0.3 give 0.667. When speeding up it is multiplied by snakeSpeedUpRate if currSpeed
            // is above the speed-up speed, and otherwise it comes from currSpeed. It is capped at
            // 0.95 so a point never lands on the one before it.
            speedParam = World.cfg.SnakeServerSpeed(snake.isFamilyWarTeamLeader) * Time.deltaTime / bodySpace;
            if (snake.isSpeedUp)
            {
                if (currSpeed > World.cfg.SnakeSpeed(true, snake.isFamilyWarTeamLeader))
                {
                    speedParam *= World.cfg.snakeSpeedUpRate;
                }
                else
                {
                    speedParam = currSpeed * Time.deltaTime / bodySpace;
                }
            }
            if (speedParam > 0.95f) speedParam = 0.95f;

            // When stopped, only the points past minNodeNum close in on the ones before them, so
            // the tail bunches up toward the front.
            uint minNum = (currSpeed > 0) ? 0 : minNodeNum;
            for (int i = keyPoints.Count - 1; i > minNum; --i)
            {
                currBodyPos = keyPoints[i];
                diffy = keyPoints[i - 1].y - currBodyPos.y;
                diffx = keyPoints[i - 1].x - currBodyPos.x;
                keyPointAngle = Mathf.Atan2(diffy, diffx);
                diffz = Mathf.Sqrt(diffx * diffx + diffy * diffy) * speedParam;
                currBodyPos.x += diffz * Mathf.Cos(keyPointAngle);
                currBodyPos.y += diffz * Mathf.Sin(keyPointAngle);
                keyPoints[i] = currBodyPos;
                UpdateSnakeRect(currBodyPos);
            }

            snake.minRectX -= snake.headRadius;
            snake.maxRectX += snake.headRadius;
            snake.minRectY -= snake.headRadius;
            snake.maxRectY += snake.headRadius;

            CheckMyAttackState();

            UpdateCricle();

        }

        // 自己的蛇是否处于攻击状态
        private void CheckMyAttackState()
        {
            // Only for the player's own snake. It counts as attacking when the head lies within
            // 1.4 × headRadius of a left or right edge and of a top or bottom edge of the padded
            // box, which means near a corner. Example: headRadius 0.5 gives a tolerance of 0.7,
            // and a head at a corner of the box sits 0.5 from both edges because of the padding.
            if (!isMe)
            {
                return;
            }

            float minDis = snake.headRadius * 1.4f;

            float minXDis = Mathf.Abs(snake.minRectX - currHeadPos.x);
            float maxXDis = Mathf.Abs(snake.maxRectX - currHeadPos.x);
            float minYDis = Mathf.Abs(snake.minRectY - currHeadPos.y);
            float maxYDis = Mathf.Abs(snake.maxRectY - currHeadPos.y);

            snake.isAttackType = (minXDis <= minDis || maxXDis <= minDis)
                && (minYDis <= minDis || maxYDis <= minDis);
        }

        private void UpdateTestKeyPoint()
        {
        }


        float turnAngle = 1;

        /// <summary>
        /// Walks the trail, placing a segment every skinSpace; curnSkinSpace carries what is left
        /// over across key points so the spacing stays even. Example: skinSpace 0.25 on a 0.6 gap
        /// places segments at 0.25 and 0.5 and leaves 0.1, so the next one comes 0.15 into the
        /// following gap. Extra segments go back to the pool at the end.
        /// </summary>
        private void UpdateSkins()
        {
            if (!isBodyInited) return;
            currentIncreaseSkin = 0;
            int index = 0;
            float curnSkinSpace = skinSpace;
            // Placing stops once (index − 2) × skinSpace is more than this length. Example: length
            // 1.0 and skinSpace 0.25 stop at index 7.
            totalLen = (keyPoints.Count - 1) * bodySpace;
            for (int i = 1; i < keyPoints.Count; i++)
            {
                if ((index - 2) * skinSpace > totalLen)
                {
                    break;
                }
                // When the per-frame cap is reached, the new segments are the last in the list, so
                // nothing is removed and the rest of the body grows in on later frames.
                if (!(currentIncreaseSkin < maxIncreaseSkinPerFrame))
                {
                    break;
                }
                float x = keyPoints[i - 1].x;
                float y = keyPoints[i - 1].y;
                if (i == 0)
                {
                    diffx = keyPoints[i].x - currHeadPos.x;
                    diffy = keyPoints[i].y - currHeadPos.y;
                }
                else
                {
                    diffx = keyPoints[i].x - x;
                    diffy = keyPoints[i].y - y;
                }
                diffz = Mathf.Sqrt(diffx * diffx + diffy * diffy);
                float angle = Mathf.Atan2(diffy, diffx);
                while (curnSkinSpace <= diffz)
                {
                    x += curnSkinSpace * Mathf.Cos(angle);
                    y += curnSkinSpace * Mathf.Sin(angle);
                    Vector2 pos = new Vector2(x, y);
                    SetBodyPos(index, pos);
                    index++;
                    diffz -= curnSkinSpace;
                    curnSkinSpace = skinSpace;
                    if (!(currentIncreaseSkin < maxIncreaseSkinPerFrame))
                    {
                        break;
                    }
                }
                // The leftover part of a gap shortens the distance to the first segment in the
                // next gap.
                curnSkinSpace -= diffz;
            }
            // One more segment goes on the last key point, so the body reaches the end of the
            // trail.
            if (curnSkinSpace > 0 && (index - 2) * skinSpace <= totalLen)
            {
                SetBodyPos(index, keyPoints[keyPoints.Count - 1]);
                index++;
            }
            while (bodyList.Count > index) RemoveLastBody();
            bodyCount = bodyList.Count;
            InitBodyDire();
        }
        // 设置身体坐标
        private void SetBodyPos(int index, Vector2 pos)
        {
            // Indices are filled in order, so an index equal to the count adds a pooled segment
            // through BodyIncrease; any other index moves the existing segment.
            if (!(bodyList.Count > index))
                BodyIncrease(pos);
            else
            {
                bodyList[index].pos = pos;
            }
        }

        /// <summary>
        /// Runs every frame after Dead while isPreDead is set. Alpha drops by deadAlphaCut and is
        /// applied to the head, wings and every segment. In AI battles a large death light is added
        /// once alpha goes below 0.5, and the entity leaves the scene once alpha goes below zero.
        /// </summary>
        private void UpdateDeadAlphaAndColor()
        {
            if (!(snake.isDead && isPreDead)) return;
            deadAlpha -= deadAlphaCut;
            if (deadAlpha >= 0)
            {
                headColor.a = deadAlpha;
                headRenderer.color = headColor;
                wingController.SetColor(headColor);
				

                Color color = Color.Lerp(Color.black, whiteColor, 0.3f + (1f - deadAlpha) * 0.7f);
                color.a = deadAlpha;

                currBodyListCount = bodyList.Count;
                for (int i = 0; i < currBodyListCount; i++)
                {
                    bodyList[i].renderer.color = headColor;
                }
                if (World.isInAIBattle && deadAlpha < 0.5f && !isAddRobotDeadBigLight)
                {
                    isAddRobotDeadBigLight = true;
                    Singleton<RobotManager>.Instance.AddRobotDeadBigLight(snake);
                }
            }
            else
            {
                isPreDead = false;
                snake.CheckVisible();
                if (World.isInAIBattle)
                {
                    SceneManager.Instance.EntityLeave(snake.id, false);
                }
            }
        }

        // 蛇的方向检测。当设置新的方向时，会经过一个角速度将当前方向逐步变到设置的方向
        protected void UpdateDirection()
        {
            // Turns currFace toward destFace by at most turnAngle per frame. The rate per second
            // falls linearly from maxAngle at minScale to minAngle at maxScale, both divided by
            // reqSnakeMoveTime, and speeding up multiplies it. Example: min 30, max 90, interval
            // 0.5, scale 1 to 3 and currScale 2 give 60 and 180, a slope of −60, and 120°/s, which
            // is 4° per frame at 30 fps.
            if (destFace < 0) return;
            // Only the whole-degree parts are compared, so a face within the same degree as the
            // target counts as reached and the sprite is simply set again.
            if ((int)currFace != (int)destFace)
            {
                float inv = 1f / World.cfg.reqSnakeMoveTime;
                float minAngle = (World.cfg.turnMinAngle + snake.cfg.addTurnAngle) * inv;
                float maxAngle = (World.cfg.turnMaxAngle + snake.cfg.addTurnAngle) * inv;
                float spscale = (minAngle - maxAngle) / (snake.cfg.maxScale - snake.cfg.minScale);
                turnAngle = (spscale * currScale + maxAngle - spscale * snake.cfg.minScale);
                turnAngle *= Time.deltaTime;
                if (snake.isSpeedUp) turnAngle *= World.cfg.serverSnakeSpeedUpRate;
                faceDiff = Mathf.Abs(destFace - currFace);
                if (faceDiff > turnAngle)
                {
                    if (destFace > currFace)
                    {
                        // When the current face is below 90 and the target is above 270, the head
                        // turns down through 0°. If a step wraps below 0 and lands past the
                        // target, CheckResetCurrFace decides where the face should stop.
                        if (currFace < 90f && destFace > 270)
                        {
                            turnAngle %= 90f;
                            currFace -= turnAngle;
                            if (currFace < 0f)
                            {
                                currFace = 360f - (turnAngle - currFace);
                                if (currFace < destFace) CheckResetCurrFace();
                            }
                            isTurnDec = true;
                            isTurnAdd = false;
                        }
                        else
                        {
                            // The turn direction flips when the plain difference is over 180°, so
                            // the head takes the shorter way. Example: current 100 and target 300
                            // differ by 200, so the head turns down and the modulo below wraps it
                            // through 0.
                            currFace += faceDiff > 180f ? -turnAngle : turnAngle;
                            isTurnAdd = true;
                            isTurnDec = false;
                        }
                        // Keeps the face in the range 0 to 360 after any step.
                        currFace = (currFace + 360f) % 360;
                    }
                    else
                    {
                        if (destFace < 90f && currFace > 270)
                        {
                            turnAngle %= 90f;
                            currFace += turnAngle;
                            if (currFace > 360f)
                            {
                                currFace -= 360f;
                                if (currFace > destFace) CheckResetCurrFace();
                            }
                            isTurnAdd = true;
                            isTurnDec = false;
                        }
                        else
                        {
                            currFace += faceDiff > 180f ? turnAngle : -turnAngle;
                            isTurnDec = true;
                            isTurnAdd = false;
                        }
                        currFace = (currFace + 360f) % 360;
                    }
                }
                else
                {
                    // A remaining difference within one step snaps straight onto the target.
                    currFace = destFace;
                }
            }
            head.localEulerAngles = new Vector3(0, 0, currFace);
        }
        // 因为服务器连续发送检测点，所以会出现原有朝向与新检测点待角速度方向一直的情况。这会缩小可能的最大角速度以此调整
        float lastDestFace;
        /// <summary>
        /// Direction of the last turning step. NeedResetCurrFace compares the next target against
        /// it.
        /// </summary>
        bool isTurnAdd;
        bool isTurnDec;
        /// <summary>
        /// Runs when a wrap-around step overshoots. It moves on to the next checkpoint, and if the
        /// new target lies against the direction the head was turning, it pins currFace to the old
        /// target instead of letting it swing on.
        /// </summary>
        private void CheckResetCurrFace()
        {
            lastDestFace = destFace;
            CheckNextPos();
            if (NeedResetCurrFace())
            {
                currFace = lastDestFace;
            }
        }
        //调整方向
        private bool NeedResetCurrFace()
        {
            // True when the new target lies against the last turning direction. A pair that
            // straddles 0° (one below 90, the other above 270) counts as reversed. Example: last
            // target 100, new target 150, head turning down gives true.
            if (destFace > lastDestFace)
            {
                if (lastDestFace < 90 && destFace > 270)
                {
                    if (isTurnAdd) return true;
                }
                else
                {
                    if (isTurnDec) return true;
                }
            }
            else if (destFace < lastDestFace)
            {
                if (destFace < 90 && lastDestFace > 270)
                {
                    if (isTurnDec) return true;
                }
                else
                {
                    if (isTurnAdd) return true;
                }
            }
            return false;
        }
        //调整AI方向
        protected void UpdateAiDirection()
        {
            // Applies the same turning rules as UpdateDirection to the AI face pair, and −1 means
            // no AI target. An overshoot while wrapping snaps straight to destAiFace. No transform
            // is turned here; only currAiFace changes.
            if (destAiFace < 0) return;

            float inv = 1f / World.cfg.reqSnakeMoveTime;
            float minAngle = (World.cfg.turnMinAngle + snake.cfg.addTurnAngle) * inv;
            float maxAngle = (World.cfg.turnMaxAngle + snake.cfg.addTurnAngle) * inv;
            float spscale = (minAngle - maxAngle) / (snake.cfg.maxScale - snake.cfg.minScale);
            turnAiAngle = (spscale * currScale + maxAngle - spscale * snake.cfg.minScale);
            turnAiAngle *= Time.deltaTime;
            if (snake.isSpeedUp) turnAiAngle *= World.cfg.serverSnakeSpeedUpRate;

            if ((int)currAiFace != (int)destAiFace)
            {
                faceDiff = Mathf.Abs(destAiFace - currAiFace);
                if (faceDiff > turnAiAngle)
                {
                    if (destAiFace > currAiFace)
                    {
                        if (currAiFace < 90f && destAiFace > 270)
                        {
                            turnAiAngle %= 90f;
                            currAiFace -= turnAiAngle;
                            if (currAiFace < 0f)
                            {
                                currAiFace = 360f - (turnAiAngle - currAiFace);
                                if (currAiFace < destAiFace) currAiFace = destAiFace;
                            }
                        }
                        else
                        {
                            currAiFace += faceDiff > 180f ? -turnAiAngle : turnAiAngle;
                        }
                        currAiFace = (currAiFace + 360f) % 360;
                    }
                    else
                    {
                        if (destAiFace < 90f && currAiFace > 270)
                        {
                            turnAiAngle %= 90f;
                            currAiFace += turnAiAngle;
                            if (currAiFace > 360f)
                            {
                                currAiFace -= 360f;
                                if (currAiFace > destAiFace) currAiFace = destAiFace;
                            }
                        }
                        else
                        {
                            currAiFace += faceDiff > 180f ? turnAiAngle : -turnAiAngle;
                        }
                        currAiFace = (currAiFace + 360f) % 360;
                    }
                }
                else
                {
                    currAiFace = destAiFace;
                }
            }
        }

        /// <summary>
        /// Scale grows linearly with statLength from minScale up to maxScale, and bodySpace and
        /// skinSpace follow on the slopes set at init, equal to minSpace and skin_minSpace at
        /// minScale. Example: minScale 1, constant 0.01 and length 50 give 1.5. Nothing changes
        /// while the snake is dead, so the body keeps its size during the fade.
        /// </summary>
        protected virtual void UpdateScale(bool force = false)
        {
            if (snake.isDead) return;

            currScale = Mathf.Min(snake.cfg.minScale + snake.statLength * World.cfg.snakeScaleConstC, snake.cfg.maxScale);
            bodySpace = speedRateConst * currScale + snake.cfg.minSpace - speedRateConst * snake.cfg.minScale;
            skinSpace = skinRateConst * currScale + snake.cfg.skin_minSpace - skinRateConst * snake.cfg.minScale;
            head.localScale = new Vector3(currScale, currScale, currScale);
            snake.headRadius = currScale * snake.cfg.headRadius;
            snake.bodyRadius = currScale * snake.cfg.bodyRadius;
        }

        // 地图视角的变化
        protected void UpdateCameraSize()
        {
            // Sends a pitch update only when the camera distance for the current scale changes.
            if (snake.isDead) return;
            cameraSize = World.cfg.GetCameraDistance(currScale);
            if (lastCameraSize != cameraSize)
            {
                lastCameraSize = cameraSize;
                EventDispatcher.TriggerEvent<float>(GameEvent.Sound_UpdatePitch, World.cfg.GetMusicPitch(cameraSize));
            }
        }

        private float lastCameraSize = 0;
        //添加身体的位置与方向(只在需要的时候添加身体，且身体不会很多，不会导致不断的空间开辟)
        protected void BodyIncrease(Vector3 pos)
        {
            // Takes a segment from this snake's pool, with a sprite variant chosen by its
            // position, and sorts it one below the segment before it in both the body and glow
            // layers. Example: bodyOrderIndex 100 makes bodyLayerIndex 99, so with three segments
            // already present the new one gets order 95. It starts at minScale until InitBodyDire
            // sets the real scale in the same pass.
            if (isLeave) return;
            BodyInfo body = BodyPool.GetBody(snake.uuid, GetCloneIndex(), GetSpriteIndex(), snake.speedCfg.url, snake.cfg.spriteName,snake.body);
            if (body == null)
            {
                return;
            }
            body.body.gameObject.layer = head.gameObject.layer;
            body.body.localScale = new Vector3(snake.cfg.minScale, snake.cfg.minScale, snake.cfg.minScale);
            body.pos = pos;
            body.speed = currSpeed;
            body.body.ActiveByPos(true);
            body.renderer.sortingOrder = bodyLayerIndex - bodyList.Count - 1;
            if (body.light != null)
            {
                body.light.gameObject.layer = head.gameObject.layer;
                body.light.sortingLayerID = body.renderer.sortingLayerID;
                body.light.sortingOrder = snake.sso.shineOrderIndex - bodyList.Count - 1;
            }
            body.deleteTime = 0f;
            bodyList.Add(body);
            bodyCount++;
            SceneManager.Instance.snakeBodyCount++;
            // A new segment starts with its glow hidden; UpdateColor turns it on during the next
            // pulse.
            SetBlendColor(body.lightGo, body.light, whiteColor, false, -1);   //重置新增身体段的渐变颜色
            if (snake.isProtected)
            {
                body.renderer.color = headColor;
            }
            currentIncreaseSkin++;
        }

        public void UpdateBodySprite()
        {
            // Gives the head and existing segments new skins only when the config id differs from
            // the one recorded at init. Segment i gets its variant from GetSpriteIndex(i + 1).
            if (lastCfgId <= 0) return;
            if (lastCfgId == snake.cfgId) return;
            int bodyCount = bodyList.Count;
            if (!(bodyCount > 0)) return;
            headRenderer.sprite = Singleton<SpriteManager>.Instance.GetSnakeSprite(snake.cfg.spriteName, GetHeadSpriteIndex(), true); 
            for (int i = 0; i < bodyCount; i++)
            {
                bodyList[i].renderer.sprite = Singleton<SpriteManager>.Instance.GetSnakeSprite(snake.cfg.spriteName, GetSpriteIndex(i + 1),false);
                if (bodyList[i].light != null) bodyList[i].light.sprite = BodyPool.GetSprite(snake.speedCfg.url);
            }
        }

        int _bodyCount = 0;
        public int bodyCount
        {
            get { return _bodyCount; }
            protected set { _bodyCount = value; }
        }
        public List<BodyInfo> BodyList
        {
            get { return bodyList; }
        }
        public List<Vector2> KeyPoints
        {
            get { return keyPoints; }
        }
        // 获取克隆体的下标
        protected int GetCloneIndex()
        {
            return GetCloneIndex(bodyList.Count);
        }
        protected int GetCloneIndex(int count)
        {
            // sortType 1 cycles through sortData, whose values count from 1. Example: sortData
            // [3,1,2] and count 4 give 4 % 3 = 1, then 1 − 1 = 0.
            if (snake.cfg.sortType == 1)
            {
                int summ = snake.cfg.sortData.Count;
                if (summ <= 1) return 0;
                int val = count % summ;
                return snake.cfg.sortData[val] - 1;
            }
            else if (snake.cfg.sortType == 2)
            {
                // sortType 2 treats sortData[0] as the length of a fixed leading run. Example:
                // [2,5,6,7,8] gives 5 and 6 for the first two segments, then cycles 7, 8, 7, and
                // so on.
                int summ = snake.cfg.sortData.Count;
                int first = snake.cfg.sortData[0];
                if (count < first) return snake.cfg.sortData[count + 1];
                summ = summ - first - 1;
                if (summ <= 1) return 0;
                int val = count % summ;
                return snake.cfg.sortData[first + 1 + val];
            }
            return 0;
        }
		//这里的SpriteIndex是后缀名
		protected int GetSpriteIndex()
        {
            // For sortType 2 the clone index already is the sprite suffix; other types add
            // cfg.startNum.
            if (snake.cfg.sortType == 2)
            {
                return GetCloneIndex();
            }
            else
                return snake.cfg.startNum + GetCloneIndex();
        }
        protected int GetSpriteIndex(int count)
        {
            if (snake.cfg.sortType == 2)
            {
                return GetCloneIndex(count);
            }
            else
                return snake.cfg.startNum + GetCloneIndex(count);
        }
        protected int GetHeadSpriteIndex()
        {
            return snake.cfg.headNumber;
        }

        int tempEulerAngleZ;
        // 更新身体朝向
        private void UpdateBodyDire(int index, BodyInfo currBody, Vector3 currBodyPos, Vector3 prevBodyPos, bool updateFace, bool updateScale)
        {
            // The angle from the segment to the one in front, in whole degrees from 0 to 359.
            // Changes under 2° are ignored so the transform is not written again every frame.
            // Example: dx −1, dy 0 gives 180.
            if (updateScale) currBody.body.localScale = new Vector3(currScale, currScale, currScale);
            if (updateFace)
            {
                if (index == 0)
                {
                    diffy = currHeadPos.y - currBodyPos.y;
                    diffx = currHeadPos.x - currBodyPos.x;
                }
                else
                {
                    diffy = prevBodyPos.y - currBodyPos.y;
                    diffx = prevBodyPos.x - currBodyPos.x;
                }
                tempEulerAngleZ = ((int)(Mathf.Atan2(diffy, diffx) * 180f / Mathf.PI + 360f) % 360);
                if (Mathf.Abs(tempEulerAngleZ - currBody.face) < 2) return;
                currBody.face = tempEulerAngleZ;
                currBody.body.localEulerAngles = new Vector3(0, 0, tempEulerAngleZ);
            }
        }

        /// <summary>
        /// Same angle rule as UpdateBodyDire, applied to a wear transform.
        /// </summary>
        private void UpdateWearDire(int index, WearInfo currBody, Vector3 currBodyPos, Vector3 prevBodyPos, bool updateFace, bool updateScale)
        {
            if (updateScale) currBody.wear.localScale = new Vector3(currScale, currScale, currScale);
            if (updateFace)
            {
                if (index == 0)
                {
                    diffy = currHeadPos.y - currBodyPos.y;
                    diffx = currHeadPos.x - currBodyPos.x;
                }
                else
                {
                    diffy = prevBodyPos.y - currBodyPos.y;
                    diffx = prevBodyPos.x - currBodyPos.x;
                }
                tempEulerAngleZ = ((int)(Mathf.Atan2(diffy, diffx) * 180f / Mathf.PI + 360f) % 360);
                if (Mathf.Abs(tempEulerAngleZ - currBody.face) < 2) return;
                currBody.face = tempEulerAngleZ;
                currBody.wear.localEulerAngles = new Vector3(0f, 0f, (float)tempEulerAngleZ);
            }
        }

        /// <summary>
        /// An else-if is enough because the box always contains the head, so no point can be both
        /// below the minimum and above the maximum.
        /// </summary>
        private void UpdateSnakeRect(Vector3 currBodyPos)
        {
            if (currBodyPos.x < snake.minRectX)
                snake.minRectX = currBodyPos.x;
            else if (currBodyPos.x > snake.maxRectX)
                snake.maxRectX = currBodyPos.x;
            if (currBodyPos.y < snake.minRectY)
                snake.minRectY = currBodyPos.y;
            else if (currBodyPos.y > snake.maxRectY)
                snake.maxRectY = currBodyPos.y;
        }
        protected Vector3 temptl;
        protected Vector3 temptr;
        protected Vector3 tempbl;
        protected Vector3 tempbr;
        /// <summary>
        /// Draws the bounding box as four Debug.DrawLine lines for one frame.
        /// </summary>
        private void DrawRect()
        {
            temptl = new Vector3(snake.minRectX, snake.maxRectY, 0);
            temptr = new Vector3(snake.maxRectX, snake.maxRectY, 0);
            tempbl = new Vector3(snake.minRectX, snake.minRectY, 0);
            tempbr = new Vector3(snake.maxRectX, snake.minRectY, 0);
            Debug.DrawLine(temptl, temptr, Color.red);
            Debug.DrawLine(temptr, tempbr, Color.red);
            Debug.DrawLine(tempbr, tempbl, Color.red);
            Debug.DrawLine(tempbl, temptl, Color.red);
        }

        // 超出边界
        protected void CheckBound()
        {
            // A head outside the map rectangle counts as a wall hit. The entity's wall collision
            // runs here, and the collision is also sent through FightControl's sync call.
            if (snake.isDead) return;
            minX = SceneManager.Instance.tmap.minMapX;
            maxX = SceneManager.Instance.tmap.maxMapX;
            minY = SceneManager.Instance.tmap.minMapY;
            maxY = SceneManager.Instance.tmap.maxMapY;
            if (currHeadPos.x < minX || currHeadPos.x > maxX || currHeadPos.y > maxY || currHeadPos.y < minY)
            {
                snake.ColliderOther(true);
                Singleton<FightControl>.Instance.Send1408_SyncSnakeCollision(snake.sceneId, 0);
            }
        }

        /// <summary>
        /// Starting values only; CheckBound overwrites them from the map each time it runs.
        /// </summary>
        protected float minX = -15;
        protected float maxX = 14.5f;
        protected float minY = -9f;
        protected float maxY = 9.4f;
        

        public static Color whiteColor = Color.white;

        /// <summary>
        /// Checkpoints received but not yet used as targets, oldest first. They come from
        /// CheckPosPool and go back to it when dequeued.
        /// </summary>
        Queue<CheckPosInfo> checkPosQueue = new Queue<CheckPosInfo>();
        Vector3 lastPushCheckPos = Vector3.zero;
        /// <summary>
        /// Set when a fast move is scheduled and cleared by that timer's callback; it blocks
        /// CheckNextPos and Move in between.
        /// </summary>
        public bool isTryFastMove = false;
        uint tryMoveTimerId;
        public int moveCount = 0;

        protected bool isMoveEnd = true;
        /// <summary>
        /// Read from World.cfg when the controller is created, not on every frame.
        /// </summary>
        protected int maxIncreaseSkinPerFrame = World.cfg.snakeSkinIncreacePerFrame;

        private int lastCfgId = 0;
        protected int currBodyListCount;
        protected BodyInfo currBody;
        protected BodyInfo endBody;
        protected Vector3 currBodyPos;
        protected Vector3 prevBodyPos;
        protected Vector3 headDire;

        /// <summary>
        /// Used until InitNodeAfterLoadSprite replaces it with twice the request interval.
        /// </summary>
        protected float CHECK_NEXT_POS_MAX_TIME = 0.6f;
        /// <summary>
        /// Backlog threshold for speed, worked out again in each UpdateCurrSpeed call.
        /// </summary>
        public float CHECK_DSET_SPEED_DIST_NORMAL;
        /// <summary>
        /// Seconds since the last checkpoint was taken. Past CHECK_NEXT_POS_MAX_TIME it forces the
        /// next one to be taken.
        /// </summary>
        private float lastCheckTime;
        /// <summary>
        /// Most recent heading-versus-target dot product; negative means the target is still ahead.
        /// </summary>
        private float constA;
        private float totalLen;
        private float dist;
        protected float diffx;
        protected float diffy;
        protected float diffz;
        private Vector3 tempPos;
        
        StringBuilder sb = new StringBuilder();
    }
}
