/// <summary>
/// Holds game identifiers and mutable static session values, user id and token, shared through
/// static fields and exposed to Lua through XLua.
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class GlobalData
{
    private const string TAG = "GlobalData ";

    public const int gameId = 249;
    public const string company = "";
    public const string gameName = "P7";
    /// <summary>
    /// Static rather than const, so it can be reassigned at run time.
    /// </summary>
    public static string APP_VERSION = "V1.0.0.0";
    
    public static int userId = 0;
    public static int platformId_LBServer = 11;
    public static int channelId_LBServer = 10000021;
    public static string userToken = "";
}
