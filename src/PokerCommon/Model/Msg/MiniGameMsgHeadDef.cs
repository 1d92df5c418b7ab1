using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// The 24-byte mini-game packet header: message type at byte 0, version at bytes 1-4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 24)]
    public struct MiniGameMsgHeadDef
    {
        public byte iMsgType;
        public int iVersion;
    }
}
