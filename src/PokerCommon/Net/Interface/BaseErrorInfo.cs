/*
 * Pairs a raw byte payload with an integer request type; the constructor stores both as given in
 * public, writable fields.
 */
namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// 分离配置数据
    /// </summary>
    public class BaseErrorInfo
    {
        public const string BASE_ERROR_INFO = "baseErrorInfo";
        public byte[] data;
        public int reqType;

        public BaseErrorInfo(byte[] data, int reqType)
        {
            this.data = data;
            this.reqType = reqType;
        }
    }
}
