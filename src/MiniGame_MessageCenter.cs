/*
 * A MonoBehaviour that owns one dispatcher for one key and pumps it every frame. CreateCenter
 * makes or reuses a persistent GameObject, builds a socket or HTTP dispatcher from a
 * MiniGame_DispatcherInitInfo, connects it and registers the center with
 * MiniGame_MessageCenterManager. Each Update drains the dispatcher's three queues (socket
 * messages, finished HTTP tasks and status events) and republishes them through MessageBroadcast
 * or the task callbacks, then sends a keep-alive if one is configured and due. The manager's
 * stuck-account callback can claim an HTTP reply before the caller's callback sees it.
 */
using UnityEngine;
using PokerCommon.Net.Interface;
using PokerCommon.Net;
using PokerCommon.Net.Defaultimpl;
using PokerCommon.Net.MiniGameimpl;
using System;
using PokerCommon.Net.HttpImpl;



public class MiniGame_MessageCenter : MonoBehaviour
{
    private const string TAG = "MiniGame_MessageCenter ";
    public string key;              //消息中心 key
    private Message.MiniGame_DispatcherInitInfo dispatcherInfo;
    public IDispatcher dispatcher_SendMsg;
    /// <summary>
    /// Whole seconds, derived from DateTime ticks, of the last keep-alive send; starting at 0 makes
    /// the first check pass at once.
    /// </summary>
    long m_lastKeepTime;
    /// <summary>
    /// Keep-alive stays off while this is not positive; SetKeepAliveMsg sets it.
    /// </summary>
    int keepAliveMsgType = -1;
    /// <summary>
    /// Seconds between keep-alive sends.
    /// </summary>
    int time_SendKeepAlive = 5;                 //发送心跳的频率 时间
    // Each center reads its own manager's stuck-account callback (the lobby's MessageCenter overrides this).
    protected virtual Func<object, byte[], bool> callback_result_LB { get { return MiniGame_MessageCenterManager.callback_result_LB; } }



    public enum BaseErrorCode
    {
        //电量低
        BATTERY_EXPIRED = 93,
        //    服务器维护
        MAINTANCE = 94,
        //    版本老
        VERSION_OLD = 95,
        //    版本很久没有更新
        VERSION_EXPIRED = 96,
        //    token过期
        TOKEN_EXPIRY = 97,
        //    通用错误
        COMMON_ERROR = 98,
        //    系统错误
        SYSTEM_ERROR = 99,
        //    ios支付错误
        IosPay_Error = 100,
        //是否封账户
        WX_BanFun = 101,
    }

    #region 创建消息中心
    public static void CreateCenter(Message.MiniGame_DispatcherInitInfo dispatcherInfo)
    {
        MiniGame_MessageCenter messageCenter = null;

        // GetMessageCenter returns a Unity object, whose bool conversion treats destroyed objects
        // as false, so a key whose center was destroyed but not removed gets a fresh GameObject.
        if (!MiniGame_MessageCenterManager.GetMessageCenter(dispatcherInfo.msgCenterKey))
        {
            //创建物体
            string name = "GO_MsgCenter_" + dispatcherInfo.msgCenterKey;
            GameObject go = new GameObject(name);
            // The GameObject survives scene loads, so the connection outlives the scene that
            // created it until something destroys it.
            DontDestroyOnLoad(go);
            //创建消息中心
            messageCenter = go.AddComponent<MiniGame_MessageCenter>();
            //设置键
            messageCenter.key = dispatcherInfo.msgCenterKey;
            messageCenter.dispatcherInfo = dispatcherInfo;
        }
        else
        {
            //关闭之前的连接 重新连接
            messageCenter = MiniGame_MessageCenterManager.GetMessageCenter(dispatcherInfo.msgCenterKey);
            // When a key is reused, the old connection is closed before the new dispatcher
            // replaces it.
            messageCenter.dispatcher_SendMsg.Close();
            messageCenter.dispatcher_SendMsg = null;
        }
        //根据类型创建
        switch (dispatcherInfo.m_type)
        {
            case Message.MiniGame_DispatcherInitInfo.DispathcerType.SOCKET:

                // Proxy info is set before Connect, and the first attempt uses the direct ip and
                // port.
                messageCenter.dispatcher_SendMsg = new PokerCommon.Net.MiniGame_SocketDispatcher(dispatcherInfo.msgCenterKey, dispatcherInfo.m_dataBale, dispatcherInfo.m_logicDataBale);
                //设置代理服务器列表
                messageCenter.dispatcher_SendMsg.SetProxyServerInfo(
                    dispatcherInfo.ipArr_Proxp,
                    dispatcherInfo.portArr_Proxy,
                    dispatcherInfo.m_strIntranetIp,
                    (int)dispatcherInfo.m_iIntranetPort
                    );
                //先用直连连接 连接
                messageCenter.dispatcher_SendMsg.Connect(dispatcherInfo.m_strIp, dispatcherInfo.m_iPort, null);
                break;
            case Message.MiniGame_DispatcherInitInfo.DispathcerType.HTTP:

                // The HTTP dispatcher is a component on this GameObject; an existing one is reused
                // and re-initialised, so recreating the key does not stack components.
                MiniGame_HttpDispatcher httpSend = messageCenter.gameObject.GetComponent<MiniGame_HttpDispatcher>();
                if (httpSend == null)
                {
                    httpSend = messageCenter.gameObject.AddComponent<MiniGame_HttpDispatcher>();
                }
                httpSend.Init(dispatcherInfo.msgCenterKey, dispatcherInfo.m_httpDataPack, dispatcherInfo.m_logicDataBale);

                messageCenter.dispatcher_SendMsg = httpSend;
                messageCenter.dispatcher_SendMsg.Connect(dispatcherInfo.m_strURL, dispatcherInfo.m_strBakURL);

                break;
        }

        //这里讲工厂改为静态类 避免复杂引用
        MiniGame_MessageCenterManager.AddMessageCenter(messageCenter.key, messageCenter);
    }


    #endregion

    void Update()
    {
        UpdateFiftyMS();

    }
    //刷新网络消息  定时调用
    private void RefreshNetMsg()
    {
        //Socket消息接收
        while (true)
        {
            //获取接收数据 
            Decompression recData = dispatcher_SendMsg.GetMsg();
            // Each loop in this method pulls until the dispatcher returns null, so everything
            // already queued is handled in the same frame.
            if (recData == null)
            {
                break;
            }
            // Socket messages go out through MessageBroadcast under this center's key, with their
            // type, body and server time.
            MessageBroadcast.BroadcastMsg_Socket(key, recData.iMsgType, recData.pMsg,recData.serverTime);
        }


        //Http消息回调 零时存储如果后面需要其他类型的再添加.
        while (true)
        {
            MyTask task = dispatcher_SendMsg.GetMsg_New();
            // A task with no callback also ends this loop; any tasks still queued wait for the
            // next frame.
            if (task == null || task.callback5_V_Http == null)
            {
                break;
            }
            //卡帐号调回登入
            if (callback_result_LB != null)
            {
                // When the manager's callback returns true, the reply is consumed and the caller's
                // callback is skipped.
                if (callback_result_LB.Invoke(task.result, task.dataBytes))
                {
                    Debug.LogError("MiniGame_MessageCenter  卡账号 resultObj.act:" + task.act);
                    continue;
                }
            }

            // The arguments come from the finished task: act, result, reply text and bytes, and
            // the caller's objEx_Debug.
            task.callback5_V_Http(task.act, task.result, task.dataStr, task.dataBytes, task.objEx_Debug);
        }


        //内部消息通知
        while (true)
        {
            SocketStatusInfo msgInside = dispatcher_SendMsg.GetSocketStatus();
            if (msgInside == null)
            {
                break;
            }

            string insideMsgType = msgInside.m_strMsgType;
            object content = msgInside.m_content;

            //链接成功
            if (insideMsgType == "socketLinkSuccess"
                || insideMsgType == "socketNotLink"
                || insideMsgType == "socketError"
                )
            {
                //链接成功/断线/断线重连失败 都用信息JointToStr
                SocketDetailInfo info = content as SocketDetailInfo;
                // For these three types the content is cast to SocketDetailInfo and replaced by
                // its JointToStr string; other types are broadcast with their content as given.
                content = info.JointToStr();
            }

            MessageBroadcast.BroadcastMsg_Inside(key, insideMsgType, content);

        }
    }
    //以前心跳包设置《发送保活消息
    public void SetKeepAliveMsg(int msgType, int keepAliveTime)
    {
        // Takes effect on the next frame; a type of 0 or less turns keep-alive off.
        keepAliveMsgType = msgType;
        time_SendKeepAlive = keepAliveTime;
    }
    /// <summary>
    /// 每帧刷新网络消息 并按间隔发送保活消息
    /// </summary>
    private void UpdateFiftyMS()
    {
        RefreshNetMsg();
        if (keepAliveMsgType > 0)
        {
            // For example, with time_SendKeepAlive at 5 and the last send at second 100, a frame
            // at second 104 skips and the first frame at 105 sends; nothing is sent while
            // disconnected.
            long nowTime = System.DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
            if (dispatcher_SendMsg != null
                && dispatcher_SendMsg.IsConnect()
                && (nowTime - m_lastKeepTime >= time_SendKeepAlive)
                )
            {
                // The keep-alive body is whatever DataOutputStream produces for an empty string
                // with argument 4, sent as raw bytes with no task.
                DataOutputStream dout = new DataOutputStream();
                dout.writeString(string.Empty, 4);
                dispatcher_SendMsg.SendMsgNew(dout.toByteArray(), keepAliveMsgType, null);
                m_lastKeepTime = nowTime;
            }
        }

    }
    /// <summary>
    /// 销毁方法： 多数情况下是刷新场景时调用
    /// </summary>
    void OnDestroy()
    {
        // Only a connected dispatcher is closed here; RemoveAllMessageCenter closes and clears the
        // dispatcher itself before destroying the GameObject.
        if (dispatcher_SendMsg != null && dispatcher_SendMsg.IsConnect())
        {
            dispatcher_SendMsg.Close();
            dispatcher_SendMsg = null;
        }

    }
}
