/*
 * Wraps the user-related HTTP endpoints and keeps a timed in-memory cache of profile pages.
 * GetUser answers from personCache when it can. Otherwise it starts a coroutine that waits until
 * fewer than MAX_REQUEST_OF_GET_PERSON requests are in flight, calls GetUserHomePage, and stores
 * the parsed User with its access time. A second coroutine, started from the static constructor,
 * periodically drops entries left unused too long. personCache, personCacheTime and currentRequest
 * are static state shared by these coroutines and callbacks. The other methods each build a single
 * request: follow actions, profile edits and the follow list.
 */
using LitJson;
using DORVOZA.Common.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORVOZA.Common.HttpRequest
{
    public static class UserApi
    {
        /// <summary>
        /// UserOperate sends each member as its own lowercase name through userActDic; for example,
        /// UserAct.black becomes act=black.
        /// </summary>
        public enum UserAct
        {
            follow,
            unfollow,
            up,
            enemy,
            black,
            unblack
        }
        /// <summary>
        /// Sent as its integer value, so AllUser is 0 and FollowEachOther is 1.
        /// </summary>
        public enum FollowFilterRelation
        {
            AllUser,
            FollowEachOther
        }
        /// <summary>
        /// Also sent as an integer; the explicit values make Time 1 and IsOnline 2.
        /// </summary>
        public enum FollowSort
        {
            Time = 1,
            IsOnline = 2
        }
        /// <summary>
        /// Number of home-page requests started by RoutineForGetPerson and not yet answered; it is
        /// raised before the call and lowered in both callbacks.
        /// </summary>
        static int currentRequest = 0;
        private const int MAX_REQUEST_OF_GET_PERSON = 10;
        /// <summary>
        /// Both values are seconds compared against Time.time. An entry touched at t=10 survives a
        /// scan at t=125 (130 is not below 125) and is removed at the next scan, about 120 s later,
        /// so an unused entry can stay for nearly 240 s.
        /// </summary>
        private const float TIME_TO_CHECK_PERSON_CACHE = 2 * 60;
        private const float TIME_TO_CLEAN_PERSON_CACHE = 2 * 60;
        /// <summary>
        ///     存储个人主页信息是,的uuid
        /// </summary>
        static Dictionary<string, User> personCache = new Dictionary<string, User>();
        /// <summary>
        ///     存储个人主页信息的缓存时间
        /// </summary>
        static Dictionary<string, float> personCacheTime = new Dictionary<string, float>();

        /// <summary>
        ///     以枚举值为索引的字符数组,用于转换
        /// </summary>
        static readonly Dictionary<UserAct, string> userActDic;
        /// <summary>
        /// Fills userActDic with every UserAct member, so UserOperate's lookup cannot miss for a
        /// declared value. It then starts the cache-cleaning coroutine once, on the first use of
        /// the class.
        /// </summary>
        static UserApi()
        {
            
            Dictionary<UserAct, string> temp = new Dictionary<UserAct, string>();
            temp.Add(UserAct.follow, "follow");
            temp.Add(UserAct.unfollow, "unfollow");
            temp.Add(UserAct.up, "up");
            temp.Add(UserAct.enemy, "enemy");
            temp.Add(UserAct.black, "black");
            temp.Add(UserAct.unblack, "unblack");
            userActDic = temp;
            InitUserCache();
        }

        static void InitUserCache()
        {
            ThreadManager.StartCoroutine(CheckForCleanCache());
        }

        /// <summary>
        ///     直接获取用户信息,如果缓存有则直接返回,
        ///     如果没有则请求(并发数有控制)
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="onDone"></param>
        /// <param name="onFail"></param>
        public static void GetUser(string uuid, Action<User> onDone, Action<string> onFail = null)
        {
            User person;
            // A hit refreshes the entry's time, so a user looked up often never expires, and
            // onDone runs before GetUser returns. A miss answers later. Two misses for the same
            // uuid before the first reply each start a request, and the later reply overwrites the
            // cache.
            if (personCache.TryGetValue(uuid, out person))
            {
                personCacheTime[uuid] = Time.time;
                onDone(person);
            }
            else
            {
                ThreadManager.StartCoroutine(RoutineForGetPerson(uuid, onDone, onFail));
            }
        }

        /// <summary>
        ///     控制并发
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="onDone"></param>
        /// <param name="onFail"></param>
        /// <returns></returns>
        private static IEnumerator RoutineForGetPerson(string uuid, Action<User> onDone, Action<string> onFail = null)
        {
            // An empty or null uuid ends the routine silently: neither onDone nor onFail is ever
            // called.
            if (string.IsNullOrEmpty(uuid))
                yield break;
            // Polls once per frame until a slot frees. With 10 requests in flight, an eleventh
            // caller waits until one of them reports back.
            while (currentRequest >= MAX_REQUEST_OF_GET_PERSON)
            {
                yield return null;
            }
            currentRequest++;
            GetUserHomePage(uuid,
                (person) =>
                {
                    // The slot is released before anything else in both callbacks, so a waiting
                    // routine can proceed even if onDone throws.
                    currentRequest--;
                    personCache[uuid] = person;
                    personCacheTime[uuid] = Time.time;
                    onDone(person);
                },
                (error) =>
                {
                    currentRequest--;
                    // A caller-supplied onFail receives the error directly, and no retry is made.
                    if (onFail != null)
                        onFail(error);
                    else
                        GetUserFail(uuid, onDone, error);
                });
        }

        private static void GetUserFail(string uuid, Action<User> onDone, string error)
        {
            SystemLog.Info("缓存获取个人主页信息失败," + error);
            // One retry; its own failure is only logged.
            GetUser(uuid, onDone, SystemLog.Info);
        }
        /// <summary>
        ///     协成,用于定时检查缓存,清理无用缓存
        /// </summary>
        /// <returns></returns>
        private static IEnumerator CheckForCleanCache()
        {
            while (true)
            {
                float time = Time.time;
                int removeNum = 0;
                // Keys are copied first because entries are removed during the loop, and removing
                // from a Dictionary while enumerating it would throw.
                List<string> personuuids = new List<string>(personCacheTime.Keys);
                for (int i = 0; i < personuuids.Count; i++)
                {
                    var personuuid = personuuids[i];
                    if (personCacheTime[personuuid] + TIME_TO_CLEAN_PERSON_CACHE < time)
                    {
                        personCacheTime.Remove(personuuid);
                        personCache.Remove(personuuid);
                    }
                    // removeNum counts every key inspected, not only removed ones. The
                    // post-increment compares the old value, so the loop yields one frame after
                    // every 12 keys (old values 0 through 11), spreading a large cache over
                    // several frames.
                    if (removeNum++ > MAX_REQUEST_OF_GET_PERSON)
                    {
                        removeNum = 0;
                        yield return null;
                    }
                }
                // The wait starts after the scan ends, so the gap between scans is 120 s plus the
                // frames the scan itself yielded.
                yield return new WaitForSeconds(TIME_TO_CHECK_PERSON_CACHE);
            }
        }
        /// <summary>
        /// 用户喜好
        /// </summary>
        /// <param name="to_uid"></param>
        /// <param name="act"></param>
        /// <param name="onDone"></param>
        /// <param name="onFail"></param>
        public static void UserOperate(string to_uid, UserAct act, Action onDone = null, Action<string> onFail = null)
        {
            // userActDic turns the enum into the act value; the non-generic GetHttp is used and
            // onDone takes no arguments.
            var url = new URL("/v2/user/operate?");
            url.Add("to_uid", to_uid);
            url.Add("act", userActDic[act]);
            url.AddTsAndMd5();
            HttpUtil.GetHttp(url, null, onDone, onFail);
        }
        //个人主页
        public static void GetUserHomePage(string uuid, Action<User> onDone, Action<string> onFail = null)
        {
            URL url = new URL("/v2/user/home_page?");
            url.Add("friend_uid", uuid);
            url.AddTsAndMd5();
            HttpUtil.HttpOperate(url, null,
                (jd) =>
                {
                    // Both parts of User come from one reply: GetUserHomePage2C reads the whole
                    // jd, while the counters and flags are read from jd["data"].
                    User person = new User();
                    try
                    {
                        GetUserHomePage2C homePage = new GetUserHomePage2C();
                        homePage.Read(jd);

                        person.UserBase = homePage;
                        // Missing fields under data throw inside this block; onFail is then
                        // called instead of onDone.
                        var data = jd["data"];

                        person.FansNum = data["fans_num"].ToString();
                        person.FollowNum = data["follow_num"].ToString();
                        person.BlackNum = data["black_num"].ToString();
                        person.EnemyNum = data["enemy_num"].ToString();
                        // Flags go through JsonUtil.ToBoolean; counts and distance are kept as the
                        // string form of their JSON values.
                        person.IsOnline = JsonUtil.ToBoolean(data["is_online"]);
                        person.Followed = JsonUtil.ToBoolean(data["followed"]);
                        person.Blacked = JsonUtil.ToBoolean(data["blacked"]);
                        person.Upped = JsonUtil.ToBoolean(data["upped"]);
                        person.IsEnemy = JsonUtil.ToBoolean(data["is_enemy"]);
                        person.UpNum = data["up_num"].ToString();
                        person.Distance = data["distance"].ToString();
                    }
                    catch (Exception e)
                    {
                        // Returning here keeps onDone from firing with a half-filled User; when
                        // onFail is null the error is simply dropped.
                        if (onFail != null)
                            onFail(e.Message);
                        return;
                    }
                
                    if (onDone != null)
                        onDone(person);
                }, onFail);
        }

        /// <summary>
        ///     修改用户信息
        /// </summary>
        /// <param name="head_img_url"></param>
        /// <param name="nickname"></param>
        /// <param name="sex"></param>
        /// <param name="address"></param>
        /// <param name="desc"></param>
        /// <param name="ext"></param>
        /// <param name="onDone"></param>
        /// <param name="onFail"></param>
        public static void ModifyUserInfo(string head_img_url = null, string nickname = null, int sex = 0, string address = null, string desc = null, string ext = null, Action onDone = null, Action<string> onFail = null)
        {
            JsonData jd = new JsonData();
            bool canSend = false;//有数据才请求，没数据可能会清空数据
            // Userself.Instance is updated as each field is added and before the request is sent,
            // so the local profile shows the new values whatever the server replies.
            User res = Userself.Instance;
            if (head_img_url != null)
            {
                jd["head_img_url"] = head_img_url;
                res.UserBase.Headimg = head_img_url;
                canSend = true;

            }
            if (nickname != null)
            {
                jd["nickname"] = nickname;
                res.UserBase.Name = nickname;
                canSend = true;
            }
            // sex uses 0 to mean "leave unchanged", so 0 itself is never sent. The string fields
            // use null the same way, while an empty string is sent and applied.
            if (sex != 0)
            {
                jd["sex"] = sex;
                res.UserBase.Sex = sex;
                canSend = true;
            }
            if (address != null)
            {
                jd["address"] = address;
                res.UserBase.Addr = address;
                canSend = true;
            }
            if (desc != null)
            {
                jd["desc"] = desc;
                res.UserBase.Desc = desc;
                canSend = true;
            }
            if (ext != null)
            {
                jd["ext"] = ext;
                res.UserBase.Ext = ext;
                canSend = true;
            }
            if (canSend)
            {
                // All changed fields go as one JSON object, URL-encoded into a single data
                // parameter; passing only nickname "x" sends {"nickname":"x"}.
                string data = HttpApi.URLEncode(jd.ToJson());
                URL url = new URL("/v2/user/modify_info?");
                url.Add("data", data);
                url.AddTsAndMd5();
                HttpUtil.GetHttp(url, null, onDone, onFail);
            }
        }
        /// <summary>
        /// 获取关注列表
        /// </summary>
        /// <param name="filterName">搜索关键字</param>
        /// <param name="filterRelation">关系过滤，默认AllUser</param>
        /// <param name="page">页码</param>
        /// <param name="sort">排序，默认FollowSort.Time</param>
        /// <param name="onDone"></param>
        /// <param name="onFail"></param>
        public static void GetFollowList(string filterName, int page, Action<GetFollowList2C> onDone, Action<string> onFail = null, FollowFilterRelation filterRelation = FollowFilterRelation.AllUser, FollowSort sort = FollowSort.Time)
        {
            URL url = new Network.URL("/service/user/follow_list?");
            // filter_name is left out when empty or null, while the enums and page are always sent
            // as integers. With the defaults and page 1, the request sends filter_relation=0,
            // sort=1 and page=1.
            if (!string.IsNullOrEmpty(filterName))
                url.Add("filter_name", filterName);
            url.Add("filter_relation", ((int)filterRelation).ToString());
            url.Add("sort", ((int)sort).ToString());
            url.Add("page", page.ToString());
            url.AddTsAndMd5();
            HttpUtil.GetHttp<GetFollowList2C>(url, null, onDone, onFail);
        }
    }
}
