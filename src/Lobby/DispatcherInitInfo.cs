namespace Lobby.Game
{
    /// <summary>
    /// Decryptor of received lobby data (the m_aesDec slot; nothing reads it here).
    /// </summary>
    public interface IAesDec
    {
    }

    /// <summary>
    /// Init data for a lobby center: the mini-game init data plus the decryptor.
    /// </summary>
    public class DispatcherInitInfo : Message.MiniGame_DispatcherInitInfo
    {
        public IAesDec m_aesDec;
    }
}
