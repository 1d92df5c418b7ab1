/*
 * Holds the settings one mini-game message center is built from: socket or HTTP mode, the registry
 * key, direct and intranet endpoints, proxy lists, URLs and the packers.
 * MiniGame_MessageCenter.CreateCenter reads it to choose, configure and connect a dispatcher, and
 * each instance starts with its own newly created default packers.
 */
using System.Collections.Generic;
using PokerCommon.Net.Interface;
using PokerCommon.Net.MiniGameimpl;
using PokerCommon.Net.HttpImpl;
using PokerCommon.Net.Defaultimpl;

namespace Message
{
    public class MiniGame_DispatcherInitInfo
    {
        private const string TAG = "MiniGame_DispatcherInitInfo ";

        //消息中心类型
        public enum DispathcerType
        {
            SOCKET = 0,
            HTTP = 1,
        }

        public DispathcerType m_type;
        public string msgCenterKey;                 //消息中心 key
        public uint m_iPort;                        //直连端口
        /// <summary>
        /// Has no initialiser, so it is null unless set; CreateCenter passes both proxy lists to
        /// SetProxyServerInfo as they are.
        /// </summary>
        public List<string> ipArr_Proxp;            //代理服务器ip列表
        public List<int> portArr_Proxy;             //代理服务器端口列表
        public uint m_iIntranetPort;                //内网端口
        public string m_strIp = string.Empty;       //直连ip
        public string m_strURL = string.Empty;
        public string m_strBakURL = string.Empty;
        public string m_strIntranetIp = string.Empty;   //内网ip
        public ILogicDataPack m_logicDataBale = new LogicDataPackMiniGame();
        public IHttpDataPack m_httpDataPack = new HttpDataPackDefault();
        public IDataPack m_dataBale = new DataPackDefault();
    }
}
