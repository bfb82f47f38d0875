/*
 * Singleton pool of light-point entities. Init creates free lights that are fully configured and
 * entered into the world. ReturnLight marks a light free, hides it, sends its data object to
 * LightVoPools and queues it. GetLight dequeues one and calls ResetState on it, or creates a bare
 * light when the queue is empty.
 */
using Com.Game.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;


namespace Com.Core
{
    public class LightPools : Singleton<LightPools>
    {
        /// <summary>
        /// 光点池
        /// </summary>
        private Queue<EntityLight> lightQueue = new Queue<EntityLight>();
        /// <summary>
        /// 缓存光点个数默认
        /// </summary>
        private const int CACHE_LIGHT_NUM = 200;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(int count = CACHE_LIGHT_NUM)
        {
            for (int i = 0; i < count; i++)
            {
                lightQueue.Enqueue(InitLight(i, true));
            }
        }

        public void Clear()
        {

        }

        /// <summary>
        /// 再利用回收光点
        /// </summary>
        /// <param name="light"></param>
        public void ReturnLight(EntityLight light)
        {
            // Entities of any other type are ignored and never enter the queue.
            if (!(light.type == EntityType.Light)) return;
            light.isFree = true;
            light.GameObject.name = "light_free";
            EntityUtils.HideObjByPos(light.GameObject);
            // The light's data object goes back to LightVoPools at the same moment, so the two
            // pools are refilled together.
            LightVoPools.Instance.ReturnLightVo(light.vo);
            lightQueue.Enqueue(light);
        }

        /// <summary>
        /// 获取一个光点
        /// 如果池里有光点则从池里取没有则初始化一个
        /// </summary>
        /// <returns></returns>
        public EntityLight GetLight()
        {
            if (lightQueue.Count > 0)
            {
                EntityLight light = lightQueue.Dequeue();
                // A light whose GameObject has been destroyed is dropped and the next one is tried
                // recursively. An empty queue ends in InitLight.
                if (light.GameObject == null)
                    return GetLight();
                light.ResetState();
                return light;
            }
            else
                return InitLight(0, false);
        }

        /// <summary>
        /// Only free lights get cfgId 101, a parked position, a new LightVo and EnterWorld. With
        /// isFree false, the caller gets an entity with none of these set.
        /// </summary>
        private EntityLight InitLight(int index = 0, bool isFree = false)
        {
            EntityLight light = new EntityLight();
            light.isFree = isFree;
            if (isFree)
            {
                light.cfgId = 101;
                light.posX = 10000f;
                light.posY = 10000f;
                light.vo = new LightVo((ulong)index, 0, 101, 0, 0, false, 10000f, 10000f, Time.realtimeSinceStartup);
                light.name = "snake_free";
                light.speedEffectId = 0;
                light.EnterWorld();
            }
            return light;
        }
    }

}
