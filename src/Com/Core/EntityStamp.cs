/*
 * A collectible "stamp" entity that is placed either at a server-given position or a short
 * distance ahead of the player's snake, and is shown from a prefab cached in a static field and
 * put on the Enemy layer. Setting cfgId loads its config row and model url. When a snake eats it,
 * MoveToTarget sends it toward that snake and BeEat reports a collision with the player's own
 * snake to the server. LeaveWorld destroys the GameObject rather than pooling it.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

    namespace Com.Core {
        public class EntityStamp : EntityParent {
            public uint missTimestamp;
            public Vector3 nextHeadPos;
            /// <summary>
            /// Chooses in AddScript between posX/posY and a position computed from the player's
            /// snake.
            /// </summary>
            public bool isServerCtl = false;

            public bool isBeEated = false;
            public bool isSpeedUp=false;

            //cloneGame
            private static GameObject clone;

            /// <summary>
            /// Null until AddScript runs, which is why the forwarding methods check it.
            /// </summary>
            StampController controller;

            public TStamp cfg;

            public EntityStamp () {
                type = EntityType.Stamp;
                uuid = World.entityNewIndex++;
            }

            protected override void LoadResFinishCallback (GameObject prefab) {
                // If the entity left the world while its resource was loading, it is torn down
                // instead of being set up.
                if (isLeaveWorld) {
                    LeaveWorld();
                } else {
                    base.LoadResFinishCallback(prefab);
                    if (clone == null) {
                        // The first loaded prefab is kept in a static shared by all stamps.
                        clone = prefab;
                    }
                    GameObject.layer = LayerMask.NameToLayer("Enemy");
                    isLoadedRes = true;
                }
            }

            protected override void LoadRes (string url) {
                // Once a prefab is cached, later stamps skip base loading and finish setup
                // synchronously.
                if (clone != null) {
                    LoadResFinishCallback(clone);
                } else {
                    base.LoadRes(url);
                }
            }

            protected override void AddScript () {

                controller = NGUITools.AddMissingComponent<StampController>(GameObject);
                if (isServerCtl) controller.Init(this,new Vector3(posX,posY));
                else controller.Init(this,GetInitPos());
            }


            /// <summary>
            /// Puts the stamp twice the base snake speed ahead of the player along its facing, with
            /// face in degrees; for face 90 and speed s, x stays the same and y grows by 2s.
            /// </summary>
            private Vector3 GetInitPos () {
                float face =World.myself.controller.currFace;
                float posx = World.myself.pos.x + World.cfg.SnakeSpeed (false, false ) * 2 * Mathf.Cos (face * Mathf.PI / 180);
                float posy = World.myself.pos.y + World.cfg.SnakeSpeed (false, false ) * 2 * Mathf.Sin (face * Mathf.PI / 180);
                return new Vector3 (posx, posy, 0.0f);

            }

            public override int cfgId {
                get {
                    return _cfgId;
                }

                set {
                    _cfgId = value;
                    cfg = Com.Data.TData<TStamp>.GetData (_cfgId);
                    // A missing id is logged and the config reloaded from the fixed id 390001, so
                    // modeUrl is read from that row instead.
                    if (cfg == null) {
                        OutLog.Error (this, "EntiyStamp:not exist cfgId=" + _cfgId);
                        cfg = Com.Data.TData<TStamp>.GetData (390001);
                    }
                    modeUrl = cfg.url;
                }
            }

            public override void LeaveWorld () {
                isLeaveWorld = true;
                // The controller is told to leave first, then the component is removed and the
                // GameObject destroyed.
                if (controller != null) {
                    controller.LeaveWorld();
                } 
                if (GameObject != null) {
                    NGUITools.RemoveComponent<StampController>(GameObject);
                    Object.Destroy(GameObject);
                }
            }

            public void MoveByCheck (Vector3 target, int destFace) {
                if (controller != null) {
                    controller.MoveByCheck(target,destFace);
                }
            }

            public void MoveToTarget (EntitySnake snake) {
                if (snake != null) {
                    isBeEated = true;
                    if (controller != null) {
                        // The BigLight_Eaten event fires only when the eater is the player's own
                        // snake; other snakes just pull the stamp in.
                        if(snake.type==EntityType.Myself )
                        EventDispatcher.TriggerEvent(GameEvent.BigLight_Eaten);
                        controller .MoveToTarget (snake);

                    }
                }
            }

            /// <summary>
            /// Marks the stamp eaten for any snake, but only the player's own snake sends the
            /// collision message with this stamp's id.
            /// </summary>
            public void BeEat (EntitySnake target) {
                isBeEated = true;
                if (target.IsMyself()) {
                    Singleton<StampControl>.Instance.Send2508_CollideStamp(this.id);
                }
            }


        }

    }
