/*
 * A snake entity steered by a RobotController component instead of player input. It keeps its AI
 * level, starting AI level and grow time on the entity and copies them onto the controller when
 * the script is attached and again on reset. Leaving the world hands the robot back to the
 * RobotPools singleton, while Destroy removes the GameObject itself.
 */
using UnityEngine;
using DORVOZA.Common;

    namespace Com.Core
    {

        public class EntityRobot : EntitySnake {

            public float growTime = 0;

            private int _aiLevel = 0;
            public int aiLevel
            {
                get
                {
                    return _aiLevel;
                }
                set
                {
                    _aiLevel = value;
                    // The new level reaches the controller only if one is attached; otherwise
                    // AddScript applies it later.
                    if (controller != null) (controller as RobotController).aiLevel = value;
                }
            }

            public int initAiLevel = 1;

            public EntityRobot()
            {
                this.type = EntityType.Robot;
                // Each robot takes the current value of the shared World counter as its uuid and
                // advances it, so ids are distinct within a run.
                this.uuid = World.entityNewIndex++;
            }

            protected override void AddScript()
            {
                if (controller != null)
                {
                    // NGUITools.AddMissingComponent returns an existing RobotController if one is
                    // already present, so the controller left here may be the same component that
                    // is set up again below.
                    controller.LeaveWorld();
                }
                controller = NGUITools.AddMissingComponent<RobotController>(GameObject);
                controller.currSpeed = speed;
                controller.snake = this;
                controller.isLeave = false;
                (controller as RobotController).growTickTime = growTime;
                (controller as RobotController).aiLevel = aiLevel;
                (controller as RobotController).initAiLevel = initAiLevel;
            }

            public override void ResetState()
            {
                base.ResetState();
                isDead = false;
                isLeaveWorld = false;
                // Assumes AddScript has already run, since controller is used without a null
                // check; it re-applies the same values so a reused robot starts from its
                // configured speed and AI settings.
                controller.currSpeed = speed;
                controller.snake = this;
                controller.isLeave = false;
                (controller as RobotController).growTickTime = growTime;
                (controller as RobotController).aiLevel = aiLevel;
                (controller as RobotController).initAiLevel = initAiLevel;
            }

            public override void LeaveWorld()
            {
                // The GameObject is kept alive here; only the controller is reset before the pool
                // takes the robot back.
                isLeaveWorld = true;
                canStartMove = false;
                if (controller != null)
                {
                    controller.isLeave = true;
                    controller.Reset();
                }

                Singleton<RobotPools>.Instance.ReturnRobot(this);
            }

            public override void Destroy()
            {
                base.Destroy();

                if (GameObject != null)
                {
                    // The controller component is removed before the GameObject is destroyed.
                    NGUITools.RemoveComponent<RobotController>(GameObject);
                    UnityEngine.Object.Destroy(GameObject);
                }
            }
        }
    }
