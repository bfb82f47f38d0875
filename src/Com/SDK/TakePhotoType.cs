/*
 * Photo-taking purposes; only PersonCenter, valued 1, exists.
 */
using UnityEngine;

namespace Com.SDK
{
    public enum TakePhotoType
    {
        PersonCenter = 1,
    }
}
