/*
 * Writes the mini-game message header into the front of an outgoing buffer, and reads the message
 * type back from a received one.
 */
using System;
using PokerCommon.Model.Msg;
using PokerCommon.Net.Interface;
using PokerUtil;

namespace PokerCommon.Net.MiniGameimpl
{
    public class LogicDataPackMiniGame : ILogicDataPack
    {
        public LogicDataPackMiniGame()
        {
        }

        public void Pack(byte[] pData, int msgType)
        {
            // The buffer is read as a header, the type is cut to one byte (300 becomes 44), the
            // version gets a fixed value, and the header is copied back over the buffer's start.
            MiniGameMsgHeadDef header = XConvert.ToObject<MiniGameMsgHeadDef>(pData);
            header.iMsgType = (byte)msgType;
            header.iVersion = 11259375;

            byte[] headerData = XConvert.ToByte(header);

            Array.Copy(headerData, pData, headerData.Length);
        }

        public int UnPack(byte[] pData)
        {
            MiniGameMsgHeadDef header = XConvert.ToObject<MiniGameMsgHeadDef>(pData);
            return header.iMsgType;
        }
    }
}
