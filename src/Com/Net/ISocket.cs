/*
 * Declares the contract for a game network connection: primary and BGP endpoints, delay and
 * receive-traffic limits, message counters, and operations to connect, reconnect, send, heartbeat
 * and close. Status changes and received data reach callers through the listeners they register.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Com.Net
{
    public delegate void ConnectCallBack();


    public interface ISocket
    {

        //连接类型
        SocketType type { get; set; }
        //连接IP
        string ip { get; set; }
        //BGP连接IP
        string bgpIp { get; set; }
        //目标IP
        string destIp { get; set; }

        /// <summary>
        /// currIp and currPort can be set separately from the primary and BGP pairs given to
        /// StartConnect.
        /// </summary>
        string currIp { get; set; }
        //连接端口
        int port { get; set; }
        //BGP连接端口
        int bgpPort { get; set; }

        int currPort { get; set; }


        IPAddress address { get; set; }

        /// <summary>
        /// delay can only be read here, while avgDelay can also be set.
        /// </summary>
        uint delay { get; }

        uint avgDelay { get; set; }

        uint maxDealMsgNum { get; set; }

        int waitReceByte { get; set; } //待流量

        float waitReceTime { get; set; } //待时间

        int maxWaitReceByte { get; set; } //容错流量

        int maxCanReceByte { get; set; } //进行客户端限制白屏

        int canReceByte { get; set; } //协议流量



        long msgSendCount { get; set; }
        long msgReceCount { get; set; }

        //是否正在使用BGP连接
        bool IsUseBgp();
        //是否连接成功
        bool IsConnected();
        //是否正在重连
        bool IsReconnecting();
        // 是否打印日志
        bool IsPrintCmd { get; set; }
        //开始连接
        void StartConnect(string ip, int port, string bgpIp, int bgpPort);
        //重连
        void Reconnect(float tryTime);

        /// <summary>
        /// The command id is a short, so it must fit in -32768 to 32767.
        /// </summary>
        void Send(MemoryStream msdata, short cmd);
        //设置状态监听
        void SetStatusListener(NetStatusCallback listener);
        //设置数据监听
        void SetDataListenner(NetDataCallback callback);
        //关闭
        void Close(bool isTimeout = false);
        //计算 update
        void Update();

        void StopSend();

        void SendHeartbeat();

        void ClearHeartbeatCount();

    }
}
