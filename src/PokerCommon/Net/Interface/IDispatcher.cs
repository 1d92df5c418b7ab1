using System.Collections.Generic;

namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// Common contract of the socket and HTTP transports that a message center pumps every frame.
    /// </summary>
    public interface IDispatcher
    {
        bool Connect(string strUrl, string strBakUrl);
        bool Connect(string strHost, uint iPort, System.AsyncCallback callBack);
        void SetProxyServerInfo(List<string> proxyIpArr, List<int> proxyPortArr, string aimIp, int aimPort);
        void ReProxyConnect();
        void Close();
        bool IsConnect();
        int SendMsgNew(object sendData, int act, MyTask resultObj);
        Decompression GetMsg();
        MyTask GetMsg_New();
        SocketStatusInfo GetSocketStatus();
    }
}
