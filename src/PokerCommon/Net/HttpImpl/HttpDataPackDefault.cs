using System;
using PokerCommon.Net.Interface;
using PokerCommon.Net.MiniGameimpl;

namespace PokerCommon.Net.HttpImpl
{
    /// <summary>
    /// Default HTTP body encoding: the packet as Base64 text; text that is not Base64 unpacks to an empty array.
    /// </summary>
    public class HttpDataPackDefault : IHttpDataPack
    {
        public string Pack(byte[] data)
        {
            return Convert.ToBase64String(data);
        }

        public byte[] unPack(string resp)
        {
            try
            {
                return Convert.FromBase64String(resp);
            }
            catch (FormatException)
            {
                return new byte[0];
            }
        }
    }

    /// <summary>
    /// The lobby's HTTP logic header: the mini-game header under another name.
    /// </summary>
    public class HttpLogicDataPackDefault : LogicDataPackMiniGame
    {
        public HttpLogicDataPackDefault(int type, string ex)
        {
        }
    }
}
