using System.IO;
using XLua;
using XLua.CSObjectWrap;

/// <summary>
/// Keeps the one LuaEnv of the process. It registers the five generated wrappers itself, since
/// xLua's generated auto-register file is missing, and runs the Lua file a start class names.
/// </summary>
public static class LuaManager
{
    static LuaEnv env;

    public static LuaEnv luaEnv
    {
        get
        {
            if (env == null)
            {
                env = new LuaEnv();
                CNJoystickWrap.__Register(env.L);
                DoTweenToolsWrap.__Register(env.L);
                MiniGame_MessageCenterManagerWrap.__Register(env.L);
                TouchAttackWrap.__Register(env.L);
                TweenEffectWrap.__Register(env.L);
            }
            return env;
        }
    }

    // Runs the Lua file at luaPath and returns what its chunk returns.
    public static object[] createLuaObject(string luaPath)
    {
        return luaEnv.DoString(File.ReadAllText(luaPath), "@" + luaPath);
    }
}
