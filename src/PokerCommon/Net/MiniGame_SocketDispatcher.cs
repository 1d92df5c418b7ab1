/*
 * Runs a TCP client that connects either directly or through a list of HTTP proxies, sends framed
 * messages, and queues incoming packets and connection status events for a polling consumer.
 * Connect resolves the host, waits up to ten seconds for ConnectCallback, then starts a receive
 * loop in ReceiveCallBack. Failures go to HandleConnectError, which calls Connect again: it
 * retries the direct address or walks the proxy list. In proxy mode, JudgeProxyReceive handles the
 * HTTP CONNECT reply before any data reaches m_data. Packets land in m_queMsg and status events in
 * m_queSocketExp; both are filled from socket callback threads and drained by GetMsg and
 * GetSocketStatus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PokerCommon.Net.Interface;
using PokerCommon.Net.Proxy;
using UnityEngine;

namespace PokerCommon.Net
{
    public class MiniGame_SocketDispatcher : IDispatcher
    {
        private const string TAG = "MiniGame_SocketDispatcher ";

        /// <summary>
        /// PROXY_STATUS_WAIT matches the 0 that HttpProxy.GetConnectStatus returns until its
        /// handshake succeeds. The two result values match the 0 and 1 that JudgeConnectInfoSuccess
        /// returns for a rejected or accepted reply.
        /// </summary>
        private const int PROXY_STATUS_WAIT = 0;
        private const int PROXY_RESULT_FAIL = 0;
        private const int PROXY_RESULT_SUCCESS = 1;

        /// <summary>
        /// Connect increments curCount_TryConnect on every call. Only a successful direct connect
        /// or proxy handshake resets it to 0, so starting from 0 a direct host gets one retry
        /// before "socketNotLink" is queued.
        /// </summary>
        private const int maxCount_TryConnect = 2;
        private int curCount_TryConnect = 0;				//当前尝试次数

        /// <summary>
        /// 已经连接
        /// </summary>
        public bool m_bConnect = false;

        /// <summary>
        /// Set by Close and ExceptClose. While true, SendMsgNew refuses to send and ReceiveCallBack
        /// drops completions; a successful Connect clears it again.
        /// </summary>
        public bool m_bAlreadyClose = false;

        /// <summary>
        /// 连接成功需要发送的一个包
        /// </summary>
        public ILogicDataPack m_logicData = null;

        /// <summary>
        /// 对数据的处理工具
        /// </summary>
        public IDataPack m_data = null;

        /// <summary>
        /// Signalled by ConnectCallback in its finally block whether EndConnect succeeded or threw,
        /// so Connect's ten-second wait ends as soon as the attempt settles.
        /// </summary>
        private ManualResetEvent connectDone = new ManualResetEvent(false);

        /// <summary>
        /// 默认构造的socket都是IPv4
        /// </summary>
        private Socket m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        /// <summary>
        /// The receive buffer of the current connection; a completion carrying another buffer
        /// belongs to a socket that has since been replaced.
        /// </summary>
        private byte[] m_receiveBuf = null;

        /// <summary>
        /// While true, ReceiveCallBack blocks on m_ev before touching the completed read, which
        /// also holds back the next BeginReceive.
        /// </summary>
        private bool m_isLock = false;

        /// <summary>
        /// Released by UnlockMsg. As an AutoResetEvent, a Set with no waiter stays signalled until
        /// one WaitOne consumes it.
        /// </summary>
        private AutoResetEvent m_ev = new AutoResetEvent(false);

        /// <summary>
        /// 接收消息列表
        /// </summary>
        private Queue m_queMsg = Queue.Synchronized(new Queue());

        /// <summary>
        /// Holds SocketStatusInfo events queued by the connect, proxy and close paths and drained
        /// by GetSocketStatus. It is synchronized because callback threads enqueue while another
        /// thread dequeues.
        /// </summary>
        private Queue m_queSocketExp = Queue.Synchronized(new Queue());

        public string m_strIp = string.Empty;
        public uint m_iPort = 0;

        private string m_strKey = string.Empty;

        //保存域名解析后的ip
        private string newIpStr;
        /// <summary>
        /// Connect sets newIpStr equal to m_strIp and uses it for the IPv6 check and the DNS
        /// lookup; hostOld is CTools.GetHost of it. Elsewhere both only feed log lines.
        /// </summary>
        private string hostOld;

        //代理模式

        /// <summary>
        /// 是否用代理模式
        /// </summary>
        private bool m_bProxy = false;
        /// <summary>
        /// 当前是第几个代理ip
        /// </summary>
        private int index_CurUsedProxpIp = 0;
        /// <summary>
        /// 代理ip
        /// </summary>
        private List<string> ipArr_Proxp;

        /// <summary>
        /// Parallel to ipArr_Proxp: entry i is always read together with proxy address i, so this
        /// list must be at least as long.
        /// </summary>
        private List<int> portArr_Proxy = null;
        /// <summary>
        /// 代理后目标ip
        /// </summary>
        public string m_proxyAimIp = string.Empty;
        /// <summary>
        /// 代理后目标端口
        /// </summary>
        public uint m_iProxyAimPort = 0;

        /// <summary>
        /// http代理等待连接时的响应
        /// </summary>
        private IProxy m_proxy = null;

        //成员函数
        public MiniGame_SocketDispatcher(string strKey, IDataPack dataPack, ILogicDataPack logicDataBale)
        {
            // m_data and m_logicData are needed by both SendMsgNew and ReceiveCallBack;
            // ChangeConnect later replaces m_data with a fresh instance of its runtime type.
            m_strKey = strKey;
            m_data = dataPack;
            m_logicData = logicDataBale;

            m_socket.NoDelay = false;
        }

        /// <summary>
        /// Returns true at once when already connected; otherwise each call counts one attempt and
        /// blocks the caller for up to 10000 ms. Failures recurse through HandleConnectError, so
        /// the returned value is m_bConnect after the whole retry or proxy chain has run. For
        /// example, a failed direct attempt followed by a successful retry returns true.
        /// </summary>
        public bool Connect(string strHost, uint iPort, AsyncCallback callBack)
        {
            if (m_bConnect)
            {
                return true;
            }
            curCount_TryConnect++;
            strHost = CTools.HttpToHttps(strHost);
            // m_strIp and m_iPort are stored before connecting, so HandleConnectError's direct
            // retry reuses this address. In proxy mode they hold the proxy being tried.
            m_strIp = strHost;
            m_iPort = iPort;
            if (CPrint.isPrint)
            {
                Debug.LogWarning(TAG + "连接 " + m_strIp + ":" + m_iPort);
            }
            string logInfo = string.Empty;
            logInfo += "连接第" + curCount_TryConnect + "次,";
            newIpStr = m_strIp;
            hostOld = CTools.GetHost(m_strIp);
            try
            {
                logInfo += "原ip=" + m_strIp + ",newIp=" + newIpStr + ",port=" + m_iPort + ",hostOld=" + hostOld;
                // A bracket anywhere in the host string, as in an IPv6 literal like [::1],
                // switches the new socket to InterNetworkV6; otherwise an IPv4 socket is created.
                AddressFamily addressFamily = AddressFamily.InterNetwork;
                //判断ip为ipv4还是ipv6
                if (newIpStr.IndexOf("[") >= 0)
                {
                    addressFamily = AddressFamily.InterNetworkV6;
                }
                // Only the first resolved address is tried. A lookup that throws, or an empty
                // result that makes ips[0] throw, is handled by the catch as failure 2.
                IPAddress[] ips = Dns.GetHostAddresses(newIpStr);
                IPEndPoint remoteEP = new IPEndPoint(ips[0], (int)m_iPort);
                logInfo += ",ips[0]=" + ips[0].ToString() + ",remoteEP=" + remoteEP.ToString();
                // Reset before BeginConnect so a signal left over from an earlier attempt cannot
                // end this wait early.
                connectDone.Reset();
                if (m_socket != null)
                {
                    if (m_socket.Connected)
                    {
                        m_socket.Close();
                    }
                }
                // Each attempt uses a fresh socket, passed as the async state. The previous socket
                // is closed only if it was still connected.
                m_socket = new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
                m_socket.BeginConnect(remoteEP, ConnectCallback, m_socket);
                // The wait's result is ignored and Connected is read afterwards, so a connect
                // still pending after 10 s is treated like a refused one.
                connectDone.WaitOne(10000, false);
                logInfo += ",m_socket.Connected=" + m_socket.Connected;
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + logInfo);
                }
                if (m_socket.Connected)
                {
                    // Recorded before the first read, because ReceiveCallBack compares each
                    // completion's buffer against m_receiveBuf.
                    byte[] buf = m_receiveBuf = new byte[4096];
                    m_socket.BeginReceive(buf, 0, buf.Length, 0, ReceiveCallBack, buf);
                    // Set only after the receive loop is running. In proxy mode it becomes true
                    // before the HTTP CONNECT reply has been checked.
                    m_bConnect = true;
                    m_bAlreadyClose = false;
                }
                else
                {
                    logInfo = TAG + "1 Socket.Connected=false," + logInfo;
                    CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), logInfo, true);

                    HandleConnectError(1);
                }
            }
            catch (Exception e)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "Connect()" + e.ToString());
                }
                logInfo = TAG + "2 " + logInfo + ",Exception=" + e.ToString();
                CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), logInfo, true);

                HandleConnectError(2);
            }
            return m_bConnect;
        }

        /// <summary>
        /// Restarts the proxy chain from the first entry, re-initialising the HttpProxy handshake
        /// state and target before calling Connect. It does nothing with no proxy list set, and
        /// Connect returns at once while m_bConnect is still true.
        /// </summary>
        public void ReProxyConnect()
        {
            if (ipArr_Proxp != null && ipArr_Proxp.Count > 0)
            {
                index_CurUsedProxpIp = 0;
                string ip = ipArr_Proxp[index_CurUsedProxpIp];
                int port = portArr_Proxy[index_CurUsedProxpIp];
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "连接第" + (index_CurUsedProxpIp + 1) + "个代理ip（共" + ipArr_Proxp.Count + "个）" + ip + ":" + port);
                }
                SetProxy(true, ip, port);
                if (m_proxy == null)
                {
                    m_proxy = new HttpProxy();
                }
                m_proxy.Init();
                m_proxy.SetConnectInfo(m_proxyAimIp, (int)m_iProxyAimPort);
                Connect(ip, (uint)port, null);
            }

        }

        /*当前连接的地址不可达，则通过代理连接到真实ip	
         * 当before不是代理的情况下，from=1表示 连接curCount_TryConnect>=2，换代理重新连接
         *                                from=2表示 连接curCount_TryConnect<2，重新连接之前的原始ip信息
         * 当before是代理的情况下，from=1表示 连接index_CurUsedProxpIp>=ipArr_Proxp.Count-1，发送socket关闭消息.
         *                               from=2表示 连接index_CurUsedProxpIp<ipArr_Proxp.Count-1，用下一个代理连接
        */
        private void HandleConnectError(int from)
        {
            // from only appears in the log; the choice depends on the mode and the list state.
            // Worked example with two proxies: a direct failure selects proxy 0, its failure moves
            // on to proxy 1, and failing proxy 1 sets the count to the maximum so "socketNotLink"
            // is queued. Each step calls Connect again, so the chain runs recursively on whichever
            // thread reported the failure.
            if (CPrint.isPrint)
            {
                Debug.LogWarning(TAG +"连接失败 from=" + from + ",m_bProxy=" + m_bProxy + ",index_CurUsedProxpIp=" + index_CurUsedProxpIp + ",地址=" + m_strIp + ":" + m_iPort);
            }

            int isConnect = 0;
            // In proxy mode, failing on the last proxy uses up the tries, so the failure is queued
            // below.
            if (m_bProxy)
            {
                if (index_CurUsedProxpIp < ipArr_Proxp.Count - 1)
                {
                    isConnect = 1;
                    index_CurUsedProxpIp++;
                }
                else
                {
                    curCount_TryConnect = maxCount_TryConnect;
                }
            }
            else
            {
                // In direct mode a configured proxy list takes priority over retrying: the first
                // failure goes straight to proxy 0 regardless of curCount_TryConnect.
                if (ipArr_Proxp != null && ipArr_Proxp.Count > 0)
                {
                    isConnect = 1;
                    index_CurUsedProxpIp = 0;
                }
            }

            if (isConnect == 0)
            {
                if (curCount_TryConnect >= maxCount_TryConnect)
                {
                    //连接失败
                    m_bConnect = false;
                    // The reported address is the last one tried (a proxy in proxy mode), while
                    // the intranet fields give the intended target.
                    string curIp = m_strIp;
                    string tip = TAG + "3 Proxy=" + m_bProxy + ",connect fail," + curIp + ":" + m_iPort + ",intranetIp=" + m_proxyAimIp + ":" + m_iProxyAimPort;
                    SocketDetailInfo detail=new SocketDetailInfo(0, curIp, (int)m_iPort, "netErrorCode=3",tip);
                    SocketStatusInfo info = new SocketStatusInfo("socketNotLink", detail);
                    m_queSocketExp.Enqueue(info);
                }
                else
                {
                    string tip = TAG + "连接Socket失败，将第" + (curCount_TryConnect + 1) + "次连接Socket,原ip=" + m_strIp + ",newIp=" + newIpStr + ", port=" + m_iPort + ",hostOld=" + hostOld;
                    CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), tip, true);

                    // Connect increments the count, so these retries stop once it reaches
                    // maxCount_TryConnect.
                    Connect(m_strIp, m_iPort, null);
                }
            }
            else if (isConnect == 1)
            {
                string ip = ipArr_Proxp[index_CurUsedProxpIp];
                int port = portArr_Proxy[index_CurUsedProxpIp];
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG+"连接第" + (index_CurUsedProxpIp + 1) + "个代理ip（共" + ipArr_Proxp.Count + "个）" + ip + ":" + port);
                }
                // Switching to proxy mode queues a "socketProxy" event. Init clears any earlier
                // handshake success so that JudgeProxyReceive checks the reply from this proxy.
                SetProxy(true, ip, port);
                if (m_proxy == null)
                {
                    m_proxy = new HttpProxy();
                }
                m_proxy.Init();
                m_proxy.SetConnectInfo(m_proxyAimIp, (int)m_iProxyAimPort);
                Connect(ip, (uint)port, null);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when BeginConnect completes. If EndConnect throws, it
        /// returns after the finally block has signalled connectDone, leaving Connect to see an
        /// unconnected socket. On success, direct mode reports "socketLinkSuccess" and resets the
        /// attempt count here. Proxy mode only sends the CONNECT request; its success is reported
        /// later by JudgeProxyReceive.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {

            try
            {
                Socket client = (Socket)ar.AsyncState;
                client.EndConnect(ar);

            }
            catch (Exception e)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "ConnectCallback()" + e.ToString());
                }
                return;
            }
            finally
            {
                connectDone.Set();
            }
            if (!m_bProxy)
            {
                SocketStatusInfo socketInfo = null;
                string curIp = m_strIp;
                string log = TAG + "ConnectCallback() " + curIp + ":" + m_iPort + ",代理模式" + m_bProxy;
                SocketDetailInfo detail = new SocketDetailInfo(0, curIp, (int)m_iPort, string.Empty, log);
                socketInfo = new SocketStatusInfo("socketLinkSuccess", detail);
                m_queSocketExp.Enqueue(socketInfo);
                curCount_TryConnect = 0;
            }
            if (m_bProxy)
            {
                // Sent synchronously; the proxy's reply is read by the receive loop that Connect
                // starts after its wait ends.
                byte[] conectInfo = m_proxy.SendConnectInfo();
                m_socket.Send(conectInfo, conectInfo.Length, SocketFlags.None);
            }
        }

        /// <summary>
        /// Reads Socket.Connected, which reflects the state as of the last I/O operation, not the
        /// m_bConnect flag the other methods rely on.
        /// </summary>
        public bool IsConnect()
        {
            return m_socket.Connected;
        }

        /// <summary>
        /// Returns -1 without sending when the dispatcher is closed or not connected. Returns -3
        /// when packing or sending throws, and otherwise the byte count from Socket.Send.
        /// </summary>
        public int SendMsgNew(object sendData, int act, MyTask resultObj)
        {
            string logInfo = string.Empty;
            if (CPrint.isPrint)
            {
                logInfo = TAG + "SendMsgNewAtGemLostCity(obj) 发送网络消息msgType=" + CTools.IntTo0xStr(act) + ",m_strIp=" + m_strIp + ":" + m_iPort + ",代理模式=" + m_bProxy + ",m_bAlreadyClose=" + m_bAlreadyClose
                + ",m_bConnect=" + m_bConnect;
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(logInfo);
                }
            }
            if (m_bAlreadyClose) { return -1; }
            if (m_bConnect == false)
            {
                return -1;
            }
            int iRet = -3;
            byte[] senddataArray = null;

            if (sendData is byte[])
            {
                // A byte[] payload is copied behind 24 reserved leading bytes: for example, 100
                // bytes become a 124-byte array with the payload at offset 24. Any other object is
                // converted by PokerUtil.XConvert.ToByte instead.
                byte[] sendMsg = (byte[])sendData;
                senddataArray = new byte[sendMsg.Length + 24];
                Array.Copy(sendMsg, 0, senddataArray, 24, sendMsg.Length);
            }
            else
            {
                senddataArray = PokerUtil.XConvert.ToByte(sendData);
            }
            // m_logicData.Pack receives the array and act first, then m_data.Pack builds the bytes
            // that go on the wire. This mirrors ReceiveCallBack, where m_data extracts a packet
            // before m_logicData.UnPack reads its type.
            m_logicData.Pack(senddataArray, act);
            try
            {
                byte[] senddata = m_data.Pack(senddataArray, false);
                GameLog.Log_Flow(TAG, act, 1, senddata.Length);
                iRet = m_socket.Send(senddata, senddata.Length, SocketFlags.None);
            }
            catch (Exception e)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogError(TAG + "SendMsg() Exception 4=" + e.ToString());
                }
                logInfo = TAG + "5 原ip=" + m_strIp + ",newIp=" + newIpStr + ", port=" + m_iPort + ",hostOld=" + hostOld + ",Exception=" + e.ToString();
                CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), logInfo, true);

                // A failed send closes the connection through ExceptClose, which queues
                // "socketClose" with from=4, and iRet stays -3.
                ExceptClose(4, e.ToString());
            }
            return iRet;
        }

        /// <summary>
        /// Polled by the consumer: returns null when no packet is queued, otherwise the oldest one.
        /// GetSocketStatus works the same way for status events.
        /// </summary>
        public Decompression GetMsg()
        {
            if (m_queMsg.Count <= 0)
            {
                return null;
            }
            Decompression deco =m_queMsg.Dequeue() as Decompression;
            return deco;
        }

        public SocketStatusInfo GetSocketStatus()
        {
            if (m_queSocketExp.Count <= 0)
            {
                return null;
            }
            return m_queSocketExp.Dequeue() as SocketStatusInfo;
        }

        public MyTask GetMsg_New()
        {
            return null;
        }

        /// <summary>
        /// Drops the current connection and connects directly to the new host. m_bConnect is
        /// cleared first so Connect does not return early.
        /// </summary>
        public void ChangeConnect(string strHost, uint iPort, string strIntranetHost, uint iIntranetPort)
        {
            if (m_bConnect)
            {
                m_bConnect = false;
                m_socket.Close();
                // Clearing the status queue discards events from the old connection. m_data is
                // then replaced by a new instance of its runtime type, which needs a public
                // parameterless constructor, so bytes buffered from the old stream are not mixed
                // into the new one.
                m_queSocketExp.Clear();
            }
           //清空数据包的数据
           m_data=(IDataPack)Activator.CreateInstance(m_data.GetType());
            // Set before SetProxyServerInfo, which takes an empty intranet target from them.
            m_strIp = strHost;
            m_iPort = iPort;
            // Keeps the existing proxy lists and updates only the target. SetProxy(false) then
            // resets the proxy index and queues "socketNormal", so the new connection starts in
            // direct mode.
            SetProxyServerInfo(ipArr_Proxp,portArr_Proxy,strIntranetHost, (int)iIntranetPort);
            SetProxy(false, string.Empty, 0);
            Connect(strHost, iPort, null);
        }

        /// <summary>
        /// 暂停处理接收的消息
        /// </summary>
        public void LockMsg()
        {
            // Takes effect on the next completed read: ReceiveCallBack checks the flag and then
            // blocks its callback thread in m_ev.WaitOne.
            m_isLock = true;
        }

        /// <summary>
        /// 恢复处理接收的消息
        /// </summary>
        public void UnlockMsg()
        {
            m_isLock = false;
            // Releases one blocked callback. If none is waiting, the event stays signalled, so a
            // later lock lets one read through.
            m_ev.Set();
        }

        /// <summary>
        /// 关闭Socket
        /// </summary>
        public void Close()
        {
            // Unlike ExceptClose, this queues no status event. Setting m_bAlreadyClose makes a
            // pending receive completion return without re-arming, and SendMsgNew then returns -1.
            // Does nothing when not connected.
            try
            {
                if (!m_bConnect) { return; }

                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "Close()");
                }
                m_bAlreadyClose = true;
                m_bConnect = false;
                m_socket.Close();
            }
            catch (Exception e)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "Close()" + e);
                }
            }
        }

        /// <summary>
        /// Runs on a callback thread for each completed read and re-arms itself with the same
        /// buffer, so only one read is outstanding. The checks run in order: closed dispatcher,
        /// then the lock wait, then the buffer identity test that drops completions from a replaced
        /// socket, before EndReceive is called on m_socket.
        /// </summary>
        private void ReceiveCallBack(IAsyncResult ar)
        {
            if (m_bAlreadyClose) { return; }
            //等待信号
            if (m_isLock)
            {
                m_ev.WaitOne();
            }
            byte[] buf = (byte[])ar.AsyncState;
            if (buf != m_receiveBuf) { return; }
            try
            {
                int len = m_socket.EndReceive(ar);
                // Zero bytes means the peer closed the stream. The connection is closed with
                // from=1 and no further read is started.
                if (len == 0)
                {
                    //当len=0 被强退
                    string log = TAG + "ReceiveCallBack() Exception 1 len=" + len + ",原ip=" + m_strIp + ",newIp=" + newIpStr + ",port=" + m_iPort + ",hostOld=" + hostOld;
                    if (CPrint.isPrint)
                    {
                        Debug.LogError(log);
                    }
                    ExceptClose(1, log);
                    return;
                }
                // While a proxy handshake is pending, the whole read is taken as the proxy's reply
                // and never reaches m_data; JudgeProxyReceive then re-arms the read or closes the
                // socket itself.
                bool isTrue = JudgeProxyReceive(buf);
                if (isTrue) { return; }
                // The return value is the number of GetData calls to make, one per extracted
                // packet.
                int ret = m_data.PushData(buf, len);
                for (int i = 0; i < ret; i++)
                {
                    byte[] data = m_data.GetData();

                    int type = m_logicData.UnPack(data);
                    //去掉头部
                    
                    byte[] dataMy = new byte[data.Length - 24];
                    // UnPack gets the whole packet; only the bytes after the first 24 are queued,
                    // so a 124-byte packet becomes a 100-byte Decompression. A packet shorter than
                    // 24 bytes gives a negative array length, which the general catch handles.
                    Array.Copy(data, 24, dataMy, 0, dataMy.Length);
                    data = dataMy;

                    m_queMsg.Enqueue(new Decompression(type, data, data.Length));
                }
                m_socket.BeginReceive(buf, 0, buf.Length, 0, ReceiveCallBack, buf);
            }
            catch (ObjectDisposedException)
            {
                // Raised when Close, ChangeConnect or Connect closed the socket while a read was
                // pending. It is ignored without queuing an event or starting another read.
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "ReceiveCallBack() ObjectDisposedException,but continue");
                }
            }
            catch (Exception e)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogError(TAG + "HashCode=" + GetHashCode() + " ReceiveCallBack() Exception 2=" + e.ToString());
                    if (e is SocketException)
                    {
                        Debug.LogError(TAG + "HashCode=" + GetHashCode() + " ReceiveCallBack() ErrorCode=" + ((SocketException)e).ErrorCode);
                    }
                }

                string logInfo = TAG + "3 原ip=" + m_strIp + ",newIp=" + newIpStr + ", port=" + m_iPort + ",hostOld=" + hostOld + ",Exception=" + e.ToString();
                CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), logInfo, true);

                // Any other failure, including a SocketException from EndReceive or an exception
                // while unpacking, closes the connection with from=2.
                ExceptClose(2, e.ToString());
            }
        }

        /// <summary>
        /// Returns true when the read was consumed as the proxy handshake reply and false when it
        /// is game data. It acts only in proxy mode while HttpProxy reports 0, its status until a
        /// 200 reply is seen.
        /// </summary>
        private bool JudgeProxyReceive(byte[] buf)
        {
            if (m_bProxy && m_proxy.GetConnectStatus() == PROXY_STATUS_WAIT)
            {
                int ok = m_proxy.JudgeConnectInfoSuccess(buf);
                // On success, the event names the proxy rather than the intranet target. The read
                // is re-armed here because ReceiveCallBack returns without doing so.
                if (ok == PROXY_RESULT_SUCCESS)
                {
                    SocketStatusInfo socketInfo = null;
                    string curIp = ipArr_Proxp[index_CurUsedProxpIp];
                    string log = TAG + "JudgeProxyReceive() " + ipArr_Proxp[index_CurUsedProxpIp] + ":" + portArr_Proxy[index_CurUsedProxpIp] + ",代理模式:" + m_bProxy;
                    SocketDetailInfo detail = new SocketDetailInfo(0, curIp, (int)portArr_Proxy[index_CurUsedProxpIp], string.Empty, log);
                    socketInfo = new SocketStatusInfo("socketLinkSuccess", detail);
                    m_queSocketExp.Enqueue(socketInfo);
                    m_socket.BeginReceive(buf, 0, buf.Length, 0, ReceiveCallBack, buf);
                    curCount_TryConnect = 0;
                    return true;
                }
                else if (ok == PROXY_RESULT_FAIL)
                {
                    string tip = TAG + "5 Proxy connect fail," + ipArr_Proxp[index_CurUsedProxpIp] + ":" + portArr_Proxy[index_CurUsedProxpIp] + ",intranetIp=" + m_proxyAimIp + ":" + m_iProxyAimPort;
                    // A rejected handshake fails like a refused connect: the socket is closed and
                    // the next proxy is tried, or "socketNotLink" is queued after the last one.
                    CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), tip, true);
                    m_bConnect = false;
                    m_socket.Close();
                    HandleConnectError(1);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Guarded by m_bConnect, so only the first failure on a connection queues "socketClose"; a
        /// later error, or one after Close, does nothing. from identifies the path: 1 peer close, 2
        /// receive failure, 4 send failure.
        /// </summary>
        private void ExceptClose(int from, string exceptionInfo)
        {
            if (m_bConnect)
            {
                string curIp = m_strIp;
                string tip = TAG + "6 Exception close "+from+"," + exceptionInfo + ",Proxy=" + m_bProxy + ",connect " + curIp + ":" + m_iPort + ",intranetIp=" + m_proxyAimIp + ":" + m_iProxyAimPort;
                SocketDetailInfo detail = new SocketDetailInfo(0, curIp, (int)m_iPort, "netErrorCode=6,from=" + from, tip);
                SocketStatusInfo info = new SocketStatusInfo("socketClose", detail);
                m_queSocketExp.Enqueue(info);
                m_socket.Close();
                m_bAlreadyClose = true;
                m_bConnect = false;
            }

        }

        /// <summary>
        /// 该方法已弃用 通过socket.connect来与服务器连接
        /// </summary>
        public void ChangeConnect(string strUrl, string strBakURL)
        {
            
        }

        /// <summary>
        /// 该方法已弃用 通过socket.connect来与服务器连接
        /// </summary>
        public bool Connect(string strUrl, string strBakUrl)
        {
            return false;
        }

        public bool IsProxy()
        {
            return m_bProxy;
        }

        /// <summary>
        /// Stores the given list references rather than copies, so later changes the caller makes
        /// to them are seen by HandleConnectError. Null or empty lists disable proxy fallback.
        /// </summary>
        public void SetProxyServerInfo(List<string> proxyIpArr, List<int> proxyPortArr, string aimIp, int aimPort)
        {
            ipArr_Proxp = proxyIpArr;
            portArr_Proxy = proxyPortArr;
            if (proxyIpArr != null && proxyIpArr.Count > 0)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "设置的代理ip数量=" + proxyIpArr.Count);
                }
            }
            if (string.IsNullOrEmpty(aimIp))
            {
                // With no target given, the proxy target is the current direct address, so m_strIp
                // must already hold it.
                m_proxyAimIp = m_strIp;
                m_iProxyAimPort = m_iPort;
            }
            else
            {
                m_proxyAimIp = aimIp;
                m_iProxyAimPort = (uint)aimPort;
            }
            if (CPrint.isPrint)
            {
                Debug.LogWarning(TAG + "设置的内网ip=" + aimIp + ":" + aimPort);
            }
        }

        /// <summary>
        /// 代理逻辑
        /// </summary>
        /// <param name="bProxy">是否使用代理</param>
        /// <param name="ip_Proxp">代理ip</param>
        /// <param name="port_Proxy">代理端口</param>
        public void SetProxy(bool bProxy, string ip_Proxp, int port_Proxy)
        {
            // In proxy mode the event carries the proxy address. In direct mode it resets the
            // proxy index to 0 and carries m_strIp and m_iPort. curIp holds the event name and
            // curPort the address string.
            m_bProxy = bProxy;
            string curIp = string.Empty;
            string curPort = string.Empty;
            int iCurPort = 0;
            string log = string.Empty;
            
            if (m_bProxy == true)
            {
                curIp = "socketProxy";
                curPort = ip_Proxp;
                iCurPort = port_Proxy;
                log = TAG + "SetProxy() m_bProxy=" + m_bProxy + " " + ip_Proxp + ":" + port_Proxy;
            }
            else
            {
                index_CurUsedProxpIp = 0;
                curIp = "socketNormal";
                curPort = m_strIp;
                iCurPort = (int)m_iPort;
                log = TAG + "SetProxy() m_bProxy=" + m_bProxy + " " + curPort + ":" + m_iPort;
            }
            SocketDetailInfo detail = new SocketDetailInfo(0, curPort, iCurPort, string.Empty, log);
            // A status event named after the mode ("socketProxy" or "socketNormal") is queued on
            // every mode switch, before anything has connected.
            SocketStatusInfo info = new SocketStatusInfo(curIp, detail);
            m_queSocketExp.Enqueue(info);

        }

        private void RemoveReceiveCallBack(IAsyncResult ar)
        {
        }

        /// <summary>
        /// Renders bytes as decimal values, each followed by a comma: {1, 2, 255} gives "1,2,255,"
        /// and an empty array gives an empty string.
        /// </summary>
        private string pri(byte[] data)
        {
            string str = string.Empty;
            for(int i = 0;i<data.Length;i++)
            {
                str += data[i] + ",";
            }
            return str;
        }

    }

}//namespace PokerCommon.Net
