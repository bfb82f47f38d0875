namespace DORVOZA.Common
{
    /// <summary>
    /// The enums below that go on the wire are sent and read as their numbers ("chattype",
    /// "msgtype", "channeltype"/"subtype", "state", "savetype", "sex", "flag"); the stand-in chat
    /// server uses the same numbers.
    /// </summary>
    public enum ChatType
    {
        SINGLE = 1,
        GROUP = 2,
        CHANNEL = 3
    }

    /// <summary>
    /// 1115 is the world channel (SignOutChannel2C is acted on only for it).
    /// </summary>
    public enum ChannelType
    {
        World = 1115,
        Gang = 1116,
        Neighbor = 1117
    }

    public enum MessageType
    {
        TEXT = 1,
        IMAGE = 2,
        VOICE = 3,
        CARD = 4,
        CANVASS = 5,
        Special = 6
    }

    /// <summary>
    /// Sub types of private and group chat, and a member's flag in a group: the code only passes
    /// the received numbers through.
    /// </summary>
    public enum SingleType
    {
    }

    public enum GroupType
    {
    }

    public enum GroupFlag
    {
    }

    public enum StateType
    {
        Open = 0,
        Shield = 1
    }

    public enum SaveType
    {
        DontSave = 0
    }

    /// <summary>
    /// Sex as the chat service sends it: 1 man, 2 woman.
    /// </summary>
    public enum SexType
    {
        Unshow = 0,
        Man = 1,
        Woman = 2
    }

    public enum SendingDirection
    {
        Send,
        Receive
    }

    public enum SendState
    {
        None
    }
}
