/*
 * Sends one HTTP POST and tracks its tries, first to the main URL and then, after ReSend, to the
 * backup URL. Each Send aborts any request still in flight and counts one more try. It then
 * restarts the timeout clock and starts a new CSimpleHttp POST at once. Callers poll IsTimeOut,
 * GetError and GetResMsg. NeedReSend tells them whether a switch to the backup URL is still
 * possible.
 */
using System;
using System.Diagnostics;
using System.Text;
using UnityEngine.Networking;
using PokerCommon.Net.Interface;

namespace PokerCommon.Net
{
    /// <summary>
    /// One HTTP POST of a body to the main URL or, after ReSend, to the backup URL. Send counts the tries.
    /// </summary>
    public class CHttpRequest
    {
        public bool isOver;
        public bool isSending;
        /// <summary>
        /// True once the backup URL is in use.
        /// </summary>
        public bool m_bRetry;
        /// <summary>
        /// Incremented by every Send, including the one ReSend makes; nothing here resets it.
        /// </summary>
        public int m_iAlreadyTryConnect;
        public int m_iTryConnectMaxCount;
        public MyTask resultObj_Http;
        public CSimpleHttp m_cSimpleHttp;

        string m_strUrl;
        string m_strBakUrl;
        string m_strBody;
        int m_iAct;
        /// <summary>
        /// In seconds, because IsTimeOut compares it with Elapsed.TotalSeconds.
        /// </summary>
        int m_iTimeOut;
        Stopwatch m_watch = new Stopwatch();

        public CHttpRequest(string url, string urlBackup, string body, long requestId, int act, string ex, int timeOut, int maxTry,
            string dplusIp, string url2, string hostUrl, string bakUrl2, string hostBakUrl)
        {
            m_strUrl = url;
            m_strBakUrl = urlBackup;
            m_strBody = body;
            m_iAct = act;
            m_iTimeOut = timeOut;
            m_iTryConnectMaxCount = maxTry;
        }

        public void Send()
        {
            // Aborting first keeps at most one request in flight per CHttpRequest.
            CancelSend();
            m_iAlreadyTryConnect++;
            // The timeout is measured from the latest try, not from the first.
            m_watch.Restart();
            m_cSimpleHttp = new CSimpleHttp(m_bRetry ? m_strBakUrl : m_strUrl, m_strBody);
        }

        public void ReSend()
        {
            m_bRetry = true;
            Send();
        }

        public void CancelSend()
        {
            if (m_cSimpleHttp != null)
            {
                m_cSimpleHttp.Abort();
            }
        }

        public string GetError()
        {
            return m_cSimpleHttp == null ? null : m_cSimpleHttp.error;
        }

        public bool IsTimeOut()
        {
            // For example, with a timeout of 5, a request still running after 6 s counts as timed
            // out. A finished request, or one never sent, never does.
            return m_cSimpleHttp != null && !m_cSimpleHttp.isDone && m_watch.Elapsed.TotalSeconds > m_iTimeOut;
        }

        public bool NeedReSend()
        {
            // True only before the switch and only with a non-empty backup URL, so the backup is
            // offered once.
            return !m_bRetry && !string.IsNullOrEmpty(m_strBakUrl);
        }

        public int GetMsgType()
        {
            return m_iAct;
        }

        public string GetResMsg()
        {
            return m_cSimpleHttp == null ? null : m_cSimpleHttp.text;
        }

        public string GetUrl_Prefix()
        {
            string url = m_bRetry ? m_strBakUrl : m_strUrl;
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.GetLeftPart(UriPartial.Authority) : url;
        }
    }

    /// <summary>
    /// The in-flight web request of a CHttpRequest (a UnityWebRequest POST).
    /// </summary>
    public class CSimpleHttp
    {
        UnityWebRequest m_www;

        public CSimpleHttp(string url, string body)
        {
            m_www = new UnityWebRequest(url, "POST");
            // The body is sent as UTF-8 bytes, so it must not be null.
            m_www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body));
            m_www.downloadHandler = new DownloadHandlerBuffer();
            // The request starts in the constructor; completion is learned only by polling isDone.
            m_www.SendWebRequest();
        }

        public bool isDone { get { return m_www.isDone; } }
        public string error { get { return m_www.error; } }
        public string info_Error { get { return m_www.error + ",responseCode=" + m_www.responseCode; } }
        public string text { get { return m_www.downloadHandler.text; } }

        public void Abort()
        {
            m_www.Abort();
        }
    }
}
