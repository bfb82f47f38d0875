/*
 * Controls the local player's snake in battle. Joystick input and, when the AI switch is on, its
 * own steering decisions become 1409 turn messages, throttled through lastReqMoveTime and
 * de-duplicated through lastSync1409Face. After the body loads, CheckStartMove resends the heading
 * every 2 s until the snake may move. From then on, cbUpdate runs the move request, the map-bound
 * collision check, the eat range, the heartbeat and the AI step each frame. It also keeps World's
 * screen rectangle and the camera size centred on and scaled to the head.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Net;
using DORVOZA.Common;

namespace Com.Core
{
    public class MySnakeController : SnakeController
    {
        /// <summary>
        /// Seconds since the last 1409 send. It gates repeated sends and decides whether a
        /// heartbeat is needed.
        /// </summary>
        float lastReqMoveTime = 0f;
        float fightHeartbeatTime = 0f;
        bool isBackHaveSnake = false;
        bool aiSpeedUpPending = false;

        /// <summary>
        /// The heading most recently sent, used to skip an unchanged turn.
        /// </summary>
        protected int lastSync1409Face;
        /// <summary>
        /// Only the latest retry timer id is held, and LeaveWorld deletes that timer.
        /// </summary>
        uint checkStartMoveTimerId;
        protected override void cbAwake()
        {
            isMe = true;
            base.cbAwake();
            // Joystick direction changes go straight to JoyStickTurn, which sends the turn at
            // once.
            UIJoyStick.evtDir = JoyStickTurn;
            MainView.Instance.SetArrawEvt();
        }

        public override void InitNode(Vector3 headPos, List<PSnakeNode> nodeList)
        {
            // While spectating, a snake with no nodes or one already dead is only marked dead and
            // its visibility refreshed. No body is built.
            if ((nodeList.Count == 0 || snake.isDead) && WatchManager.Instance.IsWatching)
            {
                snake.isDead = true;
                snake.CheckVisible();
            }
            else
            {
                snake.CheckVisible();
                base.InitNode(headPos, nodeList);
            }
        }

        protected override void InitNodeAfterLoadSprite()
        {
            base.InitNodeAfterLoadSprite();
            destFace = currFace = snake.face;
            stickFace = (int)destFace;
            // Zero makes the next UpdateScale apply the target camera size at once instead of
            // easing toward it.
            currCameraSize = 0;
            CheckStartMove();

            if (World.isInAIBattle)
            {
                snake.canStartMove = true;
                // AI battles skip the wait for the server's start flag and pick a random heading
                // from 0 to 359.
                destAiFace = currAiFace = Random.Range(0,360);
            }

            //Trigger init success event
            EventDispatcher.TriggerEvent(GameEvent.Myself_InitedBody);
        }

        void JoyStickTurn(int face)
        {
            stickFace = face;
            SendReqMove(true, stickFace);
        }

        public void CheckStartMove()
        {
            //check 2s
            if (WatchManager.Instance.IsWatching) return;
            if (!snake.canStartMove)
            {
                var face = World.isInAIBattle ? destAiFace : destFace;
                FightControl.Instance.Send1409_SnakeTurn(snake.id, (int)face);
                // Each retry resends the heading and schedules itself again, so the loop runs
                // every 2 s until canStartMove is true.
                checkStartMoveTimerId = TimerHeap.AddTimer(2000, 0, () =>
                {
                    CheckStartMove();
                });
            }
            else
            {
				snake.CheckVisible();
            }
        }

        public override void LeaveWorld()
        {
            base.LeaveWorld();

            TimerHeap.DelTimer(checkStartMoveTimerId);
        }

		private float autoTurnTime = 0;
        protected override void cbUpdate()
        {
            base.cbUpdate();
            // The rectangle is refreshed even before the battle starts or the snake may move.
            UpdateScreenRect();
            if (!World.isInBattle || !snake.canStartMove) return;
            lastReqMoveTime += currDeltaTime;
            fightHeartbeatTime += currDeltaTime;
			// Counts down the lock that stops CheckAI from choosing a new wander or edge heading
			// too often.
			autoTurnTime -= currDeltaTime;
            ReqMove(true);
            CheckBound();
            areaController.UpdateEatLightRange(currFace, currScale, currHeadPos);
            CheckFightHeartbeat();
            CheckAI();
        }

		protected virtual void CheckBound()
        {
            if (snake.isDead) return;

            minX = SceneManager.Instance.tmap.minMapX;
            maxX = SceneManager.Instance.tmap.maxMapX;
            minY = SceneManager.Instance.tmap.minMapY;
            maxY = SceneManager.Instance.tmap.maxMapY;
            //判断是否超过界限
            if (currHeadPos.x < minX || currHeadPos.x > maxX || currHeadPos.y > maxY || currHeadPos.y < minY)
            {
				// Leaving the map rectangle counts as a collision: it is applied locally and
				// reported with 0ul as the second argument.
				snake.ColliderOther(true);
                Singleton<FightControl>.Instance.Send1408_SyncSnakeCollision(snake.sceneId, 0ul);
            }
        }

		protected void CheckAI() {
			if (!GmCfg.isOpenAI) return;

			// Both range checks are centred on KeyPoints[2], so at least three key points are
			// needed.
			if (KeyPoints.Count > 2) {
				areaController.UpdateCheckSnakeRange(currFace, currScale, KeyPoints[2]);
                areaController.UpdateCheckBackSnakeRange(currFace, currScale, KeyPoints[2]);
			}
			bool hasCloseSnake = false;
            isBackHaveSnake = false;
			bool isCloseToBefore = SceneManager.Instance.IsCollideOther(snake as EntityMyself, out hasCloseSnake);

            if (!isCloseToBefore) {
                isCloseToBefore = SceneManager.Instance.IsBackCollideOther(snake, out hasCloseSnake);
                if (isCloseToBefore) {
                    isBackHaveSnake = true;
                }
            }
            if (isCloseToBefore) {
				// Dodges by turning 30 degrees, wrapped into 0..359. currFace 350 gives 380, and
				// (380 + 360) % 360 = 20.
				stickFace = (int)(currFace + 30f);
				stickFace = (stickFace + 360) % 360;
				SendReqMove(true, stickFace);

				if ((hasCloseSnake || isBackHaveSnake) && !aiSpeedUpPending) {
					// Speeds up after 0.5 s, then stops after a random 0.5–2 s. No new pair of
					// timers starts until the current pair has finished.
					aiSpeedUpPending = true;
					TimerHeap.AddTimer(500, 0, () => {
						Singleton<FightControl>.Instance.Send1407_SnakeSpeedUp(snake.id, true);

						uint time = (uint)Random.Range(500, 2000);
						TimerHeap.AddTimer(time, 0, () => {
							Singleton<FightControl>.Instance.Send1407_SnakeSpeedUp(snake.id, false);
							aiSpeedUpPending = false;
						});
					});
				}

			} else {
				minX = SceneManager.Instance.tmap.minMapX;
				maxX = SceneManager.Instance.tmap.maxMapX;
				minY = SceneManager.Instance.tmap.minMapY;
				maxY = SceneManager.Instance.tmap.maxMapY;
				var delta = 2;
				//碰到地图边界
				if (currHeadPos.x < minX + delta || currHeadPos.x > maxX - delta || currHeadPos.y > maxY - delta || currHeadPos.y < minY + delta) {
					if (autoTurnTime > 0)
						return;
					autoTurnTime = 3f;
					var destPos = new Vector3(0, 0, 0);
					stickFace = (int)EntityUtils.GetEulerAngle(Vector3.Normalize(destPos - currHeadPos));
					SendReqMove(true, stickFace);
				} else {
					// Vector3.zero means no big light is near. Otherwise the light is chased every
					// frame, without the autoTurnTime lock.
					if (SceneManager.Instance.nearBigLightPos != Vector3.zero) {
						stickFace = (int)EntityUtils.GetEulerAngle(Vector3.Normalize(SceneManager.Instance.nearBigLightPos - currHeadPos));
						SendReqMove(true, stickFace);
					} else {
						if (autoTurnTime > 0)
							return;
						// The integer Random.Range excludes its maximum, so a new random point is
						// picked every 1 to 4 seconds.
						autoTurnTime = Random.Range(1, 5);
						var destPos = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 0);
						stickFace = (int)EntityUtils.GetEulerAngle(Vector3.Normalize(destPos - currHeadPos));
						SendReqMove(true, stickFace);
					}
				}
			}
		}

		private void CheckFightHeartbeat()
        {
            if (fightHeartbeatTime >= World.cfg.fightHeartbeatTime)
            {
                fightHeartbeatTime = 0;
                // With an interval of 5, a heartbeat goes out every 5 s only if no 1409 was sent
                // for longer than that. This happens, for instance, when snakeAutoMove suppresses
                // the periodic sends.
                if (snake.canStartMove && !snake.isDead && lastReqMoveTime > World.cfg.fightHeartbeatTime)
                {
                    Singleton<FightControl>.Instance.Send1434_FightHeartbeat();
                }
            }
        }

        private void UpdateScreenRect()
        {
            // The margins are 0.6 of the screen width and 0.65 of the screen height around the
            // head.
            World.mainCameraScreenMinX = currHeadPos.x - World.mainCameraScreenWidth * 0.6f;
            World.mainCameraScreenMaxX = currHeadPos.x + World.mainCameraScreenWidth * 0.6f;
            World.mainCameraScreenMinY = currHeadPos.y - World.mainCameraScreenHeight * 0.65f;
            World.mainCameraScreenMaxY = currHeadPos.y + World.mainCameraScreenHeight * 0.65f;
        }

        public override void SpeedUp(bool up)
        {
            base.SpeedUp(up);
            MainView.Instance.SpeedUp(up);
            EventDispatcher.TriggerEvent<bool>(GameEvent.Myself_SpeedUp, up);
        }

        public override void ReqMove(bool checkTime = true)
        {
            if (!World.isInBattle) return;
            // checkTime false bypasses the clientReqMoveTime throttle. SendReqMove with isTurn
            // false still sends nothing while snakeAutoMove is on.
            if (!checkTime || lastReqMoveTime >= World.cfg.clientReqMoveTime)
            {
                SendReqMove(false, stickFace);
            }
        }
        void SendReqMove(bool isTurn, int face)
        {
            //方向有改变
            if (isTurn)
            {
                // A changed heading is sent at once. An unchanged heading is resent only when
                // auto-move is off and the throttle interval has passed.
                if (face != lastSync1409Face)
                {
                    lastSync1409Face = face;
                    FightControl.Instance.Send1409_SnakeTurn(snake.id, lastSync1409Face);
                    // Resetting the clock restarts both the throttle and the heartbeat's quiet
                    // period.
                    lastReqMoveTime = 0;
                }
                else if (!World.cfg.snakeAutoMove && lastReqMoveTime >= World.cfg.clientReqMoveTime)
                {
                    FightControl.Instance.Send1409_SnakeTurn(snake.id, lastSync1409Face);
                    lastReqMoveTime = 0;
                }
            }
            else if (!World.cfg.snakeAutoMove)
            {
                if (lastSync1409Face != face)
                    lastSync1409Face = face;
                FightControl.Instance.Send1409_SnakeTurn(snake.id, lastSync1409Face);
                lastReqMoveTime = 0;
            }
        }

        public void ReleaseStick()
        {
            // Sends unconditionally and records the face, so an identical turn right after it is
            // skipped.
            lastSync1409Face = stickFace;
            FightControl.Instance.Send1409_SnakeTurn(snake.id, stickFace);
        }
        protected override void UpdateScale(bool force = false)
        {
            base.UpdateScale(force);
            if (MainCamera.Instance != null && MainCamera.Instance.target == World.myself.head)
            {
                UpdateCameraSize();
                // A value of 0, set after the body loads, snaps straight to cameraSize. Otherwise
                // the size grows by snakeCameraConstP per second, and once the sum reaches or
                // passes cameraSize the clamp applies the target directly.
                if (currCameraSize <= 0)
                {
                    currCameraSize = cameraSize;
                }
                else
                {
                    currCameraSize += World.cfg.snakeCameraConstP * currDeltaTime;
                    if (currCameraSize >= cameraSize)
                        currCameraSize = cameraSize;
                }
                MainCamera.Instance.UpdateCameraSize(currCameraSize);
            }
        }
    }
}
