/*
 * Drives one AI-controlled snake each frame. The update order is fixed. First come the base
 * movement, bounds and boost expiry. Then SnakeAreaController refreshes the snake's range points,
 * the AI picks a new target heading, and off-screen growth runs. A turn is planned only when the
 * current heading has reached the target heading (destAiFace). It waits on a countdown timer and
 * may start a short random boost. Every tuning table has five entries indexed by aiLevel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Core
{
    public class RobotController : SnakeController 
    {
        /// <summary>
        /// Indexes every five-entry tuning table below, so it must stay within 0 to 4 or those
        /// lookups throw IndexOutOfRangeException.
        /// </summary>
        public int aiLevel = 4;
        public int initAiLevel = 4;
        public float growTickTime = 1.0f;
        /// <summary>
        /// When true and no snake is detected and attack state is off, CheckTurn leaves destAiFace
        /// alone and skips idle wandering turns.
        /// </summary>
        public bool IsTryEatBigLight = false;

        // ai检测决策相关参数======================================
        private static float[] dist_time = new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
        /// <summary>
        /// Chance (0 to 1) of planning a turn when a snake is detected while boosting. Each of
        /// these tables goes from level 0 to level 4, so level 4 turns on every check.
        /// </summary>
        private static float[] have_snake_up_rate = new float[] { 0.8f, 0.85f, 0.9f, 0.95f, 1.0f };
        /// <summary>
        /// Left all zero, so boosting turns near a snake wait between zero and the matching max
        /// delay, which is itself zero at level 4.
        /// </summary>
        private static float[] have_snake_up_min_delay = new float[5];
        private static float[] have_snake_up_max_delay = new float[5] { 0.4f, 0.3f, 0.2f, 0.1f, 0.0f };
        /// <summary>
        /// Face tables are integers, so Random.Range treats the max as exclusive: level 4 turns by
        /// 40 to 89 degrees.
        /// </summary>
        private static int[] have_snake_up_min_face = new int[] { 10, 17, 25, 32, 40 };
        private static int[] have_snake_up_max_face = new int[] { 40, 52, 65, 77, 90 };
        private static float[] have_snake_normal_rate = new float[] { 0.8f, 0.85f, 0.9f, 0.95f, 1.0f };
        private static float[] have_snake_normal_min_delay = new float[5];
        private static float[] have_snake_normal_max_delay = new float[5] { 0.4f, 0.2f, 0.2f, 0.1f, 0.0f };
        private static float[] have_back_snake_normal_min_delay = new float[5] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
        private static float[] have_back_snake_normal_max_delay = new float[5] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
        private static int[] have_snake_normal_min_face = new int[] { 10, 17, 25, 32, 40 };
        private static int[] have_snake_normal_max_face = new int[] { 40, 52, 65, 77, 90 };
        private static float[] no_snake_up_rate = new float[] { 0.4f, 0.45f, 0.5f, 0.55f, 0.6f };
        /// <summary>
        /// Seconds between wandering checks while boosting with no snake near. At level 4 it is
        /// 0.01, so a check happens on almost every AI tick.
        /// </summary>
        private static float[] no_snake_up_min_tick = new float[] { 1.5f, 1.1f, 0.8f, 0.4f, 0.01f };
        private static float[] no_snake_up_max_tick = new float[] { 2.0f, 1.5f, 1.0f, 0.5f, 0.01f };
        /// <summary>
        /// The no-snake delay tables are all zero, so a planned wandering turn is applied in the
        /// same call that plans it.
        /// </summary>
        private static float[] no_snake_up_min_delay = new float[5];
        private static float[] no_snake_up_max_delay = new float[5];
        private static int[] no_snake_up_min_face = new int[] { 10, 17, 25, 32, 40 };
        private static int[] no_snake_up_max_face = new int[] { 40, 52, 65, 77, 90 };
        private static float[] no_snake_normal_rate = new float[] { 0.8f, 0.8f, 0.8f, 0.8f, 0.8f };
        private static float[] no_snake_normal_min_tick = new float[] { 1.5f, 1.3f, 1.0f, 0.7f, 0.5f };
        private static float[] no_snake_normal_max_tick = new float[] { 2.0f, 1.6f, 1.2f, 0.8f, 0.5f };
        private static float[] no_snake_normal_min_delay = new float[5];
        private static float[] no_snake_normal_max_delay = new float[5];
        private static int[] no_snake_normal_min_face = new int[] { 10, 10, 10, 10, 10 };
        private static int[] no_snake_normal_max_face = new int[] { 40, 52, 65, 77, 90 };

        /// <summary>
        /// Chance that an applied turn also starts a boost. Level 2, for example, boosts 30% of the
        /// time.
        /// </summary>
        private static float[] up_rate = new float[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f };
        /// <summary>
        /// Boost length in seconds is drawn between this and up_time_max. At level 0 that is 1.0 to
        /// 3.0 seconds.
        /// </summary>
        private static float[] up_time_min = new float[] { 1.0f, 0.88f, 0.75f, 0.63f, 0.5f };
        private static float[] up_time_max = new float[] { 3.0f, 2.7f, 2.3f, 1.9f, 1.5f };
        /// <summary>
        /// Once the player's snake has a statLength above this, attack-type robots chase it even if
        /// the player is not attack type.
        /// </summary>
        private static uint maxStatLenForAttackRobot = 1000;
        
        //=======================================================

        private float checkSpeedUpTime = 0;
        private float growTime = 0;
        private bool needCheckSpeedUp = false;
        /// <summary>
        /// Accumulates frame time so DoAi can throttle decisions.
        /// </summary>
        private float updateTime = 0;

        private bool haveSnake = false;
        private bool isTooClose = false;
        /// <summary>
        /// True only when the back check found a snake and the front check did not.
        /// </summary>
        private bool isBackHaveSnake = false;

        // ai检测决策相关参数
        float noSnakeUpCheckTime = 0;           // 无蛇状态下 加速状态周期性检查
        float noSnakeNormalCheckTime = 0;       // 无蛇状态下 非加速状态周期性检查

        float noSnakeUpTurnTime = 0;            // 无蛇状态下 加速状态方向改变检查        
        /// <summary>
        /// Each TurnFace holds a planned heading in degrees, normalised to 0 to 360. It is copied
        /// into destAiFace when its matching turn timer reaches zero.
        /// </summary>
        float noSnakeUpTurnFace;
        float noSnakeNormalTurnTime = 0;        // 无蛇状态下 非加速状态方向改变检查
        float noSnakeNormalTurnFace;

        float haveSnakeUpTurnTime = 0;          // 有蛇状态下 加速状态方向改变检查
        float haveSnakeUpTurnFace;
        float haveSnakeNormalTurnTime = 0;      // 有蛇状态下 非加速状态方向改变检查
        float haveSnakeNormalTurnFace;

        /// <summary>
        /// Pending-turn flags. While one is set, no new turn of that kind is planned. Detecting a
        /// snake clears the no-snake flag, and clearing the area clears the have-snake flag.
        /// </summary>
        bool noSnakeNeedTurn = false;
        bool haveSnakeNeedTurn = false;

        uint speedUpTimeoutTimerId = 0;

        /// <summary>
        /// Does nothing without a snake, while paused, outside battle, or while the snake is free.
        /// </summary>
        protected override void cbUpdate()
        {
            if (snake == null || GmCfg.isStop || !World.isInBattle 
                || snake.isFree)
                return;

            base.cbUpdate();

            CheckBound();
            CheckSpeedUpEnd();

            // Range points must be refreshed before DoAi, so decisions this frame use the current
            // heading and scale.
            CheckArea();
            DoAi();

            Grow();
        }

        public override void InitNode(Vector3 headPos, List<Net.PSnakeNode> nodeList)
        {
            base.InitNode(headPos, nodeList);
        }

        protected override void InitNodeAfterLoadSprite()
        {
            base.InitNodeAfterLoadSprite();
            // Random starting heading of 0 to 359. The target and the current heading are made
            // equal so the first AI tick can plan a turn at once.
            currAiFace = destAiFace = UnityEngine.Random.Range(0, 360);
            stickFace = (int)destAiFace;

            snake.canStartMove = true;
            EntityUtils.ActiveByPos(this.gameObject, true);
        }

        /// <summary>
        /// Robots grow only while off screen. With growTickTime 1.0, an off-screen robot gains one
        /// small light per second; any overshoot past the tick is dropped when the counter resets.
        /// </summary>
        void Grow()
        {
            if (snake.isInScreen)
                return;

            growTime += Time.deltaTime;

            if (growTime >= growTickTime)
            {
                growTime = 0;
                // 涨个小光点
                snake.EatSmallLight(1);
            }
        }

        /// <summary>
        /// Decisions run at most about 30 times per second. At 60 fps, each frame adds roughly
        /// 0.0167, so CheckTurn runs every second frame.
        /// </summary>
        void DoAi()
        {
            updateTime += currDeltaTime;
            if (updateTime < 0.033f)
                return;

            updateTime = 0;

            CheckTurn();
        }

        /// <summary>
        /// KeyPoints[2] is the anchor for both snake checks, so fewer than three key points skips
        /// the whole update.
        /// </summary>
        void CheckArea()
        {
            if (KeyPoints.Count < 3)
                return;

            areaController.UpdateEatLightRange(currAiFace, currScale, currHeadPos);
            areaController.UpdateCheckSnakeRange(currAiFace, currScale, (Vector3)KeyPoints[2]);
            // The back check follows currFace while the two front zones follow currAiFace.
            areaController.UpdateCheckBackSnakeRange(currFace, currScale, (Vector3)KeyPoints[2]);
        }

        /// <summary>
        /// These countdowns drop by one frame's Time.deltaTime per call, not by the time
        /// accumulated in DoAi.
        /// </summary>
        void CheckTurn()
        {
            noSnakeUpTurnTime -= Time.deltaTime;
            noSnakeNormalCheckTime -= Time.deltaTime;
            noSnakeNormalTurnTime -= Time.deltaTime;
            haveSnakeNormalTurnTime -= Time.deltaTime;
            haveSnakeUpTurnTime -= Time.deltaTime;

            isBackHaveSnake = false;
            isTooClose = false;
            // The back check runs only when the front is clear, and its call overwrites
            // isTooClose.
            bool isCollide = SceneManager.Instance.IsCollideOther(snake, out isTooClose);
            if (!isCollide)
            {
                isCollide = SceneManager.Instance.IsBackCollideOther(snake, out isTooClose);
                if (isCollide)
                {
                    isBackHaveSnake = true;
                }
            }

            if (isCollide)
            {
                // A detected snake cancels any pending wandering turn.
                noSnakeNeedTurn = false;

                if (snake.isSpeedUp)
                    CheckHaveSnakeSpeedUpTurn();
                else
                    CheckHaveSnakeNormalTurn();
            }
            else
            {
                if (IsAttackState())
                {
                    // In attack state the robot heads straight at one of the player's eat-light
                    // corner points. A new corner is picked at random on every tick.
                    int angle = (int)EntityUtils.GetEulerAngle(Vector3.Normalize(GetMyAttackPos() - currHeadPos));
                    destAiFace = angle;
                }
                else if (!IsTryEatBigLight)
                {
                    haveSnakeNeedTurn = false;

                    if (snake.isSpeedUp)
                        CheckNoSnakSpeedUpTurn();
                    else
                        CheckNoSnakeNormalTurn();
                }
            }
        }

        private Vector3 GetMyAttackPos()
        {
            // The integer Random.Range excludes 2, so each point is chosen with equal odds.
            if (Random.Range(0, 2) == 0)
            {
                return World.myself.eatLightPoint1;
            }
            else
            {
                return World.myself.eatLightPoint2;
            }
        }

        private bool IsAttackState()
        {
            return snake.isAttackType && (World.myself.isAttackType || World.myself.statLength > maxStatLenForAttackRobot);
        }

        void CheckNoSnakeNormalTurn()
        {
            // A new wandering turn is planned only when the check interval has elapsed, the
            // heading has reached its target, and no turn is pending.
            if (noSnakeNormalCheckTime <= 0 && currAiFace == destAiFace && !noSnakeNeedTurn)
            {
                noSnakeNormalCheckTime = Random.Range(no_snake_normal_min_tick[aiLevel], no_snake_normal_max_tick[aiLevel]);
                float random = Random.Range(0.0f, 1.0f);
                if (random <= no_snake_normal_rate[aiLevel])
                {
                    float wait_time = Random.Range(no_snake_normal_min_delay[aiLevel], no_snake_normal_max_delay[aiLevel]);
                    noSnakeNeedTurn = true;
                    noSnakeNormalTurnTime = wait_time;

                    // The direction is a coin flip, then wrapped. For example, a heading of 10
                    // minus 89 gives -79, which becomes 281.
                    if (Random.Range(0.0f, 1.0f) > 0.5f)
                    {
                        noSnakeNormalTurnFace = currAiFace + Random.Range(no_snake_normal_min_face[aiLevel], no_snake_normal_max_face[aiLevel]);
                    }
                    else
                    {
                        noSnakeNormalTurnFace = currAiFace - Random.Range(no_snake_normal_min_face[aiLevel], no_snake_normal_max_face[aiLevel]);
                    }
                    noSnakeNormalTurnFace = (noSnakeNormalTurnFace + 360) % 360;
                }
            }

            if (noSnakeNeedTurn && noSnakeNormalTurnTime <= 0)
            {
                noSnakeNeedTurn = false;
                destAiFace = noSnakeNormalTurnFace;
                CheckSpeedUp();
            }
        }

        void CheckNoSnakSpeedUpTurn()
        {
            // Unlike the other timers, this check interval counts down here, so it only advances
            // while the snake is boosting with no snake near.
            noSnakeUpCheckTime -= Time.deltaTime;

            if (noSnakeUpCheckTime <= 0 && currAiFace == destAiFace && !noSnakeNeedTurn)
            {
                noSnakeUpCheckTime = Random.Range(no_snake_up_min_tick[aiLevel], no_snake_up_max_tick[aiLevel]);
                float random = Random.Range(0.0f, 1.0f);
                if (random <= no_snake_up_rate[aiLevel])
                {
                    float wait_time = Random.Range(no_snake_up_min_delay[aiLevel], no_snake_up_max_delay[aiLevel]);
                    noSnakeNeedTurn = true;
                    noSnakeUpTurnTime = wait_time;

                    noSnakeUpTurnFace = Random.Range(no_snake_up_min_face[aiLevel], no_snake_up_max_face[aiLevel]);

                    if (Random.Range(0.0f, 1.0f) > 0.5f)
                    {
                        noSnakeUpTurnFace = currAiFace + Random.Range(no_snake_up_min_face[aiLevel], no_snake_up_max_face[aiLevel]);
                    }
                    else
                    {
                        noSnakeUpTurnFace = currAiFace - Random.Range(no_snake_up_min_face[aiLevel], no_snake_up_max_face[aiLevel]);
                    }

                    noSnakeUpTurnFace = (noSnakeUpTurnFace + 360) % 360;
                }
            }

            // Applying the turn is separate from planning it, so a turn planned on an earlier tick
            // fires once its delay has run out.
            if (noSnakeNeedTurn && noSnakeUpTurnTime <= 0)
            {
                noSnakeNeedTurn = false;
                destAiFace = noSnakeUpTurnFace;
                CheckSpeedUp();
            }
        }

        void CheckHaveSnakeNormalTurn()
        {
            // Nothing new is planned until the heading reaches the current target; a pending turn
            // can still fire below.
            if(currAiFace == destAiFace)
            {
                if (snake.isAttackType)
                {
                    // Attack-type robots swerve 90 degrees at once. CanCollideMyself(90) asks
                    // whether the +90 side would contain the player's snake; if so the robot turns
                    // -90 instead. For example, 300 with that side clear gives 390, which wraps to
                    // 30.
                    haveSnakeNeedTurn = true;
                    haveSnakeNormalTurnTime = 0;

                    if (CanCollideMyself(90))
                    {
                        haveSnakeNormalTurnFace = currAiFace - 90;
                    }
                    else
                    {
                        haveSnakeNormalTurnFace = currAiFace + 90;
                    }
                    haveSnakeNormalTurnFace = (haveSnakeNormalTurnFace + 360) % 360;
                }
                else if (!haveSnakeNeedTurn)
                {
                    // Non-attack robots roll against have_snake_normal_rate and, on success,
                    // always turn by a positive offset.
                    float random2 = Random.Range(0.0f, 1.0f);

                    if (snake.isAttackType || (random2 <= have_snake_normal_rate[aiLevel] && currAiFace == destAiFace))
                    {
                        float wait_time = 0.0f;
                        // With only a back snake the delay comes from have_snake_normal delays (0
                        // to 0.4 seconds at level 0). Otherwise it comes from the back-snake
                        // tables (0.5 to 1.0 seconds).
                        if (isBackHaveSnake)
                            wait_time = Random.Range(have_snake_normal_min_delay[aiLevel], have_snake_normal_max_delay[aiLevel]);
                        else
                            wait_time = Random.Range(have_back_snake_normal_min_delay[aiLevel], have_back_snake_normal_max_delay[aiLevel]);

                        haveSnakeNeedTurn = true;
                        haveSnakeNormalTurnTime = wait_time;

                        haveSnakeNormalTurnFace = currAiFace + Random.Range(have_snake_normal_min_face[aiLevel], have_snake_normal_max_face[aiLevel]);
                        haveSnakeNormalTurnFace = (haveSnakeNormalTurnFace + 360) % 360;
                    }
                }
            }

            if (haveSnakeNeedTurn && haveSnakeNormalTurnTime <= 0)
            {
                haveSnakeNeedTurn = false;
                destAiFace = haveSnakeNormalTurnFace;
                CheckSpeedUp();
            }
        }

        void CheckHaveSnakeSpeedUpTurn()
        {
            if (currAiFace == destAiFace)
            {
                if (snake.isAttackType)
                {
                    // A zero timer makes the swerve apply in this same call.
                    haveSnakeNeedTurn = true;
                    haveSnakeUpTurnTime = 0;

                    if (CanCollideMyself(90))
                    {
                        haveSnakeUpTurnFace = currAiFace - 90;
                    }
                    else
                    {
                        haveSnakeUpTurnFace = currAiFace + 90;
                    }
                    haveSnakeUpTurnFace = (haveSnakeUpTurnFace + 360) % 360;
                }
                else if (!haveSnakeNeedTurn)
                {
                    // At level 4 the rate is 1.0 and both delays are zero, so a boosting robot
                    // near a snake turns immediately on every planning chance.
                    float random1 = Random.Range(0.0f, 1.0f);
                    if (snake.isAttackType || (random1 <= have_snake_up_rate[aiLevel]))
                    {
                        float wait_time = Random.Range(have_snake_up_min_delay[aiLevel], have_snake_up_max_delay[aiLevel]);
                        haveSnakeNeedTurn = true;
                        haveSnakeUpTurnTime = wait_time;

                        haveSnakeUpTurnFace = currAiFace + Random.Range(have_snake_up_min_face[aiLevel], have_snake_up_max_face[aiLevel]);
                        haveSnakeUpTurnFace = (haveSnakeUpTurnFace + 360) % 360;
                    }
                }
            }

            if (haveSnakeNeedTurn && haveSnakeUpTurnTime <= 0)
            {
                haveSnakeNeedTurn = false;
                destAiFace = haveSnakeUpTurnFace;
                CheckSpeedUp();
            }
        }

        //=====================================================================
        //============================= SPEED UP ==============================
        //=====================================================================

        public override void Dead()
        {
            base.Dead();

            TimerHeap.DelTimer(speedUpTimeoutTimerId);
        }

        public override void Relive()
        {
            base.Relive();

            TimerHeap.DelTimer(speedUpTimeoutTimerId);
        }

        /// <summary>
        /// Any request to stop boosting also cancels the AI boost countdown, so CheckSpeedUpEnd
        /// does not act on it later.
        /// </summary>
        public override void SpeedUp(bool up)
        {
            base.SpeedUp(up);

            if (!up)
            {
                needCheckSpeedUp = false;
            }
        }

        /// <summary>
        /// Ends an AI-started boost once its random duration runs out.
        /// </summary>
        void CheckSpeedUpEnd()
        {
            checkSpeedUpTime -= Time.deltaTime;
            if (needCheckSpeedUp && checkSpeedUpTime <= 0)
            {
                needCheckSpeedUp = false;
                if (snake != null)
                    snake.isSpeedUp = false;
            }
        }

        void CheckSpeedUp()
        {
            // Attack-type robots that are too close to another snake never start a boost after a
            // turn.
            if (isTooClose && snake.isAttackType)
                return;

            // A boost is rolled only when the snake is not already boosting, is allowed to boost,
            // and is not protected.
            if (!snake.isSpeedUp && snake.canSpeedUp() && !snake.isProtected)
            {
                // by aiLevel
                float random = Random.Range(0.0f, 1.0f);
                if (random <= up_rate[aiLevel])
                {
                    snake.isSpeedUp = true;
                    needCheckSpeedUp = true;
                    checkSpeedUpTime = Random.Range(up_time_min[aiLevel], up_time_max[aiLevel]);
                }
            }
        }

        //=====================================================================
        //============================= COMBAT ================================
        //=====================================================================

        private bool CanCollideMyself(int angle)
        {
            // Replaces the snake's front check points with a zone rotated by angle from currFace.
            // The points stay rotated until the next CheckArea call. The query then asks whether
            // the player's snake lies inside that zone.
            if (KeyPoints.Count > 2)
            {
                areaController.UpdateCheckSnakeRange(currFace + angle, currScale, (Vector3)KeyPoints[2]);
            }
            bool isCollideBack = false;
            return SceneManager.Instance.CheckSnakeIsInRect(World.myself, snake as EntityRobot, out isCollideBack);
        }
    }
}
