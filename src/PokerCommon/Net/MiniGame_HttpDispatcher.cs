/*
 * Sends messages over HTTP as queued CHttpRequest objects and turns each outcome into a MyTask
 * result for the caller. SendMsgNew builds a byte buffer, lets the logic pack write a header into
 * it, has the HTTP pack encode it as a string, and adds a request to m_readyHttpReq. Once Init has
 * run, Update calls ListenerRequest at a throttled rate. That call starts unsent requests, checks
 * running ones, schedules delayed resends on failure and pushes results onto queueMsg_New. Connect
 * must run before sending, because requests take the main and backup URLs stored by Connect.
 * Callers drain results with GetMsg_New and link status with GetSocketStatus, and LockMsg pauses
 * the polling until UnlockMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using PokerUtil;
using PokerCommon.Net.Interface;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using System.Security.Cryptography;
using UnityEngine.Networking;
using UnityEngine; 

namespace PokerCommon.Net
{
    /// <summary>
    /// Http网络调度器类
    /// </summary>
    public class MiniGame_HttpDispatcher :MonoBehaviour, IDispatcher
    {
        const string TAG = "MiniGame_HttpDispatcher ";
        /// <summary>
        /// 重发的最大次数
        /// </summary>
        public const int maxCount_TryConnect = 3;
        /// <summary>
        /// 重发时间
        /// </summary>
        public const int time_InvokeReSend = 5;
        /// <summary>
        /// 发送超时时间
        /// </summary>
        private const int timeOut_Send = 15;

        /// <summary>
        /// When false, or when the main URL contains "192.168", Connect uses the main URL's host
        /// directly and reports link success at once instead of going through the DPlus lookup.
        /// </summary>
        public bool m_bUseDPlus = true;
        /// <summary>
        /// 逻辑的数据包处理实例
        /// </summary>
        public ILogicDataPack m_logicDataPack = null;
        /// <summary>
        /// HTTP的数据包处理实例
        /// </summary>
        public IHttpDataPack m_httpDataPack = null;
 
        
        /// <summary>
        /// Set by Init and only written into log lines.
        /// </summary>
        private string m_strDispatcherKey;
        /// <summary>
        /// host_Url and host_UrlBackup are handed to every new request and written into failure and
        /// resend logs.
        /// </summary>
        string host_Url;
        string host_UrlBackup;
        bool isGetHttpDnsIp;
        /// <summary>
        /// 主地址
        /// </summary>
        public string m_strURL = string.Empty;
        /// <summary>
        /// 备用地址
        /// </summary>
        public string m_strBakURL = string.Empty;

        /// <summary>
        /// 请求队列
        /// </summary>
        List<CHttpRequest> m_readyHttpReq = new List<CHttpRequest>();

        /// <summary>
        /// 发送的索引
        /// </summary>
        long m_lCurrentRequestID;

        /// <summary>
        /// 锁
        /// </summary>
        bool m_bLock;

        /// <summary>
        /// Synchronized queue of SocketStatusInfo items, filled by Connect and CheckDPlusLink and
        /// drained one item per GetSocketStatus call.
        /// </summary>
        System.Collections.Queue m_queSocketExp = System.Collections.Queue.Synchronized(new System.Collections.Queue());
        /// <summary>
        /// Synchronized queue of finished MyTask results, filled by ListenerRequest and drained one
        /// item per GetMsg_New call.
        /// </summary>
        System.Collections.Queue queueMsg_New = System.Collections.Queue.Synchronized(new System.Collections.Queue());

        /// <summary>
        /// 上次监听请求的时间
        /// </summary>
        long m_lastListenerRequest;
        /// <summary>
        /// Polling interval in milliseconds, compared in Update against millisecond timestamps.
        /// </summary>
        int m_iInteral = 30;
        /// <summary>
        /// Set by Init; until then Update returns at once, so queued requests are neither sent nor
        /// checked.
        /// </summary>
        bool m_bStarListener = false;


        /// <summary>
        /// 监听请求的方法
        /// </summary>
        void ListenerRequest()
        {
            // While locked, requests are not started and results are not processed; they stay in
            // the list until UnlockMsg.
            if (m_bLock)
            {
                return;
            }
            if (m_readyHttpReq.Count <= 0)
            {
                return;
            }

            // 反向遍历请求列表
            for (int i = m_readyHttpReq.Count - 1; i >= 0; i--)
            {
                CHttpRequest cHttpRequest = m_readyHttpReq[i];
                if (cHttpRequest.isOver)
                {
                    m_readyHttpReq.RemoveAt(i);
                    continue;
                }
                //开始工作
                if (false == cHttpRequest.isSending)
                {
                    cHttpRequest.isSending = true;
                    cHttpRequest.Send();
                }
               
            }

            // 遍历整个列表
            for (int i = 0; i < m_readyHttpReq.Count; i++)
            {
                // No removal happens in this loop, so walking forwards is fine; requests marked
                // over here are removed at the start of the next poll.
                CHttpRequest request = m_readyHttpReq[i];

                if (request.isOver || false == request.isSending)
                {
                    continue;
                }
                bool isFail = false;
                // A sending request without m_cSimpleHttp is skipped and looked at again on a
                // later poll.
                if (null != request.m_cSimpleHttp)
                {
                    //出错或者超时了
                    if (request.GetError() != null || request.IsTimeOut())
                    {
                        isFail = true;
                    }
                    else
                    {
                        if (request.m_cSimpleHttp.isDone)
                        {
                        }
                        else
                        {
                            continue;
                        }
                    }
                } else {
                    continue;
                }


                if (isFail)
                {

                    // bRetry is only used once the attempt count has passed the maximum.
                    bool bRetry = request.NeedReSend();

                    // While attempts are at or below the limit (3, from SendMsgNew), the failure
                    // is retried after a delay. Only one request can wait for a resend at a time.
                    // Other failed requests keep failing these checks on each poll, so they get
                    // their turn once request_ReSend is cleared.
                    if (request.m_iAlreadyTryConnect <= request.m_iTryConnectMaxCount)
                    {
                        if (request_ReSend == null && request_ReSend != request)
                        {
                            // Shows the waiting UI with the error text while the resend is
                            // pending.
                            Call_CLua.CCallLua(Call_CLua.CallType_OpenCloseNetWaitUI, true, request.GetError());
                            request_ReSend = request;
                            InvokeReSend();

                        }

                    }
                    else
                    {
                        if (bRetry)
                        {
                            Call_CLua.CCallLua(Call_CLua.CallType_OpenCloseNetWaitUI, true, request.GetError());
                            // Resetting the count lets the delayed-resend cycle above run again
                            // after ReSend.
                            request.m_iAlreadyTryConnect = 0;
                            request.ReSend();
                        }
                        else
                        {
                            // Final failure: a SocketDetailInfo with netErrorCode=-1 is serialized
                            // into dataStr with result NET_FAIL, the request is cancelled and
                            // marked over, and the waiting UI is closed.
                            string ipStr_Error = GetIpStr_Error(request);
                            string other_info = "MiniGame_HttpDispatcher send fail,act=" + CTools.IntTo0xStr(request.GetMsgType()) + ",error=" + request.GetError() + ",是否使用备用地址=" +
                           request.m_bRetry + "," + bRetry + ",发送次数=" + request.m_iAlreadyTryConnect + "," + request.m_iTryConnectMaxCount + ",host_Url=" + host_Url + ",url=" + m_strURL + ",host_UrlBackup=" + host_UrlBackup + ",urlBackup=" + m_strBakURL + "\r\n" +
                           ",info_Error=" + request.m_cSimpleHttp.info_Error;
 
                            {
                                SocketDetailInfo socketDetail = new SocketDetailInfo(request.GetMsgType(),ipStr_Error, 0, "error=" + request.GetError() + ",netErrorCode=-1", other_info);

                                // If the request has no result object, the outcome is never
                                // reported to anyone.
                                if (request.resultObj_Http != null)
                                {
                                    request.resultObj_Http.result = CNetResult.NET_FAIL;
                                    request.resultObj_Http.dataStr = socketDetail.JointToStr();
                                    queueMsg_New.Enqueue(request.resultObj_Http);
                                }
                                request.CancelSend();
                                request.isOver = true;

                            }
 
                            Call_CLua.CCallLua(Call_CLua.CallType_OpenCloseNetWaitUI, false, null);

                        }
                    }
                }
                else
                {
                    // Success marks the request over right away, so the next poll removes it
                    // whatever the body holds.
                    request.isOver = true;
                    string result_Http = request.GetResMsg();
                    // An empty body is reported as NET_FAIL with netErrorCode=7.
                    if (string.IsNullOrEmpty(result_Http)) {
                        string ipStr_Error = GetIpStr_Error(request);
                        string other_info = "MiniGame_HttpDispatcher Data is empty,act=" + CTools.IntTo0xStr(request.GetMsgType()) + ",error=" + request.GetError() + ",是否使用备用地址=" +
                     request.m_bRetry + ",host_Url=" + host_Url + ",url=" + m_strURL + ",host_UrlBackup=" + host_UrlBackup + ",urlBackup=" + m_strBakURL + "\r\n" +
                     ",ipStr_Error=" + ipStr_Error;
                        SocketDetailInfo socketDetail = new SocketDetailInfo(request.GetMsgType(), ipStr_Error, 0, "error=" + request.GetError() + ",netErrorCode=7", other_info);

                        if (request.resultObj_Http != null)
                        {
                            request.resultObj_Http.result = CNetResult.NET_FAIL;
                            request.resultObj_Http.dataStr = socketDetail.JointToStr();
                            queueMsg_New.Enqueue(request.resultObj_Http);
                        }

                        Call_CLua.CCallLua(Call_CLua.CallType_OpenCloseNetWaitUI, false, null);
                    } else {
                        // unPack decodes the response string to bytes; an empty array is reported
                        // as NET_FAIL with netErrorCode=8.
                        byte[] dataArr = m_httpDataPack.unPack(result_Http);
                        if (dataArr.Length <= 0)
                        {

                            string ipStr_Error = GetIpStr_Error(request);
                            string other_info = "MiniGame_HttpDispatcher invalid data,act=" + CTools.IntTo0xStr(request.GetMsgType()) + ",error=" + request.GetError() + ",是否使用备用地址=" +
                                                 request.m_bRetry + ",host_Url=" + host_Url + ",url=" + m_strURL + ",host_UrlBackup=" + host_UrlBackup + ",urlBackup=" + m_strBakURL + "\r\n" +
                                                 ",ipStr_Error=" + ipStr_Error;
                            SocketDetailInfo socketDetail = new SocketDetailInfo(request.GetMsgType(), ipStr_Error, 0, "error=" + request.GetError() + ",netErrorCode=8", other_info);

                            if (request.resultObj_Http != null)
                            {
                                request.resultObj_Http.result = CNetResult.NET_FAIL;
                                request.resultObj_Http.dataStr = socketDetail.JointToStr();
                                queueMsg_New.Enqueue(request.resultObj_Http);
                            }

                            Call_CLua.CCallLua(Call_CLua.CallType_OpenCloseNetWaitUI, false, null);
                        }
                        else
                        {
                            // A first byte of 0xFF marks the payload as a BaseErrorInfo reply. It
                            // is passed on as BASE_ERROR_INFO with the raw bytes, and any other
                            // first byte yields SUCCESS.
                            if (dataArr[0] == 0xFF)
                            {
                                //是BaseErrorInfo
                                if (request.resultObj_Http != null)
                                {
                                    request.resultObj_Http.result = CNetResult.BASE_ERROR_INFO;
                                    request.resultObj_Http.dataBytes = dataArr;
                                    queueMsg_New.Enqueue(request.resultObj_Http);
                                }
                            }
                            else
                            {
                                if (request.resultObj_Http != null)
                                {
                                    request.resultObj_Http.result = CNetResult.SUCCESS;
                                    request.resultObj_Http.dataBytes = dataArr;
                                    queueMsg_New.Enqueue(request.resultObj_Http);
                                }
                            }
                            // Each completed path closes the waiting UI.
                            Call_CLua.CCallLua(Call_CLua.CallType_OpenCloseNetWaitUI, false, null);
                        }
                    }
                    
                    
                }
            }

        }
        /// <summary>
        /// 触发
        /// </summary>
        private void Update()
        {
            // 没有连接就没必要监听了
            if (m_bStarListener == false)
            {
                return;
            }

            // Millisecond timestamp from ticks. Example with m_iInteral 30: if the last poll was
            // at 1000, a frame at 1030 gives 30, which is not above 30, so nothing happens; a
            // frame at 1031 polls.
            long currentTime = (DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond);
            if ((currentTime - m_lastListenerRequest) > m_iInteral)
            {

                ListenerRequest();

                // The timestamp is taken before the poll runs, so the interval is measured from
                // poll start to poll start.
                m_lastListenerRequest = currentTime;
            }

        }

        /// <summary>
        /// 初始化的函数
        /// </summary>
        public void Init(string strDispatcherKey,IHttpDataPack httpDataPack,ILogicDataPack logicDataBale)
        {
            // Init must run before SendMsgNew, because sending calls m_httpDataPack.Pack.
            m_strDispatcherKey = strDispatcherKey;

            m_httpDataPack = httpDataPack;
            m_logicDataPack = logicDataBale;
            m_bStarListener = true;

            // Seeding the timestamp makes the first poll wait one full interval after Init.
            m_lastListenerRequest = (DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond);

        }

        /// <summary>
        /// When true, Connect and CheckDPlusLink queue a "socketLinkSuccess" status once a host is
        /// chosen.
        /// </summary>
        public bool isCallback_LinkSuccess = true;
        /// <summary>
        /// The single request waiting for a delayed resend; ListenerRequest sets it and StartReSend
        /// clears it.
        /// </summary>
        private CHttpRequest request_ReSend;
        /// <summary>
        /// DPLUS地址List
        /// </summary>
        public List<string> m_lisDplusIPS = new List<string>();
        /// <summary>
        /// 连接函数
        /// </summary>
        /// <param name="strUrl">主地址</param>
        /// <param name="strBakUrl">备用地址</param>
        /// <returns></returns>
        public bool Connect(string strUrl, string strBakUrl)
        {
	        // Both addresses are passed through HttpToHttps before they are stored.
	        strUrl = CTools.HttpToHttps(strUrl);
	        strBakUrl = CTools.HttpToHttps(strBakUrl);
	
            m_strURL = strUrl;
            m_strBakURL = strBakUrl;
            // Clearing the list makes the host list reflect only the new connection.
            m_lisDplusIPS.Clear();

            GetHttpDnsIp("HttpDispatcher Connect");

            string logContent = "MiniGame_HttpDispatcher strUrl=" + strUrl + ",m_bUseDPlus=" + m_bUseDPlus + ",isCallback_LinkSuccess=" + isCallback_LinkSuccess + ",netKey=" + m_strDispatcherKey;
            // Direct path: new Uri throws if m_strURL is not a valid absolute URI, and the URL's
            // host becomes the only entry in m_lisDplusIPS.
            if (strUrl.Contains("192.168") || !m_bUseDPlus)
            {
                Uri myUri = new Uri(m_strURL);
                m_lisDplusIPS.Add(myUri.Host);

                if (isCallback_LinkSuccess)
                {
                    string tempInfo = this.m_strURL;
                    SocketDetailInfo _detailInfo = new SocketDetailInfo(0, tempInfo, 0, string.Empty, logContent);

                    SocketStatusInfo statusInfo = new SocketStatusInfo("socketLinkSuccess", _detailInfo);
                    m_queSocketExp.Enqueue(statusInfo);

                }
            }
            else
            {
                // GetDPlusIPArr ends at once without adding hosts, so the CheckDPlusLink call
                // scheduled 2 seconds later finds the list empty and falls back to the main URL's
                // host.
                StartCoroutine(GetDPlusIPArr());
                this.Invoke("CheckDPlusLink", 2);
            }
            // The connect log is written on both paths, and the method returns true in every case.
            CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), logContent, true); 

            return true;
        }
        
        /// <summary>
        /// 是否成功连接
        /// </summary>
        public bool IsConnect()
        {
            ///返回成功了
            return true;
        }

        /// <summary>
        /// 发消息出去
        /// </summary>
        public int SendMsgNew(object sendData, int act, MyTask resultObj)
        {
            // Null data sends nothing and returns 0.
            if (sendData == null)
            {
                return 0;
            }
            //发送的数据
            byte[] sendArr = null;
            // A byte[] is copied at offset 24 into a buffer 24 bytes longer, leaving a zeroed
            // header area. Example: 10 data bytes give a 34-byte buffer with the data at indexes
            // 24 to 33. Any other object is converted by XConvert.ToByte without that reserved
            // space.
            if (sendData is byte[])
            {
                byte[] dataArr = (byte[])sendData;
                //添加发送数据的内容长度  可以多填充8位
                sendArr = new byte[dataArr.Length + 16 + 8];
                Array.Copy(dataArr, 0, sendArr, 24, dataArr.Length);
            }
            else
            {
                sendArr = PokerUtil.XConvert.ToByte(sendData);
            }

            if (this.m_logicDataPack != null)
            {
                // The logic pack writes its header into the front of sendArr in place, before the
                // HTTP pack encodes it.
                this.m_logicDataPack.Pack(sendArr, act);
            }

            string dataPackStr = this.m_httpDataPack.Pack(sendArr);

            //请求主地址
            string url = m_strURL;
            //请求备用地址
            string urlBackup = m_strBakURL;
            
            // Each request gets both URLs, the encoded body, a fresh id, timeOut_Send,
            // maxCount_TryConnect as its attempt limit and a randomly picked DPlus host, which is
            // null if the list is empty.
            CHttpRequest request = new CHttpRequest(url, urlBackup, dataPackStr, GetNextRequestId(), act, string.Empty, timeOut_Send, maxCount_TryConnect, GetDplusIp(),
                m_strURL,host_Url,m_strBakURL,host_UrlBackup);
            // This object receives the result; without it, ListenerRequest still processes the
            // request but queues nothing.
            request.resultObj_Http = resultObj;
            //添加到请求队列中
            m_readyHttpReq.Add(request);

            // Returns the size of the packed byte buffer, not the length of the encoded string.
            return sendArr.Length;
        }

        /// <summary>
        /// 改变连接
        /// </summary>
        public void ChangeConnect(string strUrl, string strBakURL)
        {
            // Same as Connect, with the bool result dropped.
            this.Connect(strUrl, strBakURL);
        }

        /// <summary>
        /// 获取消息
        /// </summary>
        /// <returns></returns>
        public Decompression GetMsg()
        {
            // Always null; results for this dispatcher come from GetMsg_New.
            return null;
        }
        /// <summary>
        /// 获取Socket状态
        /// </summary>
        /// <returns></returns>
        public SocketStatusInfo GetSocketStatus()
        {
            // Returns null when empty; the "as" cast also gives null for any item that is not a
            // SocketStatusInfo.
            if (m_queSocketExp.Count <= 0)
            {
                return null;
            }
            return m_queSocketExp.Dequeue() as SocketStatusInfo;
        }

        /// <summary>
        /// 获取消息
        /// </summary>
        public MyTask GetMsg_New()
        {
            // Returns null when no result is waiting, otherwise the oldest queued MyTask.
            if (queueMsg_New.Count <= 0)
            {
                return null;
            }
            return queueMsg_New.Dequeue() as MyTask;
        }


        /// <summary>
        /// 锁定
        /// </summary>
        public void LockMsg()
        {
            // Stops ListenerRequest from sending or completing anything until UnlockMsg is called.
            m_bLock = true;
        }

        /// <summary>
        /// 解锁
        /// </summary>
        public void UnlockMsg()
        {
            m_bLock = false;
        }

        /// <summary>
        /// 生成索引的方法
        /// </summary>
        /// <returns></returns>
        private long GetNextRequestId()
        {
            // Pre-increment, so the first id is 1.
            return ++m_lCurrentRequestID;
        }

        //关闭
        public void Close()
        {
        }


        /// <summary>
        /// Socket-style overload: it stores nothing and returns true.
        /// </summary>
        public bool Connect(string strHost, uint iPort, System.AsyncCallback callBack)
        {
            return true;
        }

        
        public void ChangeConnect(string strHost, uint iPort, string strIntranetHost, uint iIntranetPort)
        {

        }


        /// <summary>
        /// 检查是否需要设置dplus连接失败
        /// </summary>
        private void CheckDPlusLink()
        {
            // After the 2-second delay from Connect, falls back to the main URL host if no DPlus
            // host was collected. It reports link success when enabled, and cancels any other
            // pending CheckDPlusLink invocations. The log is written either way.
            string tempInfo = "MiniGame_HttpDispatcher m_lisDplusIPS.Count=" + m_lisDplusIPS.Count +  ",isCallback_LinkSuccess=" + isCallback_LinkSuccess + ",netKey=" + m_strDispatcherKey;
            //没有必须的数据
            if (m_lisDplusIPS.Count <= 0)
            {
                Uri myUri = new Uri(m_strURL);
                m_lisDplusIPS.Add(myUri.Host);

                if (isCallback_LinkSuccess) {
                    string linkInfo = this.m_strURL;
                    SocketDetailInfo _detailInfo = new SocketDetailInfo(0, linkInfo, 0, string.Empty, tempInfo);

                    SocketStatusInfo statusInfo = new SocketStatusInfo("socketLinkSuccess", _detailInfo);
                    m_queSocketExp.Enqueue(statusInfo);
                }
                //直接结束
                this.CancelInvoke("CheckDPlusLink");

            }
            CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), tempInfo, true); 


        }

        /// <summary>
        /// 协程方式获取DPlus节点ip
        /// </summary>
        /// <returns></returns>
        IEnumerator GetDPlusIPArr() {
            // Ends at once, so it never adds entries to m_lisDplusIPS.
            yield break;
        }
        /// <summary>
        /// 随机获取一个DPlus地址
        /// </summary>
        /// <returns></returns>
        string GetDplusIp() {
            if (m_lisDplusIPS.Count > 0)
            {
                // Seeded with the current second, so calls within the same second pick the same
                // index. Next() is non-negative, so with 3 hosts the index is always 0 to 2.
                System.Random seed = new System.Random((int)System.DateTime.Now.Second);
                int index = seed.Next() % m_lisDplusIPS.Count;
                return m_lisDplusIPS[index];
            }
            // With no hosts, null is returned and stored in the request.
            return null;
        }


        /// <summary>
        /// DES加密
        /// </summary>
        /// <param name="key"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DesEcbPKCS7Encrypt(String key, String str)
        {

            // The key is UTF-8 encoded and DES needs exactly 8 key bytes; a key of another length
            // throws inside the try and yields an empty string.
            byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
            byte[] dataBytes = System.Text.Encoding.UTF8.GetBytes(str);

            try
            {
                DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                provider.Padding = PaddingMode.PKCS7;
                provider.Mode = CipherMode.ECB;
                using (MemoryStream mStream = new MemoryStream())
                {
                    using (CryptoStream cStream = new CryptoStream(mStream, provider.CreateEncryptor(keyBytes, null), CryptoStreamMode.Write))
                    {
                        cStream.Write(dataBytes, 0, dataBytes.Length);
                        cStream.FlushFinalBlock();
                        StringBuilder ret = new StringBuilder();
                        byte[] bytes = mStream.ToArray();
                        foreach (byte b in bytes)
                        {
                            // Output is lowercase hex, two characters per byte. Example: 5 input
                            // bytes pad to one 8-byte block, giving 16 hex characters.
                            ret.AppendFormat("{0:x2}", b);
                        }
                        return ret.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("DesEcbPKCS7Encrypt e:" + e.Message);

                return string.Empty;
            }
        }

        /// <summary>
        /// DES解密月的方法
        /// </summary>
        /// <param name="stringToDecrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public string DesEcbPKCS7Decrypt(string stringToDecrypt, string sKey)
        {
            // Inputs shorter than 10 characters return an empty string without decrypting.
            if (stringToDecrypt.Length < 10)
            {
                return string.Empty;
            }

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            des.Padding = PaddingMode.PKCS7;
            des.Mode = CipherMode.ECB;
            // Hex pairs become bytes; with an odd length the last character is dropped, and
            // non-hex text makes Convert.ToInt32 throw, which is not caught here.
            byte[] inputByteArray = new byte[stringToDecrypt.Length / 2];
            for (int x = 0; x < stringToDecrypt.Length / 2; x++)
            {
                // 生成1个字节的长度
                int i = (Convert.ToInt32(stringToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            // Setting Key throws unless the UTF-8 key is 8 bytes long.
            des.Key = System.Text.Encoding.UTF8.GetBytes(sKey);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);

            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();

            // The decrypted bytes are turned into text with Encoding.Default.
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }


        /// <summary>
        /// 是否使用了代理
        /// true：是
        /// false：否
        /// </summary>
        /// <returns></returns>
        public bool IsProxy() {
            // Always false; this dispatcher never routes through a proxy.
            return false;
        }
        ///ps:http是非长连接，不需要底层实现重新连接代理服务器
        public void SetProxyServerInfo(List<string> proxyIpArr, List<int> proxyPortArr, string aimIp, int aimPort) {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void SetProxyAuthenInfo(string authenInfo) {
        }


        /// <summary>
        /// 打印的方法
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        string pri(byte[] data)
        {
            // Joins the decimal byte values, each followed by a comma: {1, 255} gives "1,255,".
            string all = string.Empty;
            for (int i = 0; i < data.Length; i++)
            {
                all += data[i] + ",";
            }
            return all;
        } 

        /// <summary>
        /// 调用重发的机制
        /// </summary>
        private void InvokeReSend() {
            // With no pending request this does nothing; otherwise it optionally logs and
            // schedules StartReSend after time_InvokeReSend seconds via Unity's Invoke.
            if (request_ReSend == null)
            {
                return;
            }
            if (CPrint.isPrint)
                Debug.LogWarning(TAG + time_InvokeReSend + "s后第" + (request_ReSend.m_iAlreadyTryConnect+1) + "次发请求 " + CTools.IntTo0xStr(request_ReSend.GetMsgType()) + "," + CTools.getCurrentDateTimeStr());
            Invoke("StartReSend", time_InvokeReSend);
        }

        /// <summary>
        /// 开始启动重发的机制
        /// </summary>
        private void StartReSend() {
            if (request_ReSend != null)
            {
                string logInfo = "MiniGame_HttpDispatcher 开始第" + (request_ReSend.m_iAlreadyTryConnect+1) + "次发请求 " + CTools.IntTo0xStr(request_ReSend.GetMsgType()) +
                    ",是否使用备用地址=" + request_ReSend.m_bRetry + ",host_Url=" + host_Url + ",url=" + m_strURL + ",host_UrlBackup=" + host_UrlBackup + ",urlBackup=" + m_strBakURL + "," + CTools.getCurrentDateTimeStr();
                CTools.writeLog(CGameSet.resFullPath, GameLog.GetLogFileName("Net_"), logInfo, true); 

                // Cancelling before Send restarts the failed request from scratch rather than
                // alongside the old transfer.
                request_ReSend.CancelSend();
                request_ReSend.Send();

            }
            // Clearing the field always happens, so the next failed request can be scheduled.
            request_ReSend = null;
        }



        private string GetIpStr_Error(CHttpRequest request)
        {
            // Both branches return the request's URL prefix, which is used as the address in
            // failure reports.
            if (!request.m_bRetry)
            {
                return request.GetUrl_Prefix();
            }
            else
            {
                return request.GetUrl_Prefix();
            }
         
        }

        /// <summary>
        /// Does nothing; Connect calls it before choosing a host.
        /// </summary>
        public void GetHttpDnsIp(string from) { 
            
        }


        /// <summary>
        /// Scans the whole list, including requests already marked over but not yet removed by the
        /// next poll.
        /// </summary>
        public bool IsHaveActSend(int act)
        {
            CHttpRequest request = null;
            for (int i = m_readyHttpReq.Count - 1; i >= 0; i--)
            {
                request = m_readyHttpReq[i];
                if (request.GetMsgType() == act)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True if any listed request's result asks to be waited for; finished requests still in
        /// the list count too.
        /// </summary>
        public bool IsSending()
        {
            CHttpRequest request = null;
            for (int i = m_readyHttpReq.Count - 1; i >= 0; i--)
            {
                request = m_readyHttpReq[i];
                if (request.resultObj_Http != null && request.resultObj_Http.needWaitResult)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void ReProxyConnect() {

        }


    }
}
