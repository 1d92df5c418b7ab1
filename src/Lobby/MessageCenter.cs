/*
 * Creates or reuses the message center for a dispatcher key and gives it a new dispatcher.
 * CreateCenter looks the key up in MessageCenterManager. If no center exists, it makes one on a
 * persistent GameObject. If one exists, it closes the old dispatcher. It then stores the init
 * info, connects either a socket or an HTTP dispatcher, and registers the center under its key.
 * The result callback comes from the manager's static callback_result_LB, so every center shares
 * one.
 */
using System;
using UnityEngine;
using PokerCommon.Net;
using Lobby.Game;

namespace Lobby.Net
{
    /// <summary>
    /// The lobby's message center: MiniGame_MessageCenter's pump, registered with MessageCenterManager,
    /// reading the lobby manager's result callback and keeping its init info.
    /// </summary>
    public class MessageCenter : MiniGame_MessageCenter
    {
        private DispatcherInitInfo m_dispatcherInfo;

        protected override Func<object, byte[], bool> callback_result_LB
        {
            get { return MessageCenterManager.callback_result_LB; }
        }

        public DispatcherInitInfo GetDispatcherInfo()
        {
            return m_dispatcherInfo;
        }

        public static void CreateCenter(DispatcherInitInfo dispatcherInfo)
        {
            MessageCenter messageCenter = MessageCenterManager.GetMessageCenter(dispatcherInfo.msgCenterKey);
            // A center already registered under this key is kept and reused, not duplicated.
            if (messageCenter == null)
            {
                GameObject go = new GameObject("GO_MsgCenter_" + dispatcherInfo.msgCenterKey);
                DontDestroyOnLoad(go);
                messageCenter = go.AddComponent<MessageCenter>();
                messageCenter.key = dispatcherInfo.msgCenterKey;
            }
            else
            {
                // The old dispatcher is closed and cleared before the new one is assigned below.
                messageCenter.dispatcher_SendMsg.Close();
                messageCenter.dispatcher_SendMsg = null;
            }
            // The stored info is replaced on both the new-center and the reused-center paths.
            messageCenter.m_dispatcherInfo = dispatcherInfo;

            // Every type other than SOCKET takes the HTTP path.
            if (dispatcherInfo.m_type == DispatcherInitInfo.DispathcerType.SOCKET)
            {
                messageCenter.dispatcher_SendMsg = new MiniGame_SocketDispatcher(dispatcherInfo.msgCenterKey, dispatcherInfo.m_dataBale, dispatcherInfo.m_logicDataBale);
                // Proxy and intranet addresses are set before Connect.
                messageCenter.dispatcher_SendMsg.SetProxyServerInfo(dispatcherInfo.ipArr_Proxp, dispatcherInfo.portArr_Proxy,
                    dispatcherInfo.m_strIntranetIp, (int)dispatcherInfo.m_iIntranetPort);
                messageCenter.dispatcher_SendMsg.Connect(dispatcherInfo.m_strIp, dispatcherInfo.m_iPort, null);
            }
            else
            {
                // The existing HTTP dispatcher component is reused, so repeated calls on one
                // center don't stack components.
                MiniGame_HttpDispatcher httpSend = messageCenter.gameObject.GetComponent<MiniGame_HttpDispatcher>();
                if (httpSend == null)
                {
                    httpSend = messageCenter.gameObject.AddComponent<MiniGame_HttpDispatcher>();
                }
                httpSend.Init(dispatcherInfo.msgCenterKey, dispatcherInfo.m_httpDataPack, dispatcherInfo.m_logicDataBale);
                messageCenter.dispatcher_SendMsg = httpSend;
                httpSend.Connect(dispatcherInfo.m_strURL, dispatcherInfo.m_strBakURL);
            }

            // Registration runs for reused centers too, not only new ones.
            MessageCenterManager.AddMessageCenter(messageCenter.key, messageCenter);
        }
    }
}
