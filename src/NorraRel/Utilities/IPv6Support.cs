/*
 * Resolves a server address through PlatformAPI.getIPv6 and reports the address family of the
 * result; any exception is logged, and the defaults set first are kept.
 */
using UnityEngine;
using NorraRel.Utilities.Managers;
using System.Net;
using System.Net.Sockets;
using System;




namespace NorraRel.Utilities{
	class IPv6Support
    {
        private const string TAG = "IPv6Support ";

        //获取IP和用户网络类型
        public static void getIPType(String serverIp, String serverPorts,out String newServerIp, out AddressFamily mIPType)
        {

            // If getIPv6 throws, both outputs keep these defaults; if only Parse throws,
            // newServerIp holds the new string while the family stays InterNetwork.
            mIPType = AddressFamily.InterNetwork;
            newServerIp = serverIp;

            try
            {
                newServerIp = PlatformAPI.getIPv6(serverIp, serverPorts);
                mIPType = IPAddress.Parse(newServerIp).AddressFamily;
            }
            catch (Exception e)
            {
                Debug.LogError("IPv6Support GetIPv6 Exception="+e.ToString());
            }

            return;
        }
 
    }

}
