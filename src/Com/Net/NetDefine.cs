/*
 * Connection status values, callback signatures for status and received data, and socket kinds.
 */
namespace Com.Net
{
    /// <summary>
    /// 网络状态.
    /// </summary>
    public enum NetStatus
    {
        None,
        LinkFail,
        Linking,
        LinkOk,
        LinkTimeout,
    }


    public delegate void NetStatusCallback(NetStatus status);
    public delegate void NetDataCallback(INetData receiveData);
    public enum SocketType
    {
        MainSocket = 0,
        FightSocket,
        WatchSocket,
        /// <summary>
        /// Game is an alias of MainSocket, so both equal 0.
        /// </summary>
        Game = MainSocket,
    }
}
