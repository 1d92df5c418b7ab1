/*
 * Tests for the mini-game message centers, run in process against loopback echo, CONNECT-proxy and
 * dead ports. Each test creates a center under a string key, sends through the static
 * MiniGame_MessageCenterManager, and drives the Player clock until a NetProbe on the same key has
 * recorded the expected callbacks, messages or status events. Both managers and Player are static
 * state shared by every test, so the class resets them before and after each one. The last tests
 * check the framing, header packing and address lookup helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GameServer;
using NorraRel.Utilities;
using PokerCommon.Model.Msg;
using PokerCommon.Net;
using PokerCommon.Net.Defaultimpl;
using PokerCommon.Net.Interface;
using PokerCommon.Net.MiniGameimpl;
using PokerCommon.Net.Proxy;
using PokerUtil;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Sequential with Pack = 1, so the serialized bytes are the head followed directly by the int,
/// with no padding between them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct NetTestMsg
{
    public MiniGameMsgHeadDef head;
    public int value;
}

// Records what the centers hand on: HTTP replies, socket messages and status events of one key.
public class NetProbe
{
    /// <summary>
    /// Each entry holds the five arguments of one Reply call, so Reply can be passed wherever a
    /// center expects a result callback.
    /// </summary>
    public List<(int act, int result, string str, byte[] bytes, object ex)> replies = new List<(int, int, string, byte[], object)>();
    public List<(int type, byte[] data)> msgs = new List<(int, byte[])>();
    public List<(string type, object content)> status = new List<(string, object)>();

    public NetProbe(string key)
    {
        // The two listeners are told apart by their lambda parameter types. The (int, byte[],
        // long) form receives framed socket messages and drops the third value. The (string,
        // object) form receives status events such as socketLinkSuccess.
        MessageBroadcast.AddListener(key, (int t, byte[] d, long s) => msgs.Add((t, d)));
        MessageBroadcast.AddListener(key, (string t, object c) => status.Add((t, c)));
    }

    public void Reply(int act, int result, string str, byte[] bytes, object ex) { replies.Add((act, result, str, bytes, ex)); }

    public bool Has(string type) { return status.Any(s => s.type == type); }

    /// <summary>
    /// Callers assert the result, so a wait that never sees done hold fails the test instead of
    /// hanging it; the bound is 5 seconds unless given.
    /// </summary>
    public static bool Run(Func<bool> done, float seconds = 5) { return Player.RunUntil(done, seconds); }

    // A loopback port with nothing listening on it.
    public static int DeadPort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public static string Url(int port) { return "http://127.0.0.1:" + port + "/"; }
}

/// <summary>
/// xUnit builds a new instance for each test and disposes it afterwards. The constructor and
/// Dispose therefore clear both managers and the Player clock, so centers and listeners from one
/// test don't reach the next.
/// </summary>
public class NetMiniGameTests : IDisposable
{
    /// <summary>
    /// The probe listens on the same key the center is created under, so it hears that center's
    /// broadcasts.
    /// </summary>
    const string Key = "mini";

    public NetMiniGameTests()
    {
        Player.Reset();
        MiniGame_MessageCenterManager.ClearAll();
        MessageCenterManager.ClearAll();
    }

    public void Dispose()
    {
        MiniGame_MessageCenterManager.ClearAll();
        MessageCenterManager.ClearAll();
        Player.Reset();
    }

    [Fact]
    public void HttpCenter_RepliesReachTheCallbackWithSuccess()
    {
        Player.Reset();
        using var server = new HttpEchoServer(0);
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Http(Key, NetProbe.Url(server.Port), "");
        // A positive return means the send was accepted. The "dbg" argument comes back unchanged
        // as the reply's ex value.
        Assert.True(MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x12, new byte[] { 7, 8, 9 }, p.Reply, "dbg", false, true) > 0);
        var msg = new NetTestMsg { value = 4242 };
        Assert.True(MiniGame_MessageCenterManager.SendMsg2_HttpByObj(Key, 0x13, msg, p.Reply, null) > 0);
        Assert.True(NetProbe.Run(() => p.replies.Count == 2));

        var bytes = p.replies.Single(r => r.act == 0x12);
        Assert.Equal(CNetResult.SUCCESS, bytes.result);
        Assert.Equal("dbg", bytes.ex);
        // The echo returns the whole request: a 24-byte head and the 3 payload bytes, 27 in all.
        // The head starts with the act's low byte.
        Assert.Equal(27, bytes.bytes.Length);
        Assert.Equal(0x12, bytes.bytes[0]);
        Assert.Equal(new byte[] { 7, 8, 9 }, bytes.bytes.Skip(24));
        var obj = p.replies.Single(r => r.act == 0x13);
        Assert.Equal(CNetResult.SUCCESS, obj.result);
        // The object path sends the NetTestMsg itself, so its echoed bytes convert straight back
        // to the struct.
        Assert.Equal(4242, XConvert.ToObject<NetTestMsg>(obj.bytes).value);
    }

    [Fact]
    public void HttpCenter_ReplyStartingWith0xFFIsBaseErrorInfo()
    {
        Player.Reset();
        using var server = new HttpEchoServer(0);
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Http(Key, NetProbe.Url(server.Port), "");
        // The echoed head starts with 0xFF, and the test expects that first byte to turn the
        // result into BASE_ERROR_INFO instead of SUCCESS.
        MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0xFF, new byte[] { 1 }, p.Reply, null, false, true);
        Assert.True(NetProbe.Run(() => p.replies.Count == 1));
        Assert.Equal(CNetResult.BASE_ERROR_INFO, p.replies[0].result);
        Assert.Equal(0xFF, p.replies[0].bytes[0]);
    }

    [Fact]
    public void HttpCenter_DeadMainUrlFallsBackToTheBackupAfterTheRetries()
    {
        Player.Reset();
        // Accepts and drops every connection: a main URL that fails, counting the tries.
        var dead = new TcpListener(IPAddress.Loopback, 0);
        dead.Start();
        int mainTries = 0;
        // The loop runs until dead.Stop makes AcceptTcpClientAsync throw; the catch lets that end
        // it quietly.
        Task.Run(async () =>
        {
            try { while (true) { var c = await dead.AcceptTcpClientAsync(); Interlocked.Increment(ref mainTries); c.Close(); } }
            catch (Exception) { }
        });
        using var backup = new HttpEchoServer(0);
        var p = new NetProbe(Key);
        Time.timeScale = 20; // the dispatcher waits 5 scaled seconds between tries
        MiniGame_MessageCenterManager.CreateMsgCenter_Http(Key, NetProbe.Url(((IPEndPoint)dead.LocalEndpoint).Port), NetProbe.Url(backup.Port));
        MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x20, new byte[] { 5 }, p.Reply, null, false, true);
        Assert.True(NetProbe.Run(() => p.replies.Count == 1, 8));
        // Stops the accept loop before the count is checked, so no later connection changes
        // mainTries.
        dead.Stop();
        Assert.Equal(CNetResult.SUCCESS, p.replies[0].result);
        // Offset 24 is the first payload byte after the head, which shows the backup server echoed
        // this request.
        Assert.Equal(5, p.replies[0].bytes[24]);
        // The main URL is tried once and then retried maxCount_TryConnect times before the backup
        // is used.
        Assert.Equal(MiniGame_HttpDispatcher.maxCount_TryConnect + 1, mainTries);
    }

    [Fact]
    public void HttpCenter_BothUrlsDeadGivesNetFailWithTheDetail()
    {
        Player.Reset();
        var p = new NetProbe(Key);
        // Both URLs must run through their retry waits here, so time is scaled faster than in the
        // fallback test.
        Time.timeScale = 40;
        MiniGame_MessageCenterManager.CreateMsgCenter_Http(Key, NetProbe.Url(NetProbe.DeadPort()), NetProbe.Url(NetProbe.DeadPort()));
        MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x21, new byte[] { 5 }, p.Reply, null, false, true);
        Assert.True(NetProbe.Run(() => p.replies.Count == 1, 8));
        Assert.Equal(CNetResult.NET_FAIL, p.replies[0].result);
        // A failed request gives null bytes and puts the detail, separated by '|', into str.
        Assert.Null(p.replies[0].bytes);
        string[] detail = p.replies[0].str.Split('|');
        // Field 0 is the act written in hex, and field 3 carries the network error code.
        Assert.Equal("0x21", detail[0]);
        Assert.Contains("netErrorCode=-1", detail[3]);
    }

    [Fact]
    public void HttpCenter_SameActInFlightIsRefusedUnlessForced_EmptyUrlMakesNoCenter()
    {
        Player.Reset();
        // With an empty main URL no center is registered, so the lookup below finds nothing.
        MiniGame_MessageCenterManager.CreateMsgCenter_Http("none", "", "");
        Assert.Null(MiniGame_MessageCenterManager.GetMessageCenter("none"));

        using var server = new HttpEchoServer(0);
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Http(Key, NetProbe.Url(server.Port), "");
        Assert.True(MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x30, new byte[] { 1 }, p.Reply, null, false, true) > 0);
        // A second unforced send of an act that is still in flight returns -1 and sends nothing.
        // The bytes path and the object path both refuse it.
        Assert.Equal(-1, MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x30, new byte[] { 2 }, p.Reply, null, false, true));
        Assert.Equal(-1, MiniGame_MessageCenterManager.SendMsg2_HttpByObj(Key, 0x30, new NetTestMsg(), p.Reply, null));
        // The sixth argument set to true forces the send even though 0x30 is still in flight.
        Assert.True(MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x30, new byte[] { 3 }, p.Reply, null, true, true) > 0);
        Assert.True(NetProbe.Run(() => p.replies.Count == 2));
        // Only payloads 1 and 3 come back, which shows the two refused sends never reached the
        // server.
        Assert.Equal(new byte[] { 1, 3 }, p.replies.Select(r => r.bytes[24]).OrderBy(b => b));
        var http = (MiniGame_HttpDispatcher)MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        // Waits for the dispatcher to clear its in-flight mark for 0x30. After that an unforced
        // send is accepted again.
        Assert.True(NetProbe.Run(() => !http.IsHaveActSend(0x30), 1));
        Assert.True(MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x30, new byte[] { 4 }, p.Reply, null, false, true) > 0);
    }

    [Fact]
    public void HttpCenter_ChangeConnectKeepsOnlyTheNewHost()
    {
        Player.Reset();
        MiniGame_MessageCenterManager.CreateMsgCenter_Http(Key, "http://192.168.0.1/", "");
        var http = (MiniGame_HttpDispatcher)MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        http.ChangeConnect("http://192.168.0.2/", "");
        // The list holds bare hosts, with no scheme or slash, and ChangeConnect replaces the old
        // host instead of adding to it.
        Assert.Equal(new[] { "192.168.0.2" }, http.m_lisDplusIPS);
    }

    [Fact]
    public void HttpCenter_ItsOwnManagersResultCallbackInterceptsReplies()
    {
        Player.Reset();
        using var server = new HttpEchoServer(0);
        var p = new NetProbe(Key);
        var seen = new List<object>();
        MiniGame_MessageCenterManager.CreateMsgCenter_Http(Key, NetProbe.Url(server.Port), "");
        // The lobby manager's callback is not this center's.
        MessageCenterManager.SetCallBack_Result_LB((r, b) => true);
        MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x40, new byte[] { 1 }, p.Reply, null, false, true);
        Assert.True(NetProbe.Run(() => p.replies.Count == 1));
        // Clearing the lobby manager leaves the mini-game center in place; the sends below still
        // go through it.
        MessageCenterManager.RemoveAllMessageCenter();

        // The mini-game manager's own callback sees each reply first. Returning true for payload 2
        // consumes the 0x41 reply, so only 0x42 reaches p.Reply as the second entry.
        MiniGame_MessageCenterManager.SetCallBack_Result_LB((r, b) => { seen.Add(r); return b[24] == 2; });
        MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x41, new byte[] { 2 }, p.Reply, null, false, true);
        MiniGame_MessageCenterManager.SendMsg_HttpByBytes(Key, 0x42, new byte[] { 3 }, p.Reply, null, false, true);
        Assert.True(NetProbe.Run(() => seen.Count == 2 && p.replies.Count == 2));
        Assert.Equal(CNetResult.SUCCESS, seen[0]);
        Assert.Equal(0x42, p.replies[1].act);
    }

    [Fact]
    public void SocketCenter_LinksAndEchoesFramedMessagesByType()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        var p = new NetProbe(Key);
        // An empty backup address with port 0 gives the center no backup.
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", server.Port, "", 0, false);
        // The content of the link event names the path that linked. A direct connect reports
        // ConnectCallback, and a link through a proxy reports JudgeProxyReceive.
        Assert.True(NetProbe.Run(() => p.status.Any(s => s.type == "socketLinkSuccess" && ((string)s.content).Contains("ConnectCallback"))));
        Assert.True(MiniGame_MessageCenterManager.SendMsg_SocketByBytes(Key, 0x51, new byte[] { 1, 2, 3 }) > 0);
        Assert.True(MiniGame_MessageCenterManager.SendMsg_SocketByObj(Key, 0x52, new NetTestMsg { value = 99 }) > 0);
        Assert.True(NetProbe.Run(() => p.msgs.Count == 2));
        Assert.Equal(new byte[] { 1, 2, 3 }, p.msgs.Single(m => m.type == 0x51).data);
        // The delivered data starts at the value field, so the head sent with the object has been
        // removed from what listeners receive.
        Assert.Equal(99, BitConverter.ToInt32(p.msgs.Single(m => m.type == 0x52).data, 0));
    }

    [Fact]
    public void SocketCenter_SendsHeartbeatsAtItsInterval()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", server.Port, "", 0, false);
        // Heartbeats of type 0x60 are sent every 1 second.
        MiniGame_MessageCenterManager.SetSocketKeepAliveMsg(Key, 0x60, 1);
        Player.RunFor(2.5f); // one a second, on whole clock seconds
        // Heartbeats fall on whole clock seconds, so 2.5 seconds can hold two to four of them
        // depending on where the run starts.
        Assert.InRange(p.msgs.Count, 2, 4);
        // Each heartbeat carries four zero bytes as its data.
        Assert.All(p.msgs, m => { Assert.Equal(0x60, m.type); Assert.Equal(new byte[4], m.data); });
    }

    [Fact]
    public void SocketCenter_RefusedPortGivesNotLink_PeerCloseGivesClose()
    {
        Player.Reset();
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", NetProbe.DeadPort(), "", 0, false);
        Assert.True(NetProbe.Run(() => p.Has("socketNotLink")));
        // A refused connect reports netErrorCode=3 in the event content.
        Assert.Contains("netErrorCode=3", (string)p.status.First(s => s.type == "socketNotLink").content);

        // No using here: the server is disposed in the middle of the test to drop the peer.
        var server = new TcpEchoServer(0);
        // A second key keeps this center's events apart from the ones p has already recorded.
        var q = new NetProbe("other");
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket("other", "127.0.0.1", server.Port, "", 0, false);
        Assert.True(NetProbe.Run(() => q.Has("socketLinkSuccess")));
        server.Dispose();
        Assert.True(NetProbe.Run(() => q.Has("socketClose")));
    }

    [Fact]
    public void SocketCenter_ConnectAfterThePeerDroppedLinksAgain()
    {
        Player.Reset();
        var first = new TcpEchoServer(0);
        using var second = new TcpEchoServer(0);
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", first.Port, "", 0, false);
        first.Dispose();
        Assert.True(NetProbe.Run(() => p.Has("socketClose")));
        IDispatcher d = MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        // The same dispatcher is reused after the close. The assertion right after expects Connect
        // to have linked before it returns.
        d.Connect("127.0.0.1", (uint)second.Port, null);
        Assert.True(d.IsConnect() && MiniGame_MessageCenterManager.SendMsg_SocketByBytes(Key, 0x71, new byte[1]) > 0);
    }

    [Fact]
    public void SocketCenter_ConnectAfterCloseLinksAgain()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", server.Port, "", 0, false);
        IDispatcher d = MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        // An explicit Close followed by Connect on the same dispatcher must link again.
        d.Close();
        d.Connect("127.0.0.1", (uint)server.Port, null);
        Assert.True(d.IsConnect() && MiniGame_MessageCenterManager.SendMsg_SocketByBytes(Key, 0x72, new byte[1]) > 0);
    }

    [Fact]
    public void SocketCenter_ChangeConnectQueuesNoLinkSuccessBeforeItLinks()
    {
        Player.Reset();
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", NetProbe.DeadPort(), "", 0, false);
        var d = (MiniGame_SocketDispatcher)MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        // Both addresses are dead. The change must end in a second socketNotLink and a
        // socketNormal, and it must never report socketLinkSuccess.
        d.ChangeConnect("127.0.0.1", (uint)NetProbe.DeadPort(), "", 0);
        Assert.True(NetProbe.Run(() => p.status.Count(s => s.type == "socketNotLink") == 2));
        Assert.Contains(p.status, s => s.type == "socketNormal");
        Assert.DoesNotContain(p.status, s => s.type == "socketLinkSuccess");
    }

    [Fact]
    public void SocketCenter_ChangeConnectKeepsTheNewLinkWhenTheOldReceiveEndsLate()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", server.Port, "", 0, false);
        var d = (MiniGame_SocketDispatcher)MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        d.LockMsg(); // holds the old socket's receive completion until the new link is up
        d.ChangeConnect("127.0.0.1", (uint)server.Port, "", 0);
        // The old socket's receive ends only after the new link is up, and the sleep gives it time
        // to finish. That late end must not close the new link.
        d.UnlockMsg();
        Thread.Sleep(100);
        MiniGame_MessageCenterManager.SendMsg_SocketByBytes(Key, 0x73, new byte[] { 1 });
        // The echo of 0x73 arriving shows the new link is still open.
        Assert.True(NetProbe.Run(() => p.msgs.Count == 1));
    }

    [Fact]
    public void SocketCenter_DeadDirectAddressFallsBackToTheConnectProxy()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        using var proxy = new ConnectProxyServer(0);
        var p = new NetProbe(Key);
        int dead = NetProbe.DeadPort();
        // The backup address and port given here are the echo server. The direct address is dead.
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", dead, "127.0.0.1", server.Port, false);
        IDispatcher d = MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        // The proxy hosts and ports are parallel lists, followed by the address the proxy tunnels
        // to.
        d.SetProxyServerInfo(new List<string> { "127.0.0.1" }, new List<int> { proxy.Port }, "127.0.0.1", server.Port);
        d.Connect("127.0.0.1", (uint)dead, null);
        // JudgeProxyReceive in the content shows the link came up through the proxy tunnel and not
        // directly.
        Assert.True(NetProbe.Run(() => p.status.Any(s => s.type == "socketLinkSuccess" && ((string)s.content).Contains("JudgeProxyReceive"))));
        MiniGame_MessageCenterManager.SendMsg_SocketByBytes(Key, 0x70, new byte[] { 4, 2 });
        Assert.True(NetProbe.Run(() => p.msgs.Count == 1));
        Assert.Equal(0x70, p.msgs[0].type);
        Assert.Equal(new byte[] { 4, 2 }, p.msgs[0].data);
    }

    [Fact]
    public void SocketCenter_EveryProxyFailingGivesNotLink()
    {
        Player.Reset();
        var p = new NetProbe(Key);
        int dead = NetProbe.DeadPort();
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", dead, "127.0.0.1", dead, false);
        IDispatcher d = MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        // The proxy port is dead as well, so no route can link.
        d.SetProxyServerInfo(new List<string> { "127.0.0.1" }, new List<int> { NetProbe.DeadPort() }, "127.0.0.1", dead);
        d.Connect("127.0.0.1", (uint)dead, null);
        // The socketNotLink content marks the failure with Proxy=True.
        Assert.True(NetProbe.Run(() => p.status.Any(s => s.type == "socketNotLink" && ((string)s.content).Contains("Proxy=True"))));
    }

    [Fact]
    public void SocketCenter_AProxyRefusingTheTunnelMovesOnToTheNextProxy()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        using var proxy = new ConnectProxyServer(0);
        var refuse = new TcpListener(IPAddress.Loopback, 0);
        refuse.Start();
        // This listener answers one connection with a 403 and closes it. The test expects the
        // dispatcher to move on to the next proxy in the list.
        Task.Run(async () => { using var c = await refuse.AcceptTcpClientAsync(); await c.GetStream().WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.0 403 Forbidden\r\n\r\n")); });
        var p = new NetProbe(Key);
        int dead = NetProbe.DeadPort();
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", dead, "127.0.0.1", server.Port, false);
        IDispatcher d = MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        // The refusing proxy comes first, so a link can only succeed through the second entry.
        d.SetProxyServerInfo(new List<string> { "127.0.0.1", "127.0.0.1" }, new List<int> { ((IPEndPoint)refuse.LocalEndpoint).Port, proxy.Port }, "127.0.0.1", server.Port);
        d.Connect("127.0.0.1", (uint)dead, null);
        Assert.True(NetProbe.Run(() => p.status.Any(s => s.type == "socketLinkSuccess" && ((string)s.content).Contains("JudgeProxyReceive"))));
        refuse.Stop();
    }

    [Fact]
    public void SocketCenter_ChangeConnectFallsBackThroughTheProxyToTheNewAddress()
    {
        Player.Reset();
        using var old = new TcpEchoServer(0);
        using var proxy = new ConnectProxyServer(0);
        var p = new NetProbe(Key);
        MiniGame_MessageCenterManager.CreateMsgCenter_Socket(Key, "127.0.0.1", old.Port, "", 0, false);
        var d = (MiniGame_SocketDispatcher)MiniGame_MessageCenterManager.GetMessageCenter(Key).dispatcher_SendMsg;
        // The proxy is given no tunnel target of its own (empty host, port 0).
        d.SetProxyServerInfo(new List<string> { "127.0.0.1" }, new List<int> { proxy.Port }, "", 0);
        // The new address is dead for the proxy too, while the old server is still up.
        d.ChangeConnect("127.0.0.1", (uint)NetProbe.DeadPort(), "", 0);
        Assert.True(NetProbe.Run(() => p.Has("socketNotLink")));
    }

    [Fact]
    public void HttpProxy_AnHttp11OkAnswerOpensTheTunnel()
    {
        // A 200 answer from an HTTP/1.1 proxy is expected to give 1, meaning the tunnel is open.
        Assert.Equal(1, new HttpProxy().JudgeConnectInfoSuccess(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n")));
    }

    [Fact]
    public void SocketCenters_CloseRemoveAndClearAllCloseSocketsAndDestroyObjects()
    {
        Player.Reset();
        using var server = new TcpEchoServer(0);
        // These references are kept to test destruction with the engine's overloaded ==, which
        // reports a destroyed object as null while the reference still exists.
        var centers = new List<MiniGame_MessageCenter>();
        foreach (string k in new[] { "a", "b", "c" })
        {
            MiniGame_MessageCenterManager.CreateMsgCenter_Socket(k, "127.0.0.1", server.Port, "", 0, false);
            centers.Add(MiniGame_MessageCenterManager.GetMessageCenter(k));
        }
        var d = centers.Select(c => c.dispatcher_SendMsg).ToList();
        Assert.All(d, x => Assert.True(x.IsConnect()));
        // Close and Remove differ. After Close the key still maps to the destroyed center, which
        // Assert.NotNull checks by reference. After Remove the key is gone, and a send to it
        // returns -1.
        MiniGame_MessageCenterManager.CloseMessageCenter("a");
        MiniGame_MessageCenterManager.RemoveMessageCenter("b");
        // Destruction takes effect only when the clock advances, so the checks wait one step.
        Player.Step(0.02f);
        Assert.True(centers[0] == null && centers[1] == null && centers[2] != null);
        Assert.False(d[0].IsConnect() || d[1].IsConnect());
        Assert.NotNull(MiniGame_MessageCenterManager.GetMessageCenter("a"));
        Assert.Null(MiniGame_MessageCenterManager.GetMessageCenter("b"));
        Assert.Equal(-1, MiniGame_MessageCenterManager.SendMsg_SocketByBytes("b", 1, new byte[1]));
        // ClearAll destroys the last center and also drops the entry still held for "a".
        MiniGame_MessageCenterManager.ClearAll();
        Player.Step(0.02f);
        Assert.True(centers[2] == null);
        Assert.False(d[2].IsConnect());
        Assert.Null(MiniGame_MessageCenterManager.GetMessageCenter("a"));
    }

    [Fact]
    public void Ipv6Lookup_GivesThePlatformAddressAndItsFamilyOrTheOriginalOnFailure()
    {
        Player.Reset();
        // A name that resolves gives a loopback address, with family set to that address's family.
        IPv6Support.getIPType("localhost", "80", out string ip, out AddressFamily family);
        Assert.True(IPAddress.IsLoopback(IPAddress.Parse(ip)));
        Assert.Equal(IPAddress.Parse(ip).AddressFamily, family);
        IPv6Support.getIPType("::1", "80", out ip, out family);
        Assert.Equal(AddressFamily.InterNetworkV6, family);
        // A name that fails to resolve is returned unchanged.
        IPv6Support.getIPType("nohost.invalid", "80", out ip, out family);
        Assert.Equal("nohost.invalid", ip);
    }

    [Fact]
    public void Framing_SplitAndMergedPacketsComeOutWhole()
    {
        Player.Reset();
        // Each packet has a 4-byte big-endian length prefix. 300 is 0x012C, so its prefix is 0, 0,
        // 1, 44.
        var pack = new DataPackDefault();
        byte[] a = pack.Pack(new byte[] { 1, 2, 3 }, false);
        byte[] b = pack.Pack(new byte[300], false);
        Assert.Equal(new byte[] { 0, 0, 0, 3, 1, 2, 3 }, a);
        Assert.Equal(new byte[] { 0, 0, 1, 44 }, b.Take(4));
        // The stream is 7 + 304 + 7 = 318 bytes long.
        byte[] stream = a.Concat(b).Concat(a).ToArray();
        // Two bytes don't complete a prefix, so no packet is ready.
        Assert.Equal(0, pack.PushData(stream, 2));
        // Bytes 2 to 11 finish the first packet, which ends at byte 7, and start the 300-byte one.
        Assert.Equal(1, pack.PushData(stream.Skip(2).ToArray(), 10));
        Assert.Equal(new byte[] { 1, 2, 3 }, pack.GetData());
        // The remaining 306 bytes are 299 of the long packet plus the last 7-byte packet, which
        // makes two more ready.
        Assert.Equal(2, pack.PushData(stream.Skip(12).ToArray(), stream.Length - 12));
        Assert.Equal(300, pack.GetData().Length);
        Assert.Equal(new byte[] { 1, 2, 3 }, pack.GetData());
        // Packets come out in arrival order, and GetData gives null once none are left.
        Assert.Null(pack.GetData());
    }

    [Fact]
    public void Header_PackWritesTypeAndVersionIntoTheReservedBytes_UnPackReadsTheType()
    {
        Player.Reset();
        // The 26 bytes of 0xEE show which bytes Pack writes and which it leaves alone.
        byte[] data = Enumerable.Repeat((byte)0xEE, 26).ToArray();
        var logic = new LogicDataPackMiniGame();
        logic.Pack(data, 0x1A5);
        // Only the low byte of 0x1A5 is stored as the type, followed by the four fixed bytes
        // asserted here.
        Assert.Equal(new byte[] { 0xA5, 0xEF, 0xCD, 0xAB, 0x00 }, data.Take(5));
        // Bytes after the 24-byte head stay untouched.
        Assert.Equal(new byte[] { 0xEE, 0xEE }, data.Skip(24));
        // UnPack reads back the stored low byte 0xA5, not 0x1A5.
        Assert.Equal(0xA5, logic.UnPack(data));
    }
}
