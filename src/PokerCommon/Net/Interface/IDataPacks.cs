namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// Writes the logical header (message type, version) into the reserved leading bytes of a packet.
    /// </summary>
    public interface ILogicDataPack
    {
        void Pack(byte[] pData, int msgType);
        int UnPack(byte[] pData);
    }

    /// <summary>
    /// Turns a binary packet into HTTP body text and back (bad text gives an empty array).
    /// </summary>
    public interface IHttpDataPack
    {
        string Pack(byte[] data);
        byte[] unPack(string resp);
    }

    /// <summary>
    /// Frames the TCP stream: wraps outgoing packets, buffers incoming bytes until whole packets are ready.
    /// </summary>
    public interface IDataPack
    {
        byte[] Pack(byte[] data, bool flag);
        int PushData(byte[] buf, int len);
        byte[] GetData();
    }

    /// <summary>
    /// Proxy handshake for a target ip:port. Status: 0 wait/fail, 1 success, 2 connected.
    /// </summary>
    public interface IProxy
    {
        void Init();
        void SetConnectInfo(string ip, int iPort);
        byte[] SendConnectInfo();
        int JudgeConnectInfoSuccess(byte[] data);
        int GetConnectStatus();
    }
}
