/*
 * Splits a received byte stream back into the packets Pack wrapped. PushData buffers raw bytes in
 * m_pending, moves each complete packet into the m_ready queue, and keeps any incomplete tail for
 * later reads to finish. GetData then hands the packets out in the order they arrived.
 */
using System.Collections.Generic;
using PokerCommon.Net.Interface;

namespace PokerCommon.Net.Defaultimpl
{
    /// <summary>
    /// Default socket framing: each packet is preceded by its length as 4 big-endian bytes.
    /// </summary>
    public class DataPackDefault : IDataPack
    {
        List<byte> m_pending = new List<byte>();
        Queue<byte[]> m_ready = new Queue<byte[]>();

        public byte[] Pack(byte[] data, bool flag)
        {
            byte[] ret = new byte[data.Length + 4];
            ret[0] = (byte)(data.Length >> 24);
            ret[1] = (byte)(data.Length >> 16);
            ret[2] = (byte)(data.Length >> 8);
            ret[3] = (byte)data.Length;
            System.Array.Copy(data, 0, ret, 4, data.Length);
            return ret;
        }

        public int PushData(byte[] buf, int len)
        {
            for (int i = 0; i < len; i++)
            {
                m_pending.Add(buf[i]);
            }
            while (m_pending.Count >= 4)
            {
                // The 4-byte prefix is read as a big-endian length; for example, the prefix 00 00
                // 01 02 gives size 258, so 262 bytes must be buffered before that packet is
                // queued.
                int size = (m_pending[0] << 24) | (m_pending[1] << 16) | (m_pending[2] << 8) | m_pending[3];
                if (m_pending.Count < 4 + size)
                {
                    break;
                }
                m_ready.Enqueue(m_pending.GetRange(4, size).ToArray());
                m_pending.RemoveRange(0, 4 + size);
            }
            // This count includes every packet queued so far and not yet taken by GetData, not
            // only the packets this call completed.
            return m_ready.Count;
        }

        public byte[] GetData()
        {
            // This returns null once the queue is empty, so callers can loop until they get null.
            return m_ready.Count > 0 ? m_ready.Dequeue() : null;
        }
    }
}
