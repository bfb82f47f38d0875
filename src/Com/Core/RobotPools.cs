/*
 * Singleton pool of robot snake entities. Init prefills it only when World.IsNewPeriod() is true.
 * Prefilled robots get config 140003, five nodes at the origin, a first node list, a scene layer,
 * and are entered into the world. ReturnRobot hides a robot and queues it, GetRobot dequeues one
 * and calls ResetState on it or creates a new one, and Clear destroys every queued robot.
 */
using Com.Game.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;


namespace Com.Core
{    public class RobotPools : Singleton<RobotPools>
    {
        /// <summary>
        /// 蛇池
        /// </summary>
        private Queue<EntityRobot> robotQueue = new Queue<EntityRobot>();
        /// <summary>
        /// 缓存蛇个数默认
        /// </summary>
        private const int CACHE_SNAKE_NUM = 15;
  
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(int count = CACHE_SNAKE_NUM)
        {
            // Outside a new period nothing is created, and GetRobot falls back to InitRobot(0,
            // false).
            if (!World.IsNewPeriod()) return;
            for (int i = 0; i < count; i++)
            {
                robotQueue.Enqueue(InitRobot(i,true));
            }
        }

        public void Clear()
        {
            // Only robots that are sitting in the queue are destroyed. Robots that are in play
            // stay untouched.
            while (robotQueue.Count > 0)
            {
                EntityRobot robot = robotQueue.Dequeue();
                robot.Destroy();
            }
        }

        /// <summary>
        /// 再利用回收蛇
        /// </summary>
        /// <param name="robot"></param>
        public void ReturnRobot(EntityRobot robot)
        {
            // Entities of any other type are ignored and never enter the queue.
            if (!(robot.type == EntityType.Robot)) return;
            robot.GameObject.name = "robot_free";
            // The robot is hidden, not destroyed, so GetRobot can reuse it through ResetState.
            EntityUtils.HideObjByPos(robot.GameObject);
            robotQueue.Enqueue(robot);
        }

        /// <summary>
        /// 获取一条蛇
        /// 如果池里有蛇则从池里取没有则初始化一条
        /// </summary>
        /// <returns></returns>
        public EntityRobot GetRobot()
        {
            if (robotQueue.Count > 0)
            {
                EntityRobot n = robotQueue.Dequeue();
                n.ResetState();
                return n;
            } else
                return InitRobot(0,false);
        }

        /// <summary>
        /// 初始化蛇基本信息
        /// 蛇基本信息
        /// 体型
        /// 头疼/生命
        /// 身体资源
        /// 蛇粗细
        /// 耳朵 配置固定为不能改变 
        /// 表情 为空
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// 
        /// 
        private EntityRobot InitRobot(int index = 0,bool isFree = false)
        {
            EntityRobot robot = new EntityRobot();
            // cfgId is set on both paths, so even a robot created on demand has a config id. In
            // SnakePools only free snakes get one.
            robot.cfgId = 140003;
            robot.isFree = isFree;
            if (isFree)
            {
                robot.name = "robot_free";
                robot.speedEffectId = 0;

                // The node counts are written to the robot itself.
                robot.realNodeNum = 5;
                robot.currNodeNum = 5;
                robot.destNodeNum = 5;

                Vector3 myPos = new Vector3(0, 0, 0);
                robot.posX = myPos.x;
                robot.posY = myPos.y;
                robot.Pos();

                robot.firstNodeList = RobotManager.Instance.GetFirstNodeList(myPos, 0);
                robot.sso = SceneManager.Instance.GetUnuseLayer(robot.camp);
                robot.isDead = false;
                robot.EnterWorld();//所有蛇都应该有存在世界中的意识
            }
            return robot;
        }
    }

}
