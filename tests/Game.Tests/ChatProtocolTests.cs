using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DORVOZA.Common;
using DORVOZA.Common.Network;
using MQTTnet;
using MQTTnet.Server;
using Xunit;

/// <summary>
/// The chat kit's MQTT side against an in-process MQTTnet broker on loopback.
/// </summary>
public class ChatProtocolTests : IDisposable
{
    private readonly MqttServerFactory factory = new MqttServerFactory();
    private readonly MqttServer broker;
    private readonly int port;

    public ChatProtocolTests()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        broker = factory.CreateMqttServer(factory.CreateServerOptionsBuilder()
            .WithDefaultEndpoint().WithDefaultEndpointBoundIPAddress(IPAddress.Loopback).WithDefaultEndpointPort(port).Build());
        broker.StartAsync().GetAwaiter().GetResult();
    }

    public void Dispose()
    {
        broker.StopAsync(factory.CreateMqttServerStopOptionsBuilder().Build()).GetAwaiter().GetResult();
        broker.Dispose();
    }

    [Fact]
    public async Task FramesOnTheUsersTopicReachTheListenersOfTheirCodesClasses()
    {
        string joinSeen = null, ackSeen = null;
        // Messages go back to the pool after their listener, so fields are read inside it.
        Action<JoinChannel2C> onJoin = m => { joinSeen = m.ChannelId + "/" + m.ChannelType + "/" + m.Ret; };
        Action<IsChannelChatSuccess2C> onAck = m => { ackSeen = m.MsgId + "/" + m.Ret + "/" + m.BanTime; };
        ProtocolMgr.Instance.AddListener(onJoin);
        ProtocolMgr.Instance.AddListener(onAck);
        try
        {
            MqttApi.Instance.InitMqtt("127.0.0.1", port);
            MqttApi.Instance.ConnectMqtt("1001");
            Assert.True(MqttApi.Instance.IsConnected);

            // One frame, as the chat server sends it: an unknown code in the middle is skipped.
            string frame = "[{\"code\":104004,\"data\":{\"ret\":0,\"msg\":\"\",\"channelid\":\"w1\",\"channelname\":\"World 1\",\"channeltype\":1115,\"savetype\":0,\"fromuid\":\"1001\"}},"
                + "{\"code\":999999,\"data\":{}},"
                + "{\"code\":104050,\"data\":{\"ret\":-2,\"msg\":\"\",\"channelid\":\"w1\",\"msgid\":\"m7\",\"bantime\":30}}]";
            MqttApplicationMessage msg = new MqttApplicationMessageBuilder().WithTopic("/sys/1001/r").WithPayload(Encoding.UTF8.GetBytes(frame)).Build();
            await broker.InjectApplicationMessage(new InjectedMqttApplicationMessage(msg) { SenderClientId = "chatserver" });

            RunMainThreadQueue(2);
            Assert.Equal("w1/1115/0", joinSeen);
            Assert.Equal("m7/-2/30", ackSeen);
        }
        finally
        {
            MqttApi.Instance.Disconnect();
            ProtocolMgr.Instance.RemoveListener(onJoin);
            ProtocolMgr.Instance.RemoveListener(onAck);
        }
    }

    /// <summary>
    /// ProtocolMgr hands listeners to ThreadManager's main-thread queue, which Main's Update
    /// drains; with no Main here the queue is drained directly once the frame's calls are in.
    /// </summary>
    private static void RunMainThreadQueue(int expected)
    {
        Type tm = typeof(ThreadManager);
        ICollection queue = (ICollection)tm.GetField("actionsOnMainThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        DateTime end = DateTime.Now.AddSeconds(5);
        while (queue.Count < expected && DateTime.Now < end)
            Thread.Sleep(20);
        tm.GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
    }
}
