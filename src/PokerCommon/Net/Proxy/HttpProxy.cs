/*
 * Builds the HTTP CONNECT request that asks a proxy to open a tunnel to a target, and decides from
 * the proxy's first reply whether the tunnel is open. The dispatcher calls Init and SetConnectInfo
 * before connecting to a proxy and sends SendConnectInfo's bytes once TCP connects. It then passes
 * received bytes to JudgeConnectInfoSuccess while GetConnectStatus reports 0. m_bSuccess latches
 * after a 200 reply until the next Init.
 */
using System;
using System.Text;
using System.Net.Sockets;
using PokerCommon.Net.Interface;
using UnityEngine;

namespace PokerCommon.Net.Proxy
{
    /// <summary>
    /// 设置http代理的目标ip和端口，并且返回用于发送给代理的信息
    /// </summary>
    public class HttpProxy : IProxy
    {
        private const string TAG = "HttpProxy ";

        private const int RESULT_FAIL = 0;
        private const int RESULT_SUCCESS = 1;
        /// <summary>
        /// Reported once a handshake has already succeeded, so a repeated check can be told apart
        /// from the first success.
        /// </summary>
        private const int RESULT_CONNECTED = 2;

        private string aimIp;
        private int aimPort;

        private bool m_bSuccess = false;

        public HttpProxy()
        {

        }

        public void Init()
        {
            m_bSuccess = false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ip">内网ip</param>
        /// <param name="iPort">内网端口</param>
        public void SetConnectInfo(string ip, int iPort)
        {
            aimIp = ip;
            aimPort = iPort;
        }

        public byte[] SendConnectInfo()
        {
            // For target host h and port 8080 this yields "CONNECT h:8080 HTTP/1.1" followed by a
            // blank line.
            string aimResult = "CONNECT " + aimIp + ":" + aimPort + " HTTP/1.1\r\n\r\n";
            if (CPrint.isPrint)
            {
                Debug.Log(TAG+"aimResult:" + aimResult);
            }
            return System.Text.Encoding.UTF8.GetBytes(aimResult);
        }

        public int JudgeConnectInfoSuccess(byte[] data)
        {
            string connectResult = System.Text.Encoding.UTF8.GetString(data);
            if (CPrint.isPrint)
            {
                Debug.Log(TAG+"receiveStr:" + connectResult);
            }
            // Once successful, every later call returns 2 without looking at the data. Otherwise
            // only replies starting "HTTP/1.0 200" or "HTTP/1.1 200" succeed; any other reply,
            // such as a 407, returns 0.
            if (m_bSuccess)
            {
                return RESULT_CONNECTED;
            }
            //http connect成功后返回的字符串
            if (connectResult.StartsWith("HTTP/1.0 200") || connectResult.StartsWith("HTTP/1.1 200"))
            {
                m_bSuccess = true;
                return RESULT_SUCCESS;
            }
            else
            {
                return RESULT_FAIL;
            }
        }

        /// <summary>
        /// Returns 0 until a handshake succeeds and 2 afterwards, never 1.
        /// </summary>
        public int GetConnectStatus()
        {
            if (m_bSuccess)
            {
                return RESULT_CONNECTED;
            }
            return RESULT_FAIL;
        }


    }
}
