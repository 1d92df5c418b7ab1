using System;

namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// 网络详情的类
    /// </summary>
    public class SocketDetailInfo
    { 
        //网络行为
        private int netAct;
        //ip地址
        private string ipStr;
        //端口
        private int port;
        //错误的信息
        private string errorInfo;
        //其他的信息
        public string otherInfo;
        //代理的索引
        public int proxyIndex = 0;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="_act"></param>
        /// <param name="_ipStr"></param>
        /// <param name="_port"></param>
        /// <param name="_errorInfo"></param>
        /// <param name="_otherInfo"></param>
        public SocketDetailInfo(int _act, string _ipStr, int _port, string _errorInfo, string _otherInfo)
        {
            this.netAct = _act;
            this.ipStr = _ipStr;
            this.port = _port;
            this.errorInfo = _errorInfo;
            this.otherInfo = _otherInfo;
        }

        /// <summary>
        /// 连接成字符串
        /// </summary>
        /// <returns></returns>
        public string JointToStr()
        { 
            // Fields are joined with '|' in Index_NetInfo order, so splitting on '|' gives act at
            // 0 through otherInfo at 4. proxyIndex is appended as a sixth field with no enum
            // entry. A '|' inside errorInfo or otherInfo shifts every later field.
            String _jointTrue = CTools.IntTo0xStr(netAct) + "|" +ipStr  + "|" + port + "|" + errorInfo + "|" + otherInfo + "|" + proxyIndex;
            return _jointTrue;
        }
        /// <summary>
        /// 索引网络信息
        /// </summary>
        public enum Index_NetInfo
        {
            /*协议类型*/
            Index_NetAct = 0,
            /*IP地址*/
            Index_IpStr = 1, 
            /*端口*/
            Index_Port = 2,
            /*错误信息*/
            Index_ErrorInfo = 3, 
            /*其他信息*/
            Index_OtherInfo = 4,

        }
    }
}
