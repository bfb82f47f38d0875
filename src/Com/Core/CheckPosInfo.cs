/*
 * A small record of the next point to check on a path (position, heading and distance), plus a
 * static queue that recycles these records. GetCheckPos overwrites all three fields of a queued
 * record, or allocates a new one when the queue is empty. Callers hand records back with
 * ReturnCheckPos when they are done.
 */
namespace Com.Core
{
    using System.Collections.Generic;
    using UnityEngine;

    public class CheckPosInfo
    {
        //下一次检查的坐标
        public Vector3 checkPos;
        //下一次的检查朝向
        public float checkFace;
        //到达检查位置的距离
        public float checkDist;

        public CheckPosInfo(Vector3 checkPos, float dface, float dist)
        {
            this.checkPos = checkPos;
            this.checkFace = dface;
            this.checkDist = dist;
        }
    }

    public class CheckPosPool
    {
        /// <summary>
        /// 200 only presizes the queue. It grows past that, and nothing limits how many records are
        /// returned.
        /// </summary>
        private static Queue<CheckPosInfo> cacheList = new Queue<CheckPosInfo>(200);

        public static void ReturnCheckPos(CheckPosInfo info)
        {
            cacheList.Enqueue(info);
        }

        public static CheckPosInfo GetCheckPos(Vector3 checkPos, float dface, float dist)
        {
            if (cacheList.Count > 0)
            {
                CheckPosInfo info = cacheList.Dequeue();
                info.checkPos = checkPos;
                info.checkDist = dist;
                info.checkFace = dface;
                return info;
            }
            else
            {
                return new CheckPosInfo(checkPos, dface, dist);
            }
        }
    }
}
