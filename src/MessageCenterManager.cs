/*
 * Static registry and entry point for the lobby's network message centers, keyed by string and
 * shared by every caller. The create methods fill a DispatcherInitInfo and hand it to
 * MessageCenter.CreateCenter, and AddMessageCenter is the only code here that stores a center. The
 * send, status and keep-alive calls look up the center by key and forward to its
 * dispatcher_SendMsg. HTTP sends wrap the request in a MyTask and, unless forced, are refused
 * while the same act is still outstanding on an HTTP dispatcher. RemoveAllMessageCenter or
 * ClearAll closes everything and resets the shared login callback.
 */
using System;
using System.Collections.Generic;
using Lobby.Game;
using Happy_BuYu.Game;
using Lobby.Net;
using PokerCommon.Net;
using PokerCommon.Net.Interface;
using PokerCommon.Net.HttpImpl;
using PokerCommon.Net.Defaultimpl;
using Message;
using UnityEngine;
using HttpDispatcher = PokerCommon.Net.MiniGame_HttpDispatcher;
/// <summary>
/// The xLua attribute lists this class for Lua-to-C# binding, so Lua scripts can call these static
/// members, and changing a signature affects those callers.
/// </summary>
[XLua.LuaCallCSharp]
public class MessageCenterManager
{
    private const string TAG = "<color=#00ff00>MessageCenterManager </color>";
    /// <summary>
    /// Holds one center per key; AddMessageCenter writes through the indexer, so a second
    /// registration under the same key replaces the first.
    /// </summary>
    private static Dictionary<string, MessageCenter> dic_MessageCenter = new Dictionary<string, MessageCenter>();
    /// <summary>
    /// This key is used by every method whose name ends in _LB; the other constants name socket
    /// centers, and any other string also works as a key.
    /// </summary>
    public const string netMsgCenterKey_Http_LB = "Http_LB";                //大厅http
    public const string netMsgCenterKey_Socket_CenterPort = "Socket_CenterPort";                //中心 port
    public const string netMsgCenterKey_Socket_MainPort = "Socket_MainPort";                    //按游戏创建的主socket
    public const string netMsgCenterKey_Socket_ChildPort = "Socket_ChildPort";                  //按游戏房间解析出来的子socket

    //网络消息回调 按键 设置回调方法
    public static Func<object, byte[], bool> callback_result_LB;
    public static void SetCallBack_Result_LB(Func<object, byte[], bool> callback)
    {
        // The first non-null callback wins: while one is stored, later calls are ignored, and
        // passing null changes nothing. RemoveAllMessageCenter resets it so a new one can be set.
        if (callback_result_LB == null)
        {
            callback_result_LB = callback;
        }
    }

    //创建net消息中心 LBHttp
    public static void CreateMsgCenter_LBHttp(string url, string urlBack)
    {
        // Shortcut that registers the HTTP center under the Http_LB key.
        CreateMsgCenter_Http(netMsgCenterKey_Http_LB, url, urlBack);
    }

    //创建net消息中心 Http
    public static void CreateMsgCenter_Http(string msgCenterKey, string url, string urlBack)
    {
        // The whole config is built before the URL is checked, but a null or empty url returns
        // before CreateCenter, so nothing is created or replaced under the key.
        DispatcherInitInfo dispatcherInfo = new DispatcherInitInfo();

        dispatcherInfo.msgCenterKey = msgCenterKey;
        dispatcherInfo.m_type = DispatcherInitInfo.DispathcerType.HTTP;
        dispatcherInfo.m_strURL = url;
        dispatcherInfo.m_strBakURL = urlBack;
        dispatcherInfo.m_logicDataBale = new HttpLogicDataPackDefault(0, string.Empty);
        dispatcherInfo.m_aesDec = new BY_HttpAesDecMd5();
        dispatcherInfo.m_httpDataPack = new HttpDataPackDefault();

        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>创建网络消息中心-http,url=" + url);

        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("<color=#00ff00>MessageCenterManager </color>创建网络消息中心-http url为空");
            return;
        }

        MessageCenter.CreateCenter(dispatcherInfo);
    }

    //创建net消息中心 socket
    public static void CreateMsgCenter_Socket(
        string msgCenterKey,
        string ip, int port,                                //ip port   直连
        string intranetIp, int intranetPort,                   //代理              
        bool isChildPort                                    //二次登录的 游戏socket
        )
    {
        // Ports arrive as int and are stored as uint, so a negative value wraps; for example, -1
        // becomes 4294967295.
        DispatcherInitInfo dispatcherInfo = new DispatcherInitInfo();
        //设置类型信息
        dispatcherInfo.msgCenterKey = msgCenterKey;
        dispatcherInfo.m_type = DispatcherInitInfo.DispathcerType.SOCKET;
        //直连ip 端口
        dispatcherInfo.m_strIp = ip;
        dispatcherInfo.m_iPort = (uint)port;
        //内网ip 端口
        dispatcherInfo.m_strIntranetIp = intranetIp;
        dispatcherInfo.m_iIntranetPort = (uint)intranetPort;

        // Only child-port sockets get the fish AES decryptor and logic packer; other sockets keep
        // whatever DispatcherInitInfo starts with.
        if (isChildPort)        //二次登录的 游戏socket
        {
            dispatcherInfo.m_aesDec = new BY_FishAesDec(); //aes解密
            dispatcherInfo.m_logicDataBale = new BY_FishLogicDataPack();
        }

        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>创建网络消息中心-Socket,msgCenterKey=" + msgCenterKey +
                 ",ip=" + ip + ":" + port + ",intranetIp=" + intranetIp + ":" + intranetPort);

        MessageCenter.CreateCenter(dispatcherInfo);
    }

    //设置网络消息中心 代理服务器列表
    public static void SetProxyServerInfo(string msgCenterKey, string[] proxyIpArr, int[] proxyPortArr, int isReProxyConnect)
    {

        // An unknown key does nothing. Both arrays are copied into new lists, and the intranet ip
        // and port are read back from the center's stored init info, so only the proxy lists
        // change.
        MessageCenter mc = GetMessageCenter(msgCenterKey);
        if (mc != null)
        {
            List<string> ipArrTemp = new List<string>();
            for (int i = 0; i < proxyIpArr.Length; i++)
            {
                ipArrTemp.Add(proxyIpArr[i]);
            }
            List<int> portArrTemp = new List<int>();
            for (int i = 0; i < proxyPortArr.Length; i++)
            {
                portArrTemp.Add(proxyPortArr[i]);
            }

            DispatcherInitInfo initInfoTemp = mc.GetDispatcherInfo();
            mc.dispatcher_SendMsg.SetProxyServerInfo(ipArrTemp, portArrTemp, initInfoTemp.m_strIntranetIp, (int)initInfoTemp.m_iIntranetPort);

            // Only the value 1 triggers a reconnect through the new proxies; any other value just
            // stores them.
            if (isReProxyConnect == 1)
            {
                mc.dispatcher_SendMsg.ReProxyConnect();
            }
        }
    }

    //权宜之计 mini游戏消息中心 添加到大厅消息中心
    public static void AddMessageCenter(string msgCenterKey, MessageCenter messageCenter)
    {
        // Adds or overwrites by key; the replaced center's dispatcher and GameObject are not
        // touched here.
        dic_MessageCenter[msgCenterKey] = messageCenter;
    }

    //关闭网络消息中心
    public static void CloseMessageCenter(string msgCenterKey)
    {
        MessageCenter mc = GetMessageCenter(msgCenterKey);
        if (mc != null)
        {
            // Closing does not remove the dictionary entry, so GetMessageCenter keeps returning
            // this center until RemoveMessageCenter drops it. Unity's Destroy takes effect at the
            // end of the frame.
            mc.dispatcher_SendMsg.Close();
            if (mc.gameObject != null)
            {
                GameObject.Destroy(mc.gameObject);
            }
        }
    }

    //删除消息中心 并 关闭(在Update方法中调用dic_MessageCenter遍历 必须要在循环外执行或者使用临时缓存List)
    public static void RemoveMessageCenter(string msgCenterKey)
    {
        // The center is closed first, while it can still be looked up; removing it first would
        // leave CloseMessageCenter with nothing to find.
        CloseMessageCenter(msgCenterKey);
        dic_MessageCenter.Remove(msgCenterKey);
    }

    //删除所有的 消息中心
    public static void RemoveAllMessageCenter()
    {
        // Entries are only read inside the loop and the dictionary is cleared afterwards, because
        // changing a Dictionary during foreach throws InvalidOperationException.
        foreach (var item in dic_MessageCenter)
        {
            MessageCenter mc_Temp = item.Value;
            if (CPrint.isPrint)
                Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>RemoveAllMessageCenter() messageCenter key=" + mc_Temp.key + "," + mc_Temp);
            if (mc_Temp != null)
            {
                mc_Temp.dispatcher_SendMsg.Close();
                // After Close the center no longer holds the closed dispatcher.
                mc_Temp.dispatcher_SendMsg = null;
                if (mc_Temp.gameObject != null)
                {
                    GameObject.Destroy(mc_Temp.gameObject);
                }
            }
        }
        dic_MessageCenter.Clear();
        // Reset so that SetCallBack_Result_LB accepts a new callback next time.
        callback_result_LB = null;
    }

    //清除全部数据
    public static void ClearAll()
    {
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>--------------------ClearAll()------------------------");
        // Centers are torn down first, then every socket and inside-message listener registered
        // with MessageBroadcast is removed.
        RemoveAllMessageCenter();
        MessageBroadcast.RemoveAllListener_Socket();
        MessageBroadcast.RemoveAllListener_InsideMsg();
    }

    /// <summary>
    /// 获取网路消息中心
    /// </summary>
    /// <param name="msgCenterKey"></param>
    /// <returns></returns>
    public static MessageCenter GetMessageCenter(string msgCenterKey)
    {
        // Returns null for an unknown key; a null key makes ContainsKey throw
        // ArgumentNullException.
        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return null;
        }
        return dic_MessageCenter[msgCenterKey];
    }
    
    //发送http消息  lb http
    public static int SendMsg_HttpByObj_LB(int act, object sendDataObj, Callback5_V_Http callback, object objEx_Debug, bool isForceSend = false, bool needWaitResult = true)
    {
        // The optional flags default to a non-forced send, so the duplicate-act filter applies.
        return SendMsg_HttpByObj(netMsgCenterKey_Http_LB, act, sendDataObj, callback, objEx_Debug, isForceSend, needWaitResult);
    }

    //发送http消息 默认isForceSend=false
    public static int SendMsg2_HttpByObj(string msgCenterKey, int act, object sendDataObj, Callback5_V_Http callback, object objEx_Debug)
    {
        // isForceSend is fixed to false and needWaitResult to true, so the duplicate-act filter
        // always applies.
        return SendMsg_HttpByObj(msgCenterKey, act, sendDataObj, callback, objEx_Debug, false, true);
    }

    //发送http消息 
    /*
 * 区分独立任务  --- 根据act
 * 区分相同独立任务 -------根据objEx_Debug
 * 是否强制发送 --------always
 * 相同的独立任务(act) 如果没有返回 是否需要等待返回 ----仅对相同的act任务优先过滤
 */
    public static int SendMsg_HttpByObj(string msgCenterKey, int act, object sendDataObj, Callback5_V_Http callback, object objEx_Debug, bool isForceSend, bool needWaitResult)
    {
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>SendMsg_HttpByObj() msgCenterKey=" + msgCenterKey + ",act=" + CTools.IntTo0xStr(act));

        // Returns -1 when the key is unknown or the filter below refuses the call; otherwise the
        // dispatcher's SendMsgNew result is returned unchanged.
        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return -1;
        }
        // On an HTTP dispatcher with isForceSend false, an act that IsHaveActSend reports as
        // outstanding is refused. For example, two calls with act 0x1001 before the first reply
        // arrives return -1 for the second, while with isForceSend true both are passed on. Other
        // dispatcher types are never filtered.
        if (!isForceSend && dic_MessageCenter[msgCenterKey].dispatcher_SendMsg is HttpDispatcher)
        {
            HttpDispatcher hd = (HttpDispatcher)dic_MessageCenter[msgCenterKey].dispatcher_SendMsg;
            if (hd.IsHaveActSend(act))
            {
                return -1;
            }
        }

        // The task carries the callback, objEx_Debug and both flags along with the request, so the
        // reply can be routed back to this caller.
        MyTask task = new MyTask();
        task.act = act;
        task.objEx_Debug = objEx_Debug;
        task.callback5_V_Http = callback;
        task.needWaitResult = needWaitResult;
        task.isForceSend = isForceSend;


        return dic_MessageCenter[msgCenterKey].dispatcher_SendMsg.SendMsgNew(sendDataObj, act, task);
    }

    public static int SendMsg_HttpByBytes(string msgCenterKey, int act, byte[] sendDataBytes, Callback5_V_Http callback, object objEx_Debug, bool isForceSend, bool needWaitResult)
    {
        // Same key check, filter and task as SendMsg_HttpByObj; only the payload differs, raw
        // bytes instead of an object.
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>SendMsg_HttpByBytes() msgCenterKey=" + msgCenterKey + ",act=" + CTools.IntTo0xStr(act));

        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return -1;
        }
        if (!isForceSend && dic_MessageCenter[msgCenterKey].dispatcher_SendMsg is HttpDispatcher)
        {
            HttpDispatcher hd = (HttpDispatcher)dic_MessageCenter[msgCenterKey].dispatcher_SendMsg;
            if (hd.IsHaveActSend(act))
            {
                return -1;
            }
        }

        MyTask task = new MyTask();
        task.act = act;
        task.objEx_Debug = objEx_Debug;
        task.callback5_V_Http = callback;
        task.needWaitResult = needWaitResult;
        task.isForceSend = isForceSend;


        return dic_MessageCenter[msgCenterKey].dispatcher_SendMsg.SendMsgNew(sendDataBytes, act, task);
    }


    //发送http消息 默认isForceSend=false
    public static int SendMsg2_HttpByBytes(string msgCenterKey, int act, byte[] sendDataBytes, Callback5_V_Http callback, object objEx_Debug)
    {
        return SendMsg_HttpByBytes(msgCenterKey, act, sendDataBytes, callback, objEx_Debug, false, true);
    }

    //发送http消息 LB
    public static int SendMsg_HttpByBytes_LB(int act, byte[] sendDataBytes, Callback5_V_Http callback, object objEx_Debug, bool isForceSend, bool needWaitResult)
    {
        return SendMsg_HttpByBytes(netMsgCenterKey_Http_LB, act, sendDataBytes, callback, objEx_Debug, isForceSend, needWaitResult);
    }

    //http消息是否正在发送
    public static bool IsSending_Http(string msgCenterKey)
    {
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>IsSending_Http() msgCenterKey=" + msgCenterKey);

        // Returns false for an unknown key and for any dispatcher other than the HTTP one;
        // otherwise it mirrors IsSending().
        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return false;
        }

        if (dic_MessageCenter[msgCenterKey].dispatcher_SendMsg is HttpDispatcher)
        {
            HttpDispatcher hd = (HttpDispatcher)dic_MessageCenter[msgCenterKey].dispatcher_SendMsg;
            if (hd.IsSending())
            {
                return true;
            }
        }
        return false;
    }

    //http消息是否正在发送  lb http
    public static bool IsSending_Http_LB()
    {
        return IsSending_Http(netMsgCenterKey_Http_LB);
    }




    // 发送 socket消息 方式三  只有socket用 Object对象发送。 
    public static int SendMsg_SocketByObj(string msgCenterKey, int act, object dataObj)
    {
        // Socket sends pass no task, so there is no per-call callback and no duplicate-act filter;
        // -1 comes back only for an unknown key.
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>SendMsg_Socket() msgCenterKey=" + msgCenterKey + ",act=" + CTools.IntTo0xStr(act));

        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return -1;
        }

        return dic_MessageCenter[msgCenterKey].dispatcher_SendMsg.SendMsgNew(dataObj, act, null);
    }

    // 发送 socket消息 方式四  
    public static int SendMsg_SocketByBytes(string msgCenterKey, int act, byte[] sendDataBytes)
    {
        // Byte-payload form of the socket send, with the same key check and no task.
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MessageCenterManager </color>SendMsg_SocketByBytes() msgCenterKey=" + msgCenterKey + ",act=" + CTools.IntTo0xStr(act));

        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return -1;
        }

        return dic_MessageCenter[msgCenterKey].dispatcher_SendMsg.SendMsgNew(sendDataBytes, act, null);
    }



    /// <summary>
    /// 设置一个消息中心，是否自动发送保活消息
    /// </summary>
    /// <param name="msgCenterKey"></param>
    /// <param name="act"></param>
    /// <param name="time"></param>
    public static void SetSocketKeepAliveMsg(string msgCenterKey, int act, int time)
    {
        // An unknown key is ignored silently; otherwise act and time go to the center's
        // SetKeepAliveMsg.
        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return;
        }
        dic_MessageCenter[msgCenterKey].SetKeepAliveMsg(act, time);
    }

}
