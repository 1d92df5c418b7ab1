using System.IO;
using System.Text;

namespace PokerCommon.Net.Defaultimpl
{
    /// <summary>
    /// Big-endian binary writer.
    /// </summary>
    public class DataOutputStream
    {
        MemoryStream m_stream = new MemoryStream();

        /// <summary>
        /// Writes the UTF-8 bytes of s after a big-endian length field of lenBytes bytes.
        /// </summary>
        public void writeString(string s, int lenBytes)
        {
            byte[] data = Encoding.UTF8.GetBytes(s);
            for (int i = lenBytes - 1; i >= 0; i--)
            {
                m_stream.WriteByte((byte)((long)data.Length >> (8 * i)));
            }
            m_stream.Write(data, 0, data.Length);
        }

        public byte[] toByteArray()
        {
            return m_stream.ToArray();
        }
    }
}
