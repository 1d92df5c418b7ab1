namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// One HTTP request's context, handed to the dispatcher and returned by GetMsg_New with its result.
    /// </summary>
    public class MyTask
    {
        public int act;
        public object objEx_Debug;
        public Callback5_V_Http callback5_V_Http;
        public bool needWaitResult;
        public bool isForceSend;
        public int result;
        public string dataStr;
        public byte[] dataBytes;
    }

    /// <summary>
    /// HTTP outcome codes set by the dispatcher on a task.
    /// </summary>
    public static class CNetResult
    {
        public const int SUCCESS = 0;
        public const int NET_FAIL = 1;
        public const int BASE_ERROR_INFO = 2;
    }

    /// <summary>
    /// One received socket message: its type and the payload after the header.
    /// </summary>
    public class Decompression
    {
        public int iMsgType;
        public byte[] pMsg;
        public long serverTime;

        public Decompression(int type, byte[] data, int len)
        {
            iMsgType = type;
            pMsg = data;
        }
    }

    /// <summary>
    /// One connection-status event carried from the dispatcher thread to the frame loop.
    /// </summary>
    public class SocketStatusInfo
    {
        public string m_strMsgType;
        public object m_content;

        public SocketStatusInfo(string msgType, object content)
        {
            m_strMsgType = msgType;
            m_content = content;
        }
    }
}
