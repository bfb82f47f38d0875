/*
 * Pairs a pooled wear transform with its sprite renderer and a face value. BodyPool creates these,
 * hands them out and queues them again.
 */
using UnityEngine;

namespace Com.Core
{
    public class WearInfo
    {
        public Transform wear;
        public SpriteRenderer renderer;
        public int face;

        public WearInfo(Transform wear, SpriteRenderer sr)
        {
            this.wear = wear;
            this.renderer = sr;
        }
    }
}
