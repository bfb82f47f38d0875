/*
 * Lets outside code push gang, profile, channel and chat-panel changes into the chat module
 * through one shared instance. Gang changes go to the chat manager and channel controller
 * singletons. Profile changes are sent to the server through UserApi.ModifyUserInfo, and panel
 * settings go to the chat system manager. Most profile setters return early when the new value
 * matches the cached user. Each request gets logging callbacks built by DebugLogHttpBack.
 */
using DORVOZA.CCHalf.Util;
using DORVOZA.Common;
using DORVOZA.Common.HttpRequest;
using DORVOZA.CCHalf.Controller;

namespace DORVOZA.CCHalf
{
    /// <summary>
    /// ChatKit has static methods with the same names and bodies, and some of them leave out the
    /// unchanged-value checks made here.
    /// </summary>
    [System.Obsolete("Use this static Class ChatKit")]
    public class CSCallBackController : CSSingleton<CSCallBackController>
    {
        /// <summary>
        /// The number becomes its decimal text, so gang 0 turns into "0" and the string overload
        /// then clears the gang id.
        /// </summary>
        public void ChangeGang(ulong gangId, string gangName)
        {
            ChangeGang(gangId.ToString(), gangName);
        }

        public void ChangeGang(string gangId, string gangName)
        {
            // Asking for the current gang does nothing. The ids are compared as strings, so "12"
            // and "012" count as different.
            if (gangId == DORVOZA.CCHalf.Util.CSSingleton
                <DORVOZA.CCHalf.Controller.CSChatManager>.Instance.GangChannel.ChannelId)
            {
                return;
            }
            // The old gang channel is signed out only when it has an id, so the first join does
            // not sign out an empty channel.
            if (!string.IsNullOrEmpty(DORVOZA.CCHalf.Util.CSSingleton
                <CSChatManager>.Instance.GangChannel.ChannelId))
            {
                DORVOZA.CCHalf.Util.CSSingleton<CSChannelController>.Instance.SignOutChannel(
                    DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.GangChannel);
            }
            // For example, gangId "0" stores a null id while "57" is stored as given; the channel
            // is then joined with whatever SetGangChannel left.
            string c = gangId == "0" ? null : gangId;
            DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.SetGangChannel(c, gangName);
            DORVOZA.CCHalf.Util.CSSingleton<CSChannelController>.Instance.JoinChannel(
                DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.GangChannel);
        }

        public void ChangeSex(int sex)
        {
            // A sex of 0 is ignored here. 0 is also the value the other setters in this class pass
            // in the sex slot of ModifyUserInfo.
            if (Userself.Instance.UserBase.Sex == sex || sex == 0)
            {
                return;
            }
            System.Action OnDone;
            System.Action<string> OnFail;
            DebugLogHttpBack("修改性别", out OnDone, out OnFail);
            UserApi.ModifyUserInfo(null, null, sex, null, null, null, OnDone, OnFail);
        }

        public void ChangeNickName(string nickName)
        {
            if (nickName == null || Userself.Instance.UserBase.Name == nickName)
            {
                return;
            }
            System.Action OnDone;
            System.Action<string> OnFail;
            DebugLogHttpBack("修改昵称", out OnDone, out OnFail);
            UserApi.ModifyUserInfo(null, nickName, 0, null, null, null, OnDone, OnFail);
        }

        public void ChangeHead_img_url(string head_img_url)
        {
            if (head_img_url == null || Userself.Instance.UserBase.Headimg == head_img_url)
            {
                return;
            }
            System.Action OnDone;
            System.Action<string> OnFail;
            DebugLogHttpBack("修改头像", out OnDone, out OnFail);
            UserApi.ModifyUserInfo(head_img_url, null, 0, null, null, null, OnDone, OnFail);
        }

        public void ChangeAddress(string longitude, string latitude, string province, string city)
        {
            string addr;
            // Addr takes the city when it is one of these four names and the province otherwise.
            // For example, city "上海" gives "上海", while any other city gives the province value.
            if (city == "北京" || city == "广州" || city == "上海" || city == "深圳")
            {
                addr = city;
            }
            else
            {
                addr = province;
            }
            User user = Userself.Instance;
            // Nothing is saved when the chosen address equals the cached one, so a move within the
            // same province keeps the old coordinates. The local fields are written before the
            // nearby channel is joined and the request is sent.
            if (addr == null || addr == user.UserBase.Addr)
            {
                return;
            }
            user.UserBase.Longitude = longitude;
            user.UserBase.Latitude = latitude;
            user.UserBase.Addr = addr;
            DORVOZA.CCHalf.Util.CSSingleton<CSChannelController>.Instance.JoinNearByChannel();
            System.Action OnDone;
            System.Action<string> OnFail;
            DebugLogHttpBack("修改角色address", out OnDone, out OnFail);
            UserApi.ModifyUserInfo(null, null, 0, user.UserBase.Addr, null, null, OnDone, OnFail);
        }

        public void FollowUser(string uuid, bool isFollow)
        {
            UserApi.UserAct act;
            if (isFollow)
            {
                act = UserApi.UserAct.follow;
            }
            else
            {
                act = UserApi.UserAct.unfollow;
            }
            UserApi.UserOperate(uuid, act);
        }

        public void OpenOrCloseChannel(bool isOpen)
        {
            DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.OpenOrCloseChannel(isOpen);
        }

        public void SetCanSpeak(bool canSpeak)
        {
            UI.CSChatSystemMgr.Instance.SetBool(canSpeak);
        }

        public void SetVisiable(bool isVisiable)
        {
            UI.CSChatSystemMgr.Instance.SetVisible(isVisiable);
        }

        /// <summary>
        /// Builds the pair of callbacks passed to ModifyUserInfo. Both capture the label and write
        /// it to the debug log, the failure one adding the error text.
        /// </summary>
        private void DebugLogHttpBack(string done, out System.Action onDone, out System.Action<string> onFail)
        {
            onDone = delegate ()
            {
                SystemLog.Debug(done + " 成功");
            };
            onFail = delegate (string error)
            {
                SystemLog.Debug(done + " 失败 " + error);
            };
        }
    }
}
