/*
 * Singleton pool of LightVo data records. Init fills it with zeroed records. GetLightVo overwrites
 * the nine constructor values on a dequeued record, or builds a new one when the pool is empty,
 * and ReturnLightVo queues non-null records.
 */
using Com.Game.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;


namespace Com.Core
{
    public class LightVoPools : Singleton<LightVoPools>
    {
        /// <summary>
        /// 光点数据池
        /// </summary>
        private Queue<LightVo> lightQueue = new Queue<LightVo>();
        /// <summary>
        /// 缓存光点数据个数默认
        /// </summary>
        private const int CACHE_LIGHT_NUM = 300;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(int count = CACHE_LIGHT_NUM)
        {
            for (int i = 0; i < count; i++)
            {
                lightQueue.Enqueue(InitLightVo(0, 0, 0, 0, 0, false, 0f, 0f, 0f));
            }
        }

        public void Clear()
        {

        }

        public void ReturnLightVo(LightVo light)
        {
            // Null is skipped, so LightPools.ReturnLight can pass a light whose vo was never set.
            if (light != null)
            {
                lightQueue.Enqueue(light);
            }
        }

        /// <summary>
        /// Each of the nine arguments is written over the reused record. For example, a record last
        /// used with id 7 comes back carrying id 12 and the new position and time.
        /// </summary>
        public LightVo GetLightVo(ulong id, ulong ownerId, int cfgId, int bornType, int radius, bool isBig, float posX, float posY, float time)
        {
            if (lightQueue.Count > 0)
            {
                LightVo vo = lightQueue.Dequeue();
                vo.id = id;
                vo.ownerId = ownerId;
                vo.cfgId = cfgId;
                vo.bornType = bornType;
                vo.radius = radius;
                vo.isBig = isBig;
                vo.posX = posX;
                vo.posY = posY;
                vo.createTime = time;
                return vo;
            }
            else
                return InitLightVo(id, ownerId, cfgId, bornType, radius, isBig, posX, posY, time);
        }

        /// <summary>
        /// Both GetLightVo paths end up with the same constructor call, so a new record and a
        /// reused one carry the same values.
        /// </summary>
        private LightVo InitLightVo(ulong id, ulong ownerId, int cfgId, int bornType, int radius, bool isBig, float posX, float posY, float time)
        {
            LightVo vo = new LightVo(id, ownerId, cfgId, bornType, radius, isBig, posX, posY, time);
            return vo;
        }
    }

}
