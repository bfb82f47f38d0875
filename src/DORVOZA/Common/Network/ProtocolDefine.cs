/*
 * Defines the numeric code for every message exchanged with the chat server and wires the messages
 * up. RegisterAll builds one factory per code and passes the array to
 * ProtocolMgr.Instance.RegisteFactory, and the Send extension hands an outgoing protocol to
 * MqttApi.Instance.Publish. Each protocol class and its factory return one of these codes as ID,
 * so a new message needs an enum member, a class, a factory and an entry in RegisterAll.
 */
using UnityEngine;

namespace DORVOZA.Common.Network
{
    public static class ProtocolDefine
    {
        /// <summary>
        /// 所有协议代码，最好按功能模块定义号段
        /// </summary>
        public enum ProtocolCode
        {
            /// <summary>
            /// Codes are grouped by module in blocks of a thousand: 100000 for login, 102000 for
            /// chat, 103000 for group chat and 104000 for channel chat. A 2S request is usually
            /// followed by its 2C reply, for example 103005 and 103006.
            /// </summary>
            Login2S = 100000, //登录
            Login2C = 100001,
            Reconnect2S = 100002, //短线重连
            /// <summary>
            /// 聊天模块代码号段
            /// </summary>
            Chat2SandC = 102000, //聊天
            IsChatSuccess2C = 102050,
            /// <summary>
            /// 群聊模块代码号段
            /// </summary>
            GroupChat2SandC = 103000, //群聊消息
            CreateGroup2S = 103001, //建群
            CreateGroup2C = 103002,
            InviteGroup2S = 103003, //邀请入群
            InviteGroup2C = 103004,
            ChangeGroupName2S = 103005, //改变群名
            ChangeGroupName2C = 103006,
            SignOutGroup2S = 103009, //退群
            SignOutGroup2C = 103010,
            KickOutGroup2S = 103011, //踢出群
            KickOutGroup2C = 103012,
            IsGroupChatSuccess2C = 103050,
            /// <summary>
            /// 频道聊天模块代码号段
            /// </summary>
            ChannelChat2SandC = 104000, //频道聊天消息
            CreateChannel2S = 104001, //建立频道
            /// <summary>
            /// Joining has only a 2C code, and 104002 and 104003 are unassigned.
            /// </summary>
            JoinChannel2C = 104004, //加入频道
            ChangeChannelName2S = 104005, //改变频道名
            ChangeChannelName2C = 104006, //改变频道名
            SignOutChannel2S = 104009, //退出频道
            SignOutChannel2C = 104010, //收到频道有人退出通知
            KickOutChannel2S = 104011, //大V把人从频道中删除
            KickOutChannel2C = 104012, //收到频道群发信息，某人被删除
            ShieldChannel2S = 104013, //屏蔽频道消息
            ShieldChannel2C = 104014,
            IsChannelChatSuccess2C = 104050
        }

        /// <summary>
        /// 所有协议类，主动注册工厂，需要使工厂可被调
        /// </summary>
        internal static void RegisterAll()
        {
            // Lists factories for all 29 codes in the same order as the enum, and a code left out
            // here gets no factory registered.
            IProtocolFactory[] factorys = new IProtocolFactory[]{
            new Login2SFactory(),
            new Login2CFactory(),
            new Reconnect2SFactory(),
            new Chat2SandCFactory(),
            new IsChatSuccess2CFactory(),
            new GroupChat2SandCFactory(),
            new CreateGroup2SFactory(),
            new CreateGroup2CFactory(),
            new InviteGroup2SFactory(),
            new InviteGroup2CFactory(),
            new ChangeGroupName2SFactory(),
            new ChangeGroupName2CFactory(),
            new SignOutGroup2SFactory(),
            new SignOutGroup2CFactory(),
            new KickOutGroup2SFactory(),
            new KickOutGroup2CFactory(),
            new IsGroupChatSuccess2CFactory(),
            new ChannelChat2SandCFactory(),
            new CreateChannel2SFactory(),
            new JoinChannel2CFactory(),
            new ChangeChannelName2SFactory(),
            new ChangeChannelName2CFactory(),
            new SignOutChannel2SFactory(),
            new SignOutChannel2CFactory(),
            new KickOutChannel2SFactory(),
            new KickOutChannel2CFactory(),
            new ShieldChannel2SFactory(),
            new ShieldChannel2CFactory(),
            new IsChannelChatSuccess2CFactory()
            };
            ProtocolMgr.Instance.RegisteFactory(factorys);
        }

        /// <summary>
        /// Being an extension method, it lets a caller write message.Send() on any ISendProtocol.
        /// </summary>
        public static void Send(this ISendProtocol data)
        {
            MqttApi.Instance.Publish(data);
        }
    }
}
