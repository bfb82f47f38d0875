/*
 * Holds the record for a collectible light and the entity that shows and consumes it. LightVo
 * carries the light's data, and UpdateController copies it into a LightController. That happens
 * after the first load, through AddScript, or directly when a pooled entity that already has a
 * controller is loaded again. MoveToTarget either lets the controller pull the light toward a
 * snake or calls BeEat at once. BeEat applies growth locally in AI battles and otherwise queues
 * the light id on the snake. LeaveWorld returns the entity to LightPools.
 */
using System;
using Com.Data;
using UnityEngine;

namespace Com.Core
{
    public class LightVo
    {
        public ulong id;
        public ulong ownerId;
        public int cfgId;
        public int bornType;
        public int radius;
        public bool isBig;
        public float posX;
        public float posY;
        public float createTime;
        /// <summary>
        /// Starts at 1 and is the amount EatBigLight adds to a snake's big-light tally.
        /// </summary>
        public uint count = 1;
        public int gridId;

        public LightVo(ulong id, ulong ownerId, int cfgId, int bornType, int radius, bool isBig, float posX, float posY, float time)
        {
            this.id = id;
            this.ownerId = ownerId;
            this.cfgId = cfgId;
            this.bornType = bornType;
            this.radius = radius;
            this.isBig = isBig;
            this.posX = posX;
            this.posY = posY;
            createTime = time;
        }
    }

    public class EntityLight : EntityParent
    {
        public LightVo vo = null;
        public bool isBeEated = false;
        public bool isVisible = false;
        public bool isUI = false;
        public LightController controller = null;
        public TLight cfg = null;
        /// <summary>
        /// Holds the first prefab loaded by any light, because the check below sets it only while
        /// it is still null.
        /// </summary>
        private static GameObject clone = null;
        /// <summary>
        /// When set, the loaded object is moved under this transform, given unit local scale and
        /// put on the UI model layer.
        /// </summary>
        public Transform myParent = null;

        public EntityLight()
        {
            type = EntityType.Light;
            uuid = World.entityNewIndex++;
        }

        protected override void LoadRes(string url)
        {
            // A pooled entity that already has a controller only refreshes the controller's state,
            // so no resource is loaded again.
            if (controller != null)
            {
                UpdateController();
            }
            else
            {
                base.LoadRes(url);
            }
        }

        protected override void LoadResFinishCallback(GameObject prefab)
        {
            // If LeaveWorld ran while the load was pending, the loaded object goes straight back
            // through LeaveWorld and is not shown.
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
                Pos(posX, posY);
                isBeEated = false;
                isLoadedRes = true;
                if (myParent != null)
                {
                    GameObject.transform.parent = myParent;
                    GameObject.transform.localScale = Vector3.one;
                    GameObject.layer = LayerMask.NameToLayer("UIModel");
                    UIUtils.SetLayer(GameObject, ViewLayer.UIModel);
                }
            }
        }

        public override void Update()
        {
            // Runs only once the controller has been created.
            if (controller != null) controller.Update();
        }

        public override void CheckVisible()
        {
        }

        protected override void AddScript()
        {
            controller = new LightController();
            controller.Init(GameObject);
            UpdateController();
        }

        public override void ResetState()
        {
            isLeaveWorld = false;
            isBeEated = false;
            isLoadedRes = true;
            isVisible = true;
        }

        /// <summary>
        /// vo and cfg must already be set: every controller field except isUI comes from vo, and
        /// SetBornType also reads cfg, which the cfgId setter fills.
        /// </summary>
        private void UpdateController()
        {
            Pos();
            controller.isLeave = false;
            controller.isBig = vo.isBig;
            controller.entity = this;
            controller.SetBornType(vo.bornType, cfg);
            controller.gridId = vo.gridId;
            controller.SetBornTime(vo.createTime);
            controller.isUI = isUI;
        }

        public override void LeaveWorld()
        {
            isLeaveWorld = true;
            if (controller != null)
            {
                controller.isLeave = true;
            }
            // isLeave is set on the controller before the entity goes back to the pool, and
            // UpdateController clears it again on reuse.
            LightPools.Instance.ReturnLight(this);
        }

        public override void Destroy()
        {
            base.Destroy();
            if (GameObject != null)
            {
                UnityEngine.Object.Destroy(GameObject);
            }
        }

        #region attr

        public override int cfgId
        {
            get
            {
                return _cfgId;
            }
            set
            {
                _cfgId = value;
                // An unknown id is logged and config 101 is used in its place, while _cfgId keeps
                // the requested value. modeUrl always comes from the config that ends up in cfg.
                cfg = TData<TLight>.GetData(_cfgId);
                if (cfg == null)
                {
                    OutLog.Error(this, "EntiyLight:not exist cfgId=" + _cfgId);
                    cfg = TData<TLight>.GetData(101);
                }
                modeUrl = cfg.url;
            }
        }
        #endregion


        public void MoveToTarget(EntitySnake snake)
        {
            if (snake != null)
            {
                isBeEated = true;
                if (controller != null)
                {
                    if (vo.isBig && snake.type == EntityType.Myself) EventDispatcher.TriggerEvent(GameEvent.BigLight_Eaten);
                    // Within eatLightRadius the controller animates the light toward the snake.
                    // Farther away the light is eaten at once; for example, radius 3 and distance
                    // 5 go straight to BeEat.
                    float distance = MathUtils.Distance(snake.pos, pos);
                    if (distance <= snake.eatLightRadius)
                    {
                        controller.MoveToTarget(snake);
                    }
                    else
                    {
                        BeEat(snake);
                    }
                }
                else if (snake is EntityMyself)
                {
                    BeEat(snake);
                }
            }
        }

        public void BeEat(EntitySnake target)
        {
            SetVisible(false);
            // In AI battles growth is applied here and the light leaves the scene at once.
            // Otherwise the id is cast to UInt16 and queued on the snake's eatLightList, which
            // that snake's LeaveWorld releases through EntityLeave.
            if (World.isInAIBattle)
            {
                if (target != null)
                {
                    if (vo.isBig)
                        target.EatBigLight(vo);
                    else
                       target.EatSmallLight();
                }
                SceneManager.Instance.EntityLeave(id, true);
            }
            else
            {
                if (target != null) target.eatLightList.Add((UInt16)id);
            }
        }

        public void SetVisible(bool visible)
        {
            // ActiveByPos receives the old isVisible and writes the resulting state back into it
            // through the out parameter.
            EntityUtils.ActiveByPos(GameObject, visible, isVisible, out isVisible);
        }
    }
}
