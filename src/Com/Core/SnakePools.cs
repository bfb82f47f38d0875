/*
 * Singleton pool of player snake entities. Init creates free snakes with config 140003, five nodes
 * at the origin, a first node list and a scene layer, and enters them into the world. ReturnSanke
 * marks a snake free, deactivates it, moves its head back to local zero and queues it. GetSnake
 * dequeues one and calls ResetState on it, or creates a bare snake when the queue is empty.
 */
using Com.Game.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;


namespace Com.Core
{
    public class SnakePools : Singleton<SnakePools>
    {
        /// <summary>
        /// 蛇池
        /// </summary>
        private Queue<EntitySnake> snakeQueue = new Queue<EntitySnake>();
        /// <summary>
        /// 缓存蛇个数默认
        /// </summary>
        private const int CACHE_SNAKE_NUM = 18;//18 真人用户编码
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(int count = CACHE_SNAKE_NUM)
        {
            // The default count of 18 free snakes are made at start.
            for (int i = 0; i < count; i++)
            {
                snakeQueue.Enqueue(InitSnake(i,true));
            }
        }

        public void Clear()
        {

        }
        /// <summary>
        /// 再利用回收蛇
        /// </summary>
        /// <param name="snake"></param>
        public void ReturnSanke(EntitySnake snake)
        {
            // Entities of any other type are ignored and never enter the queue.
            if (!(snake.type == EntityType.Snake)) return;
            snake.isFree = true;
            snake.GameObject.name = "snake_free";
            // Unlike the other pools, the object is deactivated through ActiveByPos(false). The
            // head is then put back on its parent's origin so the next user starts from a known
            // place.
            EntityUtils.ActiveByPos(snake.GameObject, false);
            snake.head.localPosition = Vector3.zero;
            snakeQueue.Enqueue(snake);
        }

        /// <summary>
        /// 获取一条蛇
        /// 如果池里有蛇则从池里取没有则初始化一条
        /// </summary>
        /// <returns></returns>
        public EntitySnake GetSnake()
        {
            if (snakeQueue.Count > 0)
            {
                EntitySnake snake = snakeQueue.Dequeue();
                snake.ResetState();
                return snake;
            }
            else
                return InitSnake(0,false);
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
        private EntitySnake InitSnake(int index = 0,bool isFree = false)
        {
            // Only free snakes get the config id, node counts, position, layer and EnterWorld.
            // With isFree false, the caller gets an entity with none of these set.
            EntitySnake snake = new EntitySnake();
            snake.isFree = isFree;
            if (isFree)
            {
                snake.cfgId = 140003;
                snake.name = "snake_free";
                snake.speedEffectId = 0;

                // The node counts are written to the snake itself.
                snake.realNodeNum = 5;
                snake.currNodeNum = 5;
                snake.destNodeNum = 5;

                Vector3 myPos = new Vector3(0, 0, 0);
                snake.posX = myPos.x;
                snake.posY = myPos.y;
                snake.Pos();

                snake.firstNodeList = RobotManager.Instance.GetFirstNodeList(myPos, 0);
                snake.sso = SceneManager.Instance.GetUnuseLayer(snake.camp);
                snake.EnterWorld();//所有蛇都应该有存在世界中的意识
            }
            return snake;
        }
    }

}
