/*
 * Base for outgoing MQTT messages: each subclass picks a topic pattern through the constructor,
 * supplies its protocol ID and writes its JSON body. QoS and retain default to 0 and false.
 */
using LitJson;

namespace DORVOZA.Common.Network
{
    public abstract class MqttSendMessage : ISendProtocol
    {
        public enum MsgTopic
        {
            ToServer,
            ToChat,
            ToGroupChat,
            ToChannelChat
        }

        /// <summary>
        /// Indexed by the MsgTopic value, so this array has to keep the same order as the enum.
        /// </summary>
        private static string[] topicFormat = { "/sys/{0}/w", "/chat/user/{0}", "/chat/group/{0}", "/chat/channel/{0}" };
        protected string topic;
        protected MqttSendMessage(MsgTopic topicType)
        {
            topic = topicFormat[(int)topicType];
        }


        public abstract int ID { get; }
        public virtual string Topic
        {
            get
            {
                // Default for server-bound messages: user "u1" gives "/sys/u1/w"; the chat
                // subclasses override this with their own id.
                return string.Format(topic, Userself.Instance.UserBase.Uuid);
            }
        }
        public virtual byte Qos_Level
        {
            get
            {
                //qos_level 应答等级，0表示不需要应答，1或2表示需要应答。需要应答的承载的数据报文中需要包含序号以供确认
                return QOS_LEVEL_AT_MOST_ONCE;
            }
        }
        public virtual bool Retain
        {
            get { return false; }
        }
        public const byte QOS_LEVEL_AT_MOST_ONCE = 0;
        public const byte QOS_LEVEL_AT_LEAST_ONCE = 1;
        public const byte QOS_LEVEL_EXACTLY_ONCE = 2;

        public abstract void Write(JsonData jd);
    }
}
