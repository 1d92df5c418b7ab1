using Lobby.Game;
using PokerCommon.Net.MiniGameimpl;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Decryptor slot of the lobby's HTTP replies (by name: AES with an MD5 check).
    /// </summary>
    public class BY_HttpAesDecMd5 : IAesDec
    {
    }

    /// <summary>
    /// Decryptor slot of the fishing game's child socket (by name: AES).
    /// </summary>
    public class BY_FishAesDec : IAesDec
    {
    }

    /// <summary>
    /// The fishing game's logic header: the mini-game header under another name.
    /// </summary>
    public class BY_FishLogicDataPack : LogicDataPackMiniGame
    {
    }
}
