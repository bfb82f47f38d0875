/*
 * Holds the state of one pooled snake body segment: its transform, sprite renderer, optional glow
 * sprite and glow object, speed, and the uuid that selects its pool in BodyPool. Setting pos
 * copies only x and y into the cached vector and then moves the transform.
 */
using UnityEngine;
using Com.Game.Data;

namespace Com.Core
{
    public class BodyInfo
    {
        public string name;
        public ulong uuid;
        public int index;
        public Transform body;        
        public GameObject lightGo;
        public float speed;//蛇节移动速度
        public SpriteRenderer renderer;
        //-1表示占用 default 
        // > 0表示开始真正删除的时间
        public float deleteTime = -1;//当前蛇的生命时间
        
        public int face = 0;
        public SpriteRenderer light = null;
        private Vector3 _pos = Vector3.zero;

        public BodyInfo(int index, Transform body, SpriteRenderer sr, float speed)
        {
            this.index = index;
            this.body  = body;
            this.renderer = sr;
            this.speed = speed;
        }
        /// <summary>
        /// 设置设置身体的位置信息
        /// </summary>
        /// <param name="value"></param>
        public Vector3 pos { 
            get
            {
                return _pos;
            }
            set
            {
                _pos.x = value.x;
                _pos.y = value.y;
                // The whole cached vector is assigned, and its z is never written, so the
                // transform's z is always set to 0 whatever z the incoming value had.
                body.position = pos;
            }
        }
    }
}
