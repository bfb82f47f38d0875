/*
 * Caches users by uuid together with a last-access time in seconds (Time.time), and each read
 * refreshes that time. A coroutine started in Init sweeps the cache every REST_TIME seconds and
 * evicts entries idle longer than MAXTIME. Users missing from the cache are fetched through
 * UserApi and cached on success. Init must run first, because it creates both dictionaries.
 */
using System;
using System.Collections.Generic;
using DORVOZA.Common;
using DORVOZA.CCHalf.Util;
using DORVOZA.CCHalf.Model;
using DORVOZA.Common.HttpRequest;
using UnityEngine;

namespace DORVOZA.CCHalf.Controller
{
    public class CSUserController : CSSingleton<CSUserController>
    {
        private Dictionary<string, CSUser> userDic;
        private Dictionary<string, float> userCacheTime;

        /// <summary>
        /// MAXCNT caps how many entries the sweep checks before yielding a frame; MAXTIME is the
        /// idle limit in seconds.
        /// </summary>
        private const int MAXCNT = 100;
        private const int MAXTIME = 300;

        public override void Init()
        {
            userDic = new Dictionary<string, CSUser>();
            userCacheTime = new Dictionary<string, float>();
            ThreadManager.StartCoroutine(ClearTimer());
        }

        public override void OnDestroy()
        {
            ThreadManager.StopCoroutine(ClearTimer());
        }

        /// <summary>
        /// Reads the cache only: a miss returns null and starts no fetch.
        /// </summary>
        public CSUser GetUser(string uuid)
        {
            if (userDic.ContainsKey(uuid))
            {
                userCacheTime[uuid] = Time.time;
                return userDic[uuid];
            }
            else
                return null;
        }

        /// <summary>
        /// A cache hit calls back synchronously; a miss fetches remotely, and a failure calls back
        /// with null, so callers must handle null.
        /// </summary>
        public void GetUserAsync(string uuid, Action<CSUser> callback)
        {
            if (userDic.ContainsKey(uuid))
            {
                userCacheTime[uuid] = Time.time;
                callback(userDic[uuid]);
                return;
            }
            GetUserHomePage(uuid, callback, (string error) =>
                {
                    SystemLog.Info("获取用户个人信息失败 " + error);
                    callback(null);
                });
        }

        /// <summary>
        /// Keyed by the user's uuid; caching again overwrites the old entry and resets its timer.
        /// </summary>
        public void CacheUser(CSUser user)
        {
            userDic[user._User.UserBase.Uuid] = user;
            userCacheTime[user._User.UserBase.Uuid] = Time.time;
        }

        private const float REST_TIME = 120.0f;

        System.Collections.IEnumerator ClearTimer()
        {
            while (true)
            {
                float currentTime = Time.time;
                // Iterates over a copy of the keys so that entries can be removed during the loop.
                List<string> uuids = new List<string>(userCacheTime.Keys);
                int currentIdx = 0;
                for (int i = 0; i < uuids.Count; ++i)
                {
                    float lastTime = userCacheTime[uuids[i]];
                    // Example: last accessed at 10 s and swept at 320 s gives 310 > 300, so the
                    // entry is evicted.
                    if (currentTime - lastTime > MAXTIME)
                    {
                        userDic.Remove(uuids[i]);
                        userCacheTime.Remove(uuids[i]);
                    }
                    // The test uses the value before the increment, so the sweep yields a frame
                    // after every 102 entries checked.
                    if (currentIdx++ > MAXCNT)
                    {
                        currentIdx = 0;
                        yield return null;
                    }
                }
                yield return new WaitForSeconds(REST_TIME);
            }
        }

        /// <summary>
        /// Wraps the fetched user, caches it and then calls onDone; onFail is passed straight to
        /// UserApi.
        /// </summary>
        public void GetUserHomePage(string uuid, Action<CSUser> onDone, Action<string> onFail)
        {
            UserApi.GetUser(uuid, delegate(Common.User user)
            {
                CSUser csUser = new CSUser(user);
                CacheUser(csUser);
                if(onDone != null)
                    onDone(csUser);
            }, onFail);
        }

    }
}
