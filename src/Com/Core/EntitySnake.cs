/*
 * Implements the snake entity. It loads or reuses a shared prefab, binds its head, body and wear
 * children and drives a SnakeController. Setters for config ids, length and node counts update
 * billboards and the controller. The head, body and wear parts are shown according to isInScreen,
 * isDead and isFree, and the wear part also depends on protection and a wear config. In AI battles
 * the snake also simulates growth: eating lights adds length, and adds nodes once lightSpot is
 * reached. Speed-up runs a 100 ms timer that drains length and nodes and drops small lights. The
 * statLength setter recalculates these thresholds whenever the length changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Net;
using Com.Data;

namespace Com.Core
{
    public class EntitySnake : EntityParent
    {
        public bool canStartMove = false;
        public bool isFamilyWarTeamLeader = false;
        private bool _isSpeedUp = false;
        public TPlayer cfg = null;
        public TDecorationRecipe wearCfg = null;
        public TWings wingCfg = null;
        public TSpeedEffect speedCfg = null;
        public int aiLevel = 0;
        public int moveCount = 0;
        public bool isCollide = false;
        public SnakeController controller = null;
        public AudioSource audioSource = null;
        /// <summary>
        /// Start positions for the node chain, passed to InitNode on placement and on relive.
        /// </summary>
        public List<PSnakeNode> firstNodeList;
        /// <summary>
        /// The bounds all start on the head position in UpdateInfo.
        /// </summary>
        public float minRectX = 0;
        public float minRectY = 0;
        public float maxRectX = 0;
        public float maxRectY = 0;
        public float eatLightRadius = 0;
        public float checkSnakeRadius = 0;
        public float checkBackSnakeRadius = 0;
        /// <summary>
        /// Ids of lights eaten outside AI battles; LeaveWorld releases each one through EntityLeave
        /// and then clears the list.
        /// </summary>
        public List<UInt16> eatLightList = new List<UInt16>();
        public Vector3 nextHeadPos = Vector3.zero;
        public Vector3 eatLightPoint0 = Vector3.zero;
        public Vector3 eatLightPoint1 = Vector3.zero;
        public Vector3 eatLightPoint2 = Vector3.zero;
        public Vector3 checkCollidePoint0 = Vector3.zero;
        public Vector3 checkCollidePoint1 = Vector3.zero;
        public Vector3 checkCollidePoint2 = Vector3.zero;
        public Vector3 checkBackCollidePoint0 = Vector3.zero;
        public Vector3 checkBackCollidePoint1 = Vector3.zero;
        public Vector3 checkBackCollidePoint2 = Vector3.zero;
        public SpriteSortingOrder sso = null;
        /// <summary>
        /// Lights needed before nodes are added, set in the statLength setter from GetAiLightSpot
        /// times cfg.growth. At 0, every eat meets it.
        /// </summary>
        private int lightSpot = 0;
        /// <summary>
        /// The first loaded snake prefab, reused by LoadRes so later snakes finish loading at once.
        /// It is static and shared with subclasses.
        /// </summary>
        protected static GameObject clone = null;
        protected uint speedUpTimerId;
        /// <summary>
        /// Speed-up drain state: the amount removed per step, plus tick counters compared with
        /// maxima that the statLength setter derives by dividing configured intervals by the 100 ms
        /// tick.
        /// </summary>
        private uint speedDecLen = 1;
        private uint speedDecRLen = 1;
        private uint speedDecLight = 1;
        private uint speedDecLenTickCount = 0;
        private uint speedDecRLenTickCount = 0;
        private uint speedDecLightTickCount = 0;
        private uint maxSpeedDecLenTickCount = 0;
        private uint maxSpeedDecRLenTickCount = 0;
        private uint maxSpeedDecLightTickCount = 0;

        public EntitySnake()
        {
            type = EntityType.Snake;
            uuid = World.entityNewIndex++;
        }

        public virtual void PlaySound(int soundId)
        {
        }
        public virtual void StopSound() { }

        /// <summary>
        /// There are three paths: an entity with a controller only runs UpdateInfo; a cached prefab
        /// finishes loading at once; otherwise the base loads the url.
        /// </summary>
        protected override void LoadRes(string url)
        {
            if (controller != null)
            {
                UpdateInfo();
            }
            else
            {
                if (clone != null)
                {
                    LoadResFinishCallback(clone);
                }
                else
                {
                    base.LoadRes(url);
                }
            }
        }

        protected override void LoadResFinishCallback(GameObject prefab)
        {
            // A load that finishes after LeaveWorld sends the entity back through LeaveWorld and
            // does not set it up.
            if (isLeaveWorld)
            {
                LeaveWorld();
            }
            else
            {
                base.LoadResFinishCallback(prefab);
                if (clone == null)
                {
                    clone = prefab;
                }
                UnityEngine.Object.DontDestroyOnLoad(GameObject);
                GameObject.tag = "Untagged";
                // The prefab must contain head, body and wear children, and their layers are
                // matched to the root.
                head = Transform.FindChild("head");
                headObj = head.gameObject;
                headObj.layer = GameObject.layer;
                body = Transform.FindChild("body");
                bodyObj = body.gameObject;
                bodyObj.layer = GameObject.layer;
                wear = Transform.FindChild("wear");
                wearObj = wear.gameObject;
                wearObj.layer = GameObject.layer;
                UpdateInfo();
            }
        }

        public override void ResetState()
        {
            base.ResetState();
            moveCount = 0;
            isDead = false;
            isLeaveWorld = false;
            isProtected = false;
            // Expects a controller to exist, because it is used without a null check.
            controller.isLeave = false;
            controller.Reset();
        }

        /// <summary>
        /// Resets the root transform and movement state, then places the snake. Only non-local
        /// snakes build nodes here; EntityMyself builds them after loading.
        /// </summary>
        protected virtual void UpdateInfo()
        {
            controller.snake = this;
            moveCount = 0;
            canStartMove = false;
            isInScreen = true;
            headObj.SetActive(isInScreen);
            bodyObj.SetActive(isInScreen);
            wearObj.SetActive(isInScreen && !isProtected && wearCfg != null);
            GameObject.name = name;
            GameObject.transform.localScale = Vector3.one;
            GameObject.transform.localPosition = Vector3.zero;
            GameObject.transform.position = Vector3.zero;
            Pos();
            minRectX = maxRectX = pos.x;
            minRectY = maxRectY = pos.y;
            if (type != EntityType.Myself)
            {
                controller.InitNode(new Vector3(posX, posY, posZ), firstNodeList);
            }
            EntityUtils.ActiveByPos(Transform, !isFree);
            CheckVisible();
        }
        public override void CheckVisible()
        {
            bool visible = isInScreen && !isDead && !isFree;
            if (headObj != null && headObj.activeInHierarchy != visible) headObj.SetActive(visible);
            if (bodyObj != null && bodyObj.activeInHierarchy != visible) bodyObj.SetActive(visible);
            // Wear is toggled only when its active state differs from visible, and is then set to
            // visible && !isProtected && wearCfg != null.
            if (wearObj != null && wearObj.activeInHierarchy != visible) wearObj.SetActive(visible && !isProtected && wearCfg != null);
        }
        public void CheckWearVisible()
        {
            bool visible = isInScreen && !isDead && !isFree;
            if (wearObj != null && wearObj.activeInHierarchy != visible) wearObj.SetActive(visible && !isProtected && wearCfg != null);
        }

        protected override void AddScript()
        {
            controller = GameObject.AddMissingComponent<SnakeController>();
            controller.currSpeed = speed;
            controller.snake = this;
            controller.isLeave = false;
        }

        public override void LeaveWorld()
        {
            isLeaveWorld = true;
            // Stops the speed-up drain, releases each queued eaten light, clears the list and
            // returns the snake to SnakePools.
            TimerHeap.DelTimer(speedUpTimerId);
            canStartMove = false;
            if (controller != null)
            {
                controller.isLeave = true;
                controller.Reset();
            }
            for(int i = 0; i < eatLightList.Count; i++)
            {
                SceneManager.Instance.EntityLeave(eatLightList[i], false);
            }
            eatLightList.Clear();
            SnakePools.Instance.ReturnSanke(this);
        }

        public override void Destroy()
        {
            base.Destroy();
            if (GameObject != null)
            {
                GameObject.RemoveComponent<SnakeController>();
                UnityEngine.Object.Destroy(GameObject);
            }
        }

        #region attr

        public override string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                BillboardManager.Instance.UpdateBillboardName(id, name);
            }
        }

        public override string location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
                BillboardManager.Instance.UpdateBillboardLocation(id, location);
            }
        }

        public override int achieveId
        {
            get
            {
                return _achieveId;
            }
            set
            {
                _achieveId = value;
            }
        }

        public override int achieveLvl
        {
            get
            {
                return _achieveLvl;
            }
            set
            {
                _achieveLvl = value;
                BillboardManager.Instance.UpdateBillboardAchieve(id, _achieveId, _achieveLvl);
            }
        }

        public override int cfgId
        {
            get
            {
                return _cfgId;
            }
            set
            {
                _cfgId = value;
                // A non-positive id or an unknown id resolves to 140003; for example, 0 becomes
                // 140003. Only the local player's unknown ids are logged.
                if (_cfgId <= 0) _cfgId = 140003;
                cfg = TData<TPlayer>.GetData(_cfgId);
                if (cfg != null)
                {
                    modeUrl = cfg.url;
                }
                else
                {
                    if (type == EntityType.Myself)
                    {
                        OutLog.Error(this, "not exist snake cfgId=" + _cfgId);
                    }
                    _cfgId = 140003;
                    cfg = TData<TPlayer>.GetData(_cfgId);
                    modeUrl = cfg.url;
                }
            }
        }

        public override int wearId
        {
            get
            {
                return _wearId;
            }
            set
            {
                _wearId = value;
                // A non-positive id means no wear. An unknown positive id also leaves wearCfg
                // null, which keeps the wear object hidden.
                if (_wearId > 0)
                {
                    if (TData<TDecorationRecipe>.Contains(_wearId))
                    {
                        wearCfg = TData<TDecorationRecipe>.GetData(_wearId);
                    }
                    else
                    {
                        wearCfg = null;
                        if (type == EntityType.Myself)
                        {
                            OutLog.Error(this, "not exist snake wearId=" + _wearId);
                        }
                    }
                }
                else
                {
                    wearCfg = null;
                }
            }
        }

        public override int wingId
        {
            get
            {
                return base.wingId;
            }
            set
            {
                base.wingId = value;
                // _wingId is checked after the base setter runs and is resolved to a TWings config
                // or null, with the same logging rule as wear.
                if (_wingId > 0)
                {
                    if (TData<TWings>.Contains(_wingId))
                    {
                        wingCfg = TData<TWings>.GetData(_wingId);
                    }
                    else
                    {
                        wingCfg = null;
                        if (type == EntityType.Myself)
                        {
                            OutLog.Error(this, "not exist snake wingId=" + _wingId);
                        }
                    }
                }
                else
                {
                    wingCfg = null;
                }
            }
        }
        public override int speedEffectId
        {
            get
            {
                return _speedEffectId;
            }
            set
            {
                _speedEffectId = value;
                // A non-positive id falls back to cfg.shineId, so cfgId must be set first for the
                // fallback to apply.
                if (_speedEffectId <= 0)
                {
                    if (cfg != null)
                        _speedEffectId = cfg.shineId;
                }

                if (TData<TSpeedEffect>.Contains(_speedEffectId))
                {
                    speedCfg = TData<TSpeedEffect>.GetData(_speedEffectId);
                }
                else
                {
                    speedCfg = null;
                    if (type == EntityType.Myself)
                    {
                        OutLog.Error(this, "not exist snake speedId=" + _speedEffectId);
                    }
                }
            }
        }

        public void MoveByCheck(Vector3 target, float destFace)
        {
            if (controller != null)
            {
                controller.MoveByCheck(target, destFace);
            }
        }

        public override uint realNodeNum
        {
            get
            {
                return _realNodeNum;
            }
            set
            {
                _realNodeNum = value;
            }
        }

        public override uint destNodeNum
        {
            get
            {
                return base.destNodeNum;
            }
            set
            {
                base.destNodeNum = value;
                // Every change, including growth from eating and the speed-up drain, is forwarded
                // to controller.UpdateNode.
                if (controller != null)
                {
                    controller.UpdateNode(value, 0);
                }
            }
        }

        #endregion

        public override void Dead()
        {
            // Death ends protection and speed-up at once. The local player's billboard head is
            // hidden, while other snakes' billboards are removed.
            isDead = true;
            canStartMove = false;
            isProtected = false;
            TimerHeap.DelTimer(speedUpTimerId);
            if (controller != null)
            {
                controller.Dead();
                if (type == EntityType.Myself)
                {
                    BillboardManager.Instance.UpdateBillboardHeadActive(sceneId, false);
                }
                else
                {
                    BillboardManager.Instance.RemoveBillboard(sceneId);
                }
                if (controller != null) controller.Protected(isProtected);
            }
        }

        public void MoveToDeadPos(Vector3 pos)
        {
            if (controller != null) controller.MoveToDeadPos(pos);
        }

        public override void Relive()
        {
            isDead = false;
            killNum = 0;
            TimerHeap.DelTimer(speedUpTimerId);
            if (controller != null)
            {
                controller.Relive();
                BillboardManager.Instance.UpdateBillboardHeadActive(sceneId, true);
            }
        }

        public override void Protected(uint timestamp)
        {
            // timestamp is in seconds and serverTick in milliseconds. For example, timestamp 100
            // and serverTick 95000 give protectedTick 100000 and a 5000 ms countdown, capped at
            // protectSec * 1000.
            ulong protectedTick = timestamp * 1000UL;
            if (World.serverTick >= protectedTick)
            {
                isProtected = false;
            }
            else
            {
                isProtected = true;
                uint countDown = (uint)(protectedTick - World.serverTick);
                if (countDown > World.cfg.protectSec * 1000) countDown = (uint)(World.cfg.protectSec * 1000);
                TimerHeap.AddTimer(countDown, 0, () =>
                {
                    isProtected = false;
                    if (controller != null)
                    {
                        controller.Protected(isProtected);
                    }
                });
            }
            // Pushes the resulting state right away; the timer above pushes false when protection
            // ends.
            if (controller != null) controller.Protected(isProtected);
        }

        public void ColliderOther(bool isWall)
        {
            if (controller != null)
            {
                controller.CollideOther(isWall);
            }
        }

        #region speedup

        public bool isSpeedUp
        {
            get
            {
                return _isSpeedUp;
            }
            set
            {
                _isSpeedUp = value;
                // Every assignment, even of the same value, runs SpeedUp.
                SpeedUp(value);
            }
        }

        public bool canSpeedUp()
        {
            // True only strictly above snakeLimitLen.
            return statLength > World.cfg.snakeLimitLen;
        }

        public virtual bool CanCheckCollision()
        {
            return !isDead && !isProtected && !isFree && EntityUtils.IsMyEnemy(this);
        }

        #endregion

        /// <summary>
        /// With lightSpot 3 and count 1, the third call reaches 3: node counts grow by
        /// aiaSmallLightRLen and the tally resets. statLength grows by count * aicSmallLightLen on
        /// every call.
        /// </summary>
        public void EatSmallLight(uint count = 1)
        {
            if (isDead) return;
            eatSmallLightNum += count;
            if (eatSmallLightNum >= lightSpot)
            {
                realNodeNum += World.cfg.aiaSmallLightRLen;
                destNodeNum += World.cfg.aiaSmallLightRLen;
                eatSmallLightNum = 0;
            }
            statLength += count * World.cfg.aicSmallLightLen;
        }

        public void EatBigLight(LightVo vo)
        {
            if (isDead) return;
            eatBigLightNum += vo.count;
            if (eatBigLightNum >= lightSpot)
            {
                realNodeNum += World.cfg.aibBigLightRLen;
                destNodeNum += World.cfg.aibBigLightRLen;
                eatBigLightNum = 0;
            }
            statLength += World.cfg.aidBigLightLen;

            // A light with a non-zero ownerId is also reported to RobotManager.
            if (vo.ownerId != 0)
            {
                RobotManager.Instance.RobotEatBigLight(this, vo);
            }
        }

        public override void SpeedUp(bool isUp)
        {
            base.SpeedUp(isUp);
            if (controller != null) controller.SpeedUp(isUp);
            // The drain runs only in AI battles. Any earlier timer is removed first, so at most
            // one runs.
            if (World.isInAIBattle)
            {
                TimerHeap.DelTimer(speedUpTimerId);
                if (isUp)
                {
                    if (statLength <= World.cfg.snakeLimitLen)
                    {
                        // Assigning false re-enters SpeedUp(false) through the setter and then
                        // returns without starting a timer.
                        isSpeedUp = false;
                        return;
                    }

                    // The timer ticks every 100 ms. With GetSpeedDecLenTime of 500 the maximum is
                    // 5 ticks, so statLength drops by speedDecLen every 500 ms until
                    // CheckSpeedStatLength stops the timer.
                    speedUpTimerId = TimerHeap.AddTimer(100, 100, () =>
                    {
                        if (!isSpeedUp)
                        {
                            TimerHeap.DelTimer(speedUpTimerId);
                            return;
                        }
                        if (CheckSpeedStatLength())
                        {
                            return;
                        }
                        speedDecLenTickCount++;
                        speedDecRLenTickCount++;
                        speedDecLightTickCount++;

                        if (speedDecLenTickCount >= maxSpeedDecLenTickCount)
                        {
                            speedDecLenTickCount = 0;
                            if (statLength >= speedDecLen) statLength -= speedDecLen;
                            if (CheckSpeedStatLength())
                            {
                                return;
                            }
                        }

                        if (speedDecRLenTickCount >= maxSpeedDecRLenTickCount)
                        {
                            speedDecRLenTickCount = 0;
                            // The guards keep these unsigned counts from going below zero.
                            if (realNodeNum >= speedDecRLen) realNodeNum -= speedDecRLen;
                            if (destNodeNum >= speedDecRLen) destNodeNum -= speedDecRLen;
                        }

                        if (speedDecLightTickCount >= maxSpeedDecLightTickCount)
                        {
                            speedDecLightTickCount = 0;
                            // add
                            if (isInScreen && controller.KeyPoints.Count > 1)
                            {
                                Vector2 v = controller.KeyPoints[controller.KeyPoints.Count - 1];
                                RobotManager.Instance.AddSmallLight(cfg.GetRandomColor(), v.x, v.y);
                            }
                        }
                    });
                }
            }
        }

        private bool CheckSpeedStatLength()
        {
            // A value above Int32.MaxValue also counts as out of range. Setting statLength here
            // re-runs the setter and ends speed-up.
            if (statLength <= World.cfg.snakeLimitLen || statLength > Int32.MaxValue)
            {
                statLength = World.cfg.snakeLimitLen;
                TimerHeap.DelTimer(speedUpTimerId);
                isSpeedUp = false;
                return true;
            }
            return false;
        }

        public override uint statLength
        {
            get
            {
                return base.statLength;
            }
            set
            {
                base.statLength = value;
                if (World.isInAIBattle)
                {
                    // The recalculation runs only in AI battles and needs cfg. Example:
                    // GetAiLightSpot 10 with growth 1.5 gives 15, and an interval of 250 ms gives
                    // 2 ticks through integer division.
                    lightSpot = (int)((float)World.cfg.GetAiLightSpot(value) * cfg.growth);
                    maxSpeedDecLenTickCount = World.cfg.GetSpeedDecLenTime(value) / 100;
                    maxSpeedDecRLenTickCount = World.cfg.GetSpeedDecRLenTime(value) / 100;
                    maxSpeedDecLightTickCount = World.cfg.GetSpeedAddLightTime(value) / 100;
                    speedDecLen = (uint)World.cfg.GetSpeedDecLen(value);
                }
            }
        }
    }
}
