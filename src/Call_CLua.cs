using XLua;

/// <summary>
/// Calls from C# into the Lua code: the Lua global function CCallLua(callType, ...) in LuaManager's
/// state, when the Lua code defines one; otherwise nothing happens.
/// </summary>
public static class Call_CLua
{
    // Open (true, error text) or close (false) the "network waiting" UI.
    public const int CallType_OpenCloseNetWaitUI = 1;

    public static void CCallLua(int callType, params object[] args)
    {
        LuaFunction f = LuaManager.luaEnv.Global.Get<LuaFunction>("CCallLua");
        if (f == null)
        {
            return;
        }
        object[] all = new object[args.Length + 1];
        all[0] = callType;
        args.CopyTo(all, 1);
        f.Call(all);
        f.Dispose();
    }
}
