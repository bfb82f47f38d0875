using System;
using UnityEngine;

namespace DORVOZA.Common
{
    /// <summary>
    /// Loads a sprite (head image) by url or name.
    /// </summary>
    public interface ISpriteMgr
    {
        void GetSprite(string url, Action<Sprite> callback);
        void GetSprite(string url, Action<Sprite> onDone, Action<string> onFail);
    }
}
