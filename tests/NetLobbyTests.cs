/*
 * Checks MessageCenterManager's named message centers, over HTTP and TCP, against local echo and
 * CONNECT-proxy servers. A NetProbe registered under a center key collects replies, received
 * messages and status events, and NetProbe.Run steps the player until a condition holds. Centers
 * live in static state, so the constructor and Dispose both clear them and reset the player, and
 * no socket or center outlives a test. The tests cover send refusal and in-flight tracking, result
 * interception, heartbeats, proxy reconnection and the three ways to tear centers down.
 */
using System;
using System.Linq;
using GameServer;
using Happy_BuYu.Game;
using Lobby.Net;
using PokerCommon.Net.HttpImpl;
using PokerCommon.Net.Interface;
using PokerUtil;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class NetLobbyTests : IDisposable
{
    public NetLobbyTests()
    {
        Player.Reset();
        MessageCenterManager.ClearAll();
    }

    public void Dispose()
    {
        MessageCenterManager.ClearAll();
        Player.Reset();
    }

    [Fact]
    public void LobbyHttp_RepliesReachTheCallback_IsSendingFollowsTheRequest_SameActRefused()
    {
        Player.Reset();
        MessageCenterManager.CreateMsgCenter_LBHttp("", "");
        // An empty URL creates no center under the lobby key.
        Assert.Null(MessageCenterManager.GetMessageCenter(MessageCenterManager.netMsgCenterKey_Http_LB));

        using var server = new HttpEchoServer(0);
        var p = new NetProbe(MessageCenterManager.netMsgCenterKey_Http_LB);
        MessageCenterManager.CreateMsgCenter_LBHttp(NetProbe.Url(server.Port), "");
        Assert.IsType<HttpLogicDataPackDefault>(MessageCenterManager.GetMessageCenter(MessageCenterManager.netMsgCenterKey_Http_LB).GetDispatcherInfo().m_logicDataBale);
        Assert.False(MessageCenterManager.IsSending_Http_LB());
        Assert.True(MessageCenterManager.SendMsg_HttpByObj_LB(0x101, new NetTestMsg { value = 7 }, p.Reply, "o") > 0);
        Assert.True(MessageCenterManager.IsSending_Http_LB());
        // While act 0x101 is in flight, a second send with the same act is refused with -1.
        Assert.Equal(-1, MessageCenterManager.SendMsg_HttpByBytes_LB(0x101, new byte[] { 1 }, p.Reply, null, false, true));
        // A different act sent through the generic entry point is accepted alongside the first.
        Assert.True(MessageCenterManager.SendMsg2_HttpByBytes(MessageCenterManager.netMsgCenterKey_Http_LB, 0x102, new byte[] { 9 }, p.Reply, "b") > 0);
        Assert.True(NetProbe.Run(() => p.replies.Count == 2));
        Assert.True(NetProbe.Run(() => !MessageCenterManager.IsSending_Http_LB(), 1));

        var obj = p.replies.Single(r => r.act == 0x101);
        // The extra object given at send time comes back as ex. The echoed payload deserialises
        // back to value 7.
        Assert.Equal((CNetResult.SUCCESS, "o", 7), (obj.result, obj.ex, XConvert.ToObject<NetTestMsg>(obj.bytes).value));
        var bytes = p.replies.Single(r => r.act == 0x102);
        // In the reply bytes, the echoed payload byte sits at offset 24.
        Assert.Equal((CNetResult.SUCCESS, "b", (byte)9), (bytes.result, bytes.ex, bytes.bytes[24]));
    }

    [Fact]
    public void LobbyHttp_IsSendingPassesOverARequestWithoutATask()
    {
        Player.Reset();
        using var server = new HttpEchoServer(0);
        MessageCenterManager.CreateMsgCenter_LBHttp(NetProbe.Url(server.Port), "");
        // A socket-style send on the HTTP center queues a request without a task, and
        // IsSending_Http_LB must not count it.
        Assert.True(MessageCenterManager.SendMsg_SocketByBytes(MessageCenterManager.netMsgCenterKey_Http_LB, 0x120, new byte[] { 1 }) > 0);
        Assert.False(MessageCenterManager.IsSending_Http_LB());
    }

    [Fact]
    public void LobbyHttp_TheLobbyResultCallbackInterceptsReplies()
    {
        Player.Reset();
        using var server = new HttpEchoServer(0);
        var p = new NetProbe("lobbyHttp");
        int intercepted = 0;
        MessageCenterManager.CreateMsgCenter_Http("lobbyHttp", NetProbe.Url(server.Port), "");
        // The interceptor sees every reply. Returning true consumes the reply, which happens for
        // act 0x110, whose payload byte is 1; returning false lets it through to the probe.
        MessageCenterManager.SetCallBack_Result_LB((r, b) => { intercepted++; return (int)r == CNetResult.SUCCESS && b[24] == 1; });
        MessageCenterManager.SendMsg_HttpByBytes("lobbyHttp", 0x110, new byte[] { 1 }, p.Reply, null, true, false);
        MessageCenterManager.SendMsg_HttpByBytes("lobbyHttp", 0x111, new byte[] { 2 }, p.Reply, null, true, false);
        Assert.True(NetProbe.Run(() => intercepted == 2 && p.replies.Count == 1));
        Assert.Equal(0x111, p.replies[0].act);
    }

    [Fact]
    public void LobbySocket_MainAndChildPortsRoundTripAndSendHeartbeats()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        var main = new NetProbe(MessageCenterManager.netMsgCenterKey_Socket_MainPort);
        var child = new NetProbe(MessageCenterManager.netMsgCenterKey_Socket_ChildPort);
        MessageCenterManager.CreateMsgCenter_Socket(MessageCenterManager.netMsgCenterKey_Socket_MainPort, "127.0.0.1", server.Port, "", 0, false);
        // The last argument marks the child port, which gets the fish-specific data pack and AES
        // decoder checked below.
        MessageCenterManager.CreateMsgCenter_Socket(MessageCenterManager.netMsgCenterKey_Socket_ChildPort, "127.0.0.1", server.Port, "", 0, true);
        var childInfo = MessageCenterManager.GetMessageCenter(MessageCenterManager.netMsgCenterKey_Socket_ChildPort).GetDispatcherInfo();
        Assert.IsType<BY_FishLogicDataPack>(childInfo.m_logicDataBale);
        Assert.IsType<BY_FishAesDec>(childInfo.m_aesDec);

        MessageCenterManager.SendMsg_SocketByBytes(MessageCenterManager.netMsgCenterKey_Socket_MainPort, 0x21, new byte[] { 3, 4 });
        MessageCenterManager.SendMsg_SocketByObj(MessageCenterManager.netMsgCenterKey_Socket_ChildPort, 0x22, new NetTestMsg { value = 5 });
        // A heartbeat with act 0x23 every 1 s; within the 4 s wait at least two must be echoed
        // back.
        MessageCenterManager.SetSocketKeepAliveMsg(MessageCenterManager.netMsgCenterKey_Socket_ChildPort, 0x23, 1);
        Assert.True(NetProbe.Run(() => main.msgs.Count == 1 && child.msgs.Count(m => m.type == 0x23) >= 2, 4));
        Assert.Equal((0x21, "3,4"), (main.msgs[0].type, string.Join(",", main.msgs[0].data)));
        Assert.Equal(5, BitConverter.ToInt32(child.msgs.Single(m => m.type == 0x22).data, 0));
        // Each heartbeat carries four zero bytes.
        Assert.All(child.msgs.Where(m => m.type == 0x23), m => Assert.Equal(new byte[4], m.data));
    }

    [Fact]
    public void LobbySocket_SetProxyServerInfoReconnectsThroughTheProxyToTheIntranetAddress()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        using var proxy = new ConnectProxyServer(0);
        const string key = MessageCenterManager.netMsgCenterKey_Socket_CenterPort;
        var p = new NetProbe(key);
        // The main address is a dead port, so linking fails; the intranet address and port are
        // held for the proxy path.
        MessageCenterManager.CreateMsgCenter_Socket(key, "127.0.0.1", NetProbe.DeadPort(), "127.0.0.1", server.Port, false);
        Assert.True(NetProbe.Run(() => p.Has("socketNotLink")));

        // With a final argument of 0, the proxy details are stored but no reconnect happens, as
        // the checks below confirm.
        MessageCenterManager.SetProxyServerInfo(key, new[] { "127.0.0.1" }, new[] { proxy.Port }, 0);
        Player.RunFor(0.2f);
        Assert.False(MessageCenterManager.GetMessageCenter(key).dispatcher_SendMsg.IsConnect());
        Assert.DoesNotContain(p.status, s => s.type == "socketLinkSuccess");

        MessageCenterManager.SetProxyServerInfo(key, new[] { "127.0.0.1" }, new[] { proxy.Port }, 1);
        // With 1 the center reconnects through the proxy, and the success status names the proxy
        // check step.
        Assert.True(NetProbe.Run(() => p.status.Any(s => s.type == "socketLinkSuccess" && ((string)s.content).Contains("JudgeProxyReceive"))));
        MessageCenterManager.SendMsg_SocketByBytes(key, 0x31, new byte[] { 8 });
        Assert.True(NetProbe.Run(() => p.msgs.Count == 1));
        Assert.Equal((0x31, (byte)8), (p.msgs[0].type, p.msgs[0].data.Single()));
    }

    [Fact]
    public void LobbyCenters_CloseRemoveAndClearAllCloseSocketsAndDestroyObjects()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        var centers = new[] { "a", "b", "c" }.Select(k =>
        {
            MessageCenterManager.CreateMsgCenter_Socket(k, "127.0.0.1", server.Port, "", 0, false);
            return MessageCenterManager.GetMessageCenter(k);
        }).ToList();
        var d = centers.Select(c => c.dispatcher_SendMsg).ToList();
        Assert.All(d, x => Assert.True(x.IsConnect()));
        // Closing and removing both destroy the center's object on the next frame and drop its
        // connection; removal also makes the key unknown at once.
        MessageCenterManager.CloseMessageCenter("a");
        MessageCenterManager.RemoveMessageCenter("b");
        Player.Step(0.02f);
        Assert.True(centers[0] == null && centers[1] == null && centers[2] != null);
        Assert.False(d[0].IsConnect() || d[1].IsConnect());
        Assert.Null(MessageCenterManager.GetMessageCenter("b"));
        // ClearAll tears down the remaining center the same way.
        MessageCenterManager.ClearAll();
        Player.Step(0.02f);
        Assert.True(centers[2] == null);
        Assert.False(d[2].IsConnect());
        Assert.Null(MessageCenterManager.GetMessageCenter("a"));
    }
}
