/*
 * Loads a sprite for a URL, keeping only weak references so unused sprites can be collected, and
 * merges requests for a URL already loading into one set of callbacks. A null or empty URL gets
 * onDone(null) at once, and a live cached sprite is returned synchronously. Otherwise a single
 * EasyWWW load runs and, on success or failure, every waiting callback fires once and the URL
 * leaves the wait list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DORVOZA.Common
{
    public class SpriteMgr : Singleton<SpriteMgr>, ISpriteMgr
    {
        private Dictionary<string, WeakReference> spriteCache = new Dictionary<string, WeakReference>();
        class WaitLoad
        {
            public Action<Sprite> onDone;
            public Action<string> onFail;
        }
        private Dictionary<string, WaitLoad> waitLoadList = new Dictionary<string, WaitLoad>();

        public void GetSprite(string url, Action<Sprite> callback)
        {
            GetSprite(url, callback, null);
        }

        public void GetSprite(string url, Action<Sprite> onDone, Action<string> onFail)
        {
            WeakReference w = null;
            WaitLoad wl = null;
            Sprite cached = null;
            if (String.IsNullOrEmpty(url))
            {                
                if (onDone != null)
                {
                    onDone(null);
                }
            }
            else if (spriteCache.TryGetValue(url, out w) && (cached = w.Target as Sprite) != null)
            {
                if (onDone != null)
                {
                    onDone(cached);
                }
            }
            else if (waitLoadList.TryGetValue(url, out wl))
            {
                // Remove-then-add keeps a caller who asks twice from being called twice.
                wl.onDone -= onDone;
                wl.onFail -= onFail;
                wl.onDone += onDone;
                wl.onFail += onFail;
            }
            else
            {
                WaitLoad newWl = new WaitLoad();
                newWl.onDone = onDone;
                newWl.onFail = onFail;
                waitLoadList.Add(url, newWl);
                EasyWWW.Load(url, (texture) =>
                {
                    // The sprite spans the whole downloaded texture at full size, with its pivot
                    // at the bottom-left corner; nothing is scaled here.
                    Sprite s = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                    s.name = url;

                    WeakReference cacheRef;
                    // An entry may already exist with a dead target, so it is reused; adding it
                    // again would throw on the duplicate key.
                    if (spriteCache.TryGetValue(url, out cacheRef))
                    {
                        cacheRef.Target = s;
                    }
                    else
                    {
                        cacheRef = new WeakReference(s);
                        spriteCache.Add(url, cacheRef);
                    }

                    WaitLoad callList = null;
                    if (waitLoadList.TryGetValue(url, out callList))
                    {
                        // Removed before calling back, so a callback that asks for the same URL
                        // gets the cache hit instead of joining a list that is being finished.
                        waitLoadList.Remove(url);
                        if (callList.onDone != null)
                            callList.onDone(s);
                    }
                },
                (msg) =>
                {
                    WaitLoad callList = null;
                    if (waitLoadList.TryGetValue(url, out callList))
                    {
                        waitLoadList.Remove(url);
                        if (callList.onFail != null)
                            callList.onFail(msg);
                    }
                });
            }
        }
    }
}
