/*
 * Keeps two static maps from a center key to a multicast delegate: one for socket messages and one
 * for inside status messages. AddListener chains a listener onto whatever is already stored for
 * its key. A broadcast runs the whole chain for that key, or does nothing if the key has no
 * listener. Because the maps are static, every caller shares them until RemoveAllListener_Socket
 * or RemoveAllListener_InsideMsg clears one.
 */
using System;
using System.Collections.Generic;

namespace PokerCommon.Net
{
    /// <summary>
    /// Delivers socket messages and inside (status) messages to the listeners of a center key.
    /// </summary>
    public static class MessageBroadcast
    {
        static Dictionary<string, Action<int, byte[], long>> dic_Socket = new Dictionary<string, Action<int, byte[], long>>();
        static Dictionary<string, Action<string, object>> dic_Inside = new Dictionary<string, Action<string, object>>();

        public static void AddListener(string key, Action<int, byte[], long> listener)
        {
            Action<int, byte[], long> old;
            dic_Socket.TryGetValue(key, out old);
            // For a new key, old is null, and null + listener gives just listener. Adding the same
            // listener twice makes it run twice per broadcast.
            dic_Socket[key] = old + listener;
        }

        public static void AddListener(string key, Action<string, object> listener)
        {
            Action<string, object> old;
            dic_Inside.TryGetValue(key, out old);
            // The same chaining rule holds here: a null old value starts the chain, and a repeated
            // listener is called once for each time it was added.
            dic_Inside[key] = old + listener;
        }

        public static void BroadcastMsg_Socket(string key, int msgType, byte[] data, long serverTime)
        {
            Action<int, byte[], long> listener;
            if (dic_Socket.TryGetValue(key, out listener) && listener != null)
            {
                listener(msgType, data, serverTime);
            }
        }

        public static void BroadcastMsg_Inside(string key, string insideMsgType, object content)
        {
            Action<string, object> listener;
            if (dic_Inside.TryGetValue(key, out listener) && listener != null)
            {
                listener(insideMsgType, content);
            }
        }

        public static void RemoveAllListener_Socket()
        {
            dic_Socket.Clear();
        }

        public static void RemoveAllListener_InsideMsg()
        {
            dic_Inside.Clear();
        }
    }
}
