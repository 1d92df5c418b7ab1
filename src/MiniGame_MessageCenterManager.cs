/*
 * Static registry for mini-game message centers, keyed by string and shared by all callers. The
 * create methods fill a MiniGame_DispatcherInitInfo and call MiniGame_MessageCenter.CreateCenter,
 * which builds the center and registers it here through AddMessageCenter. Send and keep-alive
 * calls then find the center by key and forward to its dispatcher. HTTP sends package caller data
 * in a MyTask whose callback MiniGame_MessageCenter later runs, unless this class's
 * callback_result_LB claims the reply. RemoveAllMessageCenter or ClearAll closes every dispatcher,
 * destroys the GameObjects and resets that callback.
 */
using System;
using System.Collections.Generic;
using PokerCommon.Net.Interface;
using PokerCommon.Net;
using PokerCommon.Net.HttpImpl;
using Message;
using UnityEngine;
using HttpDispatcher = PokerCommon.Net.MiniGame_HttpDispatcher;

/// <summary>
/// Exposed to Lua through xLua, so signature changes reach Lua callers.
/// </summary>
[XLua.LuaCallCSharp]
public class MiniGame_MessageCenterManager
{
    private const string TAG = "<color=#00ff00>MiniGame_MessageCenterManager </color>";
    /// <summary>
    /// This dictionary is separate from MessageCenterManager's, even though the key constants below
    /// share the same values, so a key registered in one says nothing about the other.
    /// </summary>
    private static Dictionary<string, MiniGame_MessageCenter> dic_MessageCenter = new Dictionary<string, MiniGame_MessageCenter>();
    public const string netMsgCenterKey_Http_LB = "Http_LB";                //大厅http
    public const string netMsgCenterKey_Socket_CenterPort = "Socket_CenterPort";                //中心 port
    public const string netMsgCenterKey_Socket_MainPort = "Socket_MainPort";                    //按游戏创建的主socket
    public const string netMsgCenterKey_Socket_ChildPort = "Socket_ChildPort";                  //按游戏房间解析出来的子socket

    //网络消息回调 按键 设置回调方法
    public static Func<object, byte[], bool> callback_result_LB;
    public static void SetCallBack_Result_LB(Func<object, byte[], bool> callback)
    {
        // MiniGame_MessageCenter reads this field every time it drains HTTP replies; the first
        // non-null setting sticks until RemoveAllMessageCenter clears it.
        if (callback_result_LB == null)
        {
            callback_result_LB = callback;
        }
    }

    //创建net消息中心 LBHttp
    public static void CreateMsgCenter_LBHttp(string url, string urlBack)
    {
        CreateMsgCenter_Http(netMsgCenterKey_Http_LB, url, urlBack);
    }

    //创建net消息中心 Http
    public static void CreateMsgCenter_Http(string msgCenterKey, string url, string urlBack)
    {
        // No packers are set here, so the HTTP center uses the MiniGame_DispatcherInitInfo
        // defaults, LogicDataPackMiniGame and HttpDataPackDefault.
        MiniGame_DispatcherInitInfo dispatcherInfo = new MiniGame_DispatcherInitInfo();

        dispatcherInfo.msgCenterKey = msgCenterKey;
        dispatcherInfo.m_type = MiniGame_DispatcherInitInfo.DispathcerType.HTTP;
        dispatcherInfo.m_strURL = url;
        dispatcherInfo.m_strBakURL = urlBack;

        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MiniGame_MessageCenterManager </color>创建网络消息中心-http,url=" + url);

        // A null or empty url stops before CreateCenter, leaving any existing center under the key
        // as it was.
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("<color=#00ff00>MiniGame_MessageCenterManager </color>创建网络消息中心-http url为空");
            return;
        }

        MiniGame_MessageCenter.CreateCenter(dispatcherInfo);
    }

    //创建net消息中心 socket
    public static void CreateMsgCenter_Socket(
        string msgCenterKey,
        string ip, int port,                                //ip port   直连
        string intranetIp, int intranetPort,                   //代理              
        bool isChildPort                                    //二次登录的 游戏socket
        )
    {
        // Unlike MessageCenterManager.CreateMsgCenter_Socket, no packers or decryptor are chosen
        // here; the socket dispatcher gets DataPackDefault and LogicDataPackMiniGame, and the
        // proxy lists stay null.
        MiniGame_DispatcherInitInfo dispatcherInfo = new MiniGame_DispatcherInitInfo();
        //设置类型信息
        dispatcherInfo.msgCenterKey = msgCenterKey;
        dispatcherInfo.m_type = MiniGame_DispatcherInitInfo.DispathcerType.SOCKET;
        //直连ip 端口
        dispatcherInfo.m_strIp = ip;
        // Negative ports wrap on the uint cast; for example, -1 becomes 4294967295.
        dispatcherInfo.m_iPort = (uint)port;
        //内网ip 端口
        dispatcherInfo.m_strIntranetIp = intranetIp;
        dispatcherInfo.m_iIntranetPort = (uint)intranetPort;


        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MiniGame_MessageCenterManager </color>创建网络消息中心-Socket,msgCenterKey=" + msgCenterKey +
                 ",ip=" + ip + ":" + port + ",intranetIp=" + intranetIp + ":" + intranetPort);

        // CreateCenter connects to the direct ip and port first.
        MiniGame_MessageCenter.CreateCenter(dispatcherInfo);
    }



    //mini游戏消息中心 添加到消息中心列表
    public static void AddMessageCenter(string msgCenterKey, MiniGame_MessageCenter messageCenter)
    {
        // MiniGame_MessageCenter.CreateCenter calls this as its last step; the indexer overwrites
        // any center already stored under the key.
        dic_MessageCenter[msgCenterKey] = messageCenter;
    }

    //关闭网络消息中心
    public static void CloseMessageCenter(string msgCenterKey)
    {
        MiniGame_MessageCenter mc = GetMessageCenter(msgCenterKey);
        if (mc != null)
        {
            // The entry stays in the dictionary. Because the GameObject is destroyed,
            // CreateCenter's Unity null check later treats the key as free, builds a new center
            // and replaces the entry.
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
        // Order matters: the center must still be in the dictionary for CloseMessageCenter to find
        // it.
        CloseMessageCenter(msgCenterKey);
        dic_MessageCenter.Remove(msgCenterKey);
    }

    //删除所有的 消息中心
    public static void RemoveAllMessageCenter()
    {
        // Clearing happens after the foreach, since a Dictionary cannot be modified while it is
        // being enumerated.
        foreach (var item in dic_MessageCenter)
        {
            MiniGame_MessageCenter mc_Temp = item.Value;
            if (CPrint.isPrint)
                Debug.LogWarning("<color=#00ff00>MiniGame_MessageCenterManager </color>RemoveAllMessageCenter() messageCenter key=" + mc_Temp.key + "," + mc_Temp);
            if (mc_Temp != null)
            {
                mc_Temp.dispatcher_SendMsg.Close();
                mc_Temp.dispatcher_SendMsg = null;
                if (mc_Temp.gameObject != null)
                {
                    GameObject.Destroy(mc_Temp.gameObject);
                }
            }
        }
        dic_MessageCenter.Clear();
        // Clearing the stuck-account callback sends HTTP replies straight to their callers until
        // SetCallBack_Result_LB is called again.
        callback_result_LB = null;
    }

    //清除全部数据
    public static void ClearAll()
    {
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MiniGame_MessageCenterManager </color>--------------------ClearAll()------------------------");
        // Centers are removed first, then all socket and inside-message listeners on
        // MessageBroadcast.
        RemoveAllMessageCenter();
        MessageBroadcast.RemoveAllListener_Socket();
        MessageBroadcast.RemoveAllListener_InsideMsg();
    }



    /// <summary>
    /// 获取网路消息中心
    /// </summary>
    /// <param name="msgCenterKey"></param>
    /// <returns></returns>
    public static MiniGame_MessageCenter GetMessageCenter(string msgCenterKey)
    {
        // Returns null for an unknown key; a null key makes ContainsKey throw.
        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return null;
        }
        return dic_MessageCenter[msgCenterKey];
    }
    


    //发送http消息  lb http
    public static int SendMsg_HttpByObj_LB(int act, object sendDataObj, Callback5_V_Http callback, object objEx_Debug, bool isForceSend = false, bool needWaitResult = true)
    {
        // The optional flags default to a filtered, non-forced send.
        return SendMsg_HttpByObj(netMsgCenterKey_Http_LB, act, sendDataObj, callback, objEx_Debug, isForceSend, needWaitResult);
    }

    //发送http消息 默认isForceSend=false
    public static int SendMsg2_HttpByObj(string msgCenterKey, int act, object sendDataObj, Callback5_V_Http callback, object objEx_Debug)
    {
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
            Debug.LogWarning("<color=#00ff00>MiniGame_MessageCenterManager </color>SendMsg_HttpByObj() msgCenterKey=" + msgCenterKey + ",act=" + CTools.IntTo0xStr(act));

        // -1 means either an unknown key or a refused duplicate; any other value is SendMsgNew's
        // own return.
        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return -1;
        }
        // HttpDispatcher is MiniGame_HttpDispatcher (alias above), so HTTP centers get the duplicate filter.
        if (!isForceSend && dic_MessageCenter[msgCenterKey].dispatcher_SendMsg is HttpDispatcher)
        {
            HttpDispatcher hd = (HttpDispatcher)dic_MessageCenter[msgCenterKey].dispatcher_SendMsg;
            // For example, while act 0x2001 is still outstanding, a second non-forced call returns
            // -1 and queues nothing; isForceSend true skips this check.
            if (hd.IsHaveActSend(act))
            {
                return -1;
            }
        }

        // The task travels with the request; MiniGame_MessageCenter gets it back from GetMsg_New
        // and calls callback5_V_Http with its act, result, data and objEx_Debug.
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
        // Byte-payload twin of SendMsg_HttpByObj, with the same key check, filter and task.
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MiniGame_MessageCenterManager </color>SendMsg_HttpByBytes() msgCenterKey=" + msgCenterKey + ",act=" + CTools.IntTo0xStr(act));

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



    // 发送 socket消息 方式三  只有socket用 Object对象发送。 
    public static int SendMsg_SocketByObj(string msgCenterKey, int act, object dataObj)
    {
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MiniGame_MessageCenterManager </color>SendMsg_Socket() msgCenterKey=" + msgCenterKey + ",act=" + CTools.IntTo0xStr(act));

        // Socket sends attach no task, so replies reach listeners only through
        // MiniGame_MessageCenter's socket broadcast, and there is no duplicate filter.
        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return -1;
        }

        return dic_MessageCenter[msgCenterKey].dispatcher_SendMsg.SendMsgNew(dataObj, act, null);
    }

    // 发送 socket消息 方式四  
    public static int SendMsg_SocketByBytes(string msgCenterKey, int act, byte[] sendDataBytes)
    {
        if (CPrint.isPrint)
            Debug.LogWarning("<color=#00ff00>MiniGame_MessageCenterManager </color>SendMsg_SocketByBytes() msgCenterKey=" + msgCenterKey + ",act=" + CTools.IntTo0xStr(act));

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
        // An unknown key is ignored; otherwise MiniGame_MessageCenter sends act roughly every time
        // seconds while connected.
        if (!dic_MessageCenter.ContainsKey(msgCenterKey))
        {
            return;
        }
        dic_MessageCenter[msgCenterKey].SetKeepAliveMsg(act, time);
    }

}
