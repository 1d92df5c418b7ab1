// Stand-in for xLua's XLua.LuaDLL (not the real xLua): the Lua C API calls the generated wrappers make, over KeraLua.
using System;
using System.Runtime.InteropServices;
using System.Text;
using KLua = KeraLua.Lua;

namespace XLua.LuaDLL
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        // luaL_error must not raise through managed frames: it records the message here, and the
        // trampoline around the registered function hands it to Lua, which raises it (ObjectTranslator.PushWrapped).
        [ThreadStatic] internal static string pendingError;

        public static int lua_gettop(IntPtr L) { return KLua.FromIntPtr(L).GetTop(); }
        public static LuaTypes lua_type(IntPtr L, int index) { return (LuaTypes)(int)KLua.FromIntPtr(L).Type(index); }
        public static bool lua_isnil(IntPtr L, int index) { return KLua.FromIntPtr(L).IsNil(index); }
        public static bool lua_toboolean(IntPtr L, int index) { return KLua.FromIntPtr(L).ToBoolean(index); }
        public static double lua_tonumber(IntPtr L, int index) { return KLua.FromIntPtr(L).ToNumber(index); }
        public static int xlua_tointeger(IntPtr L, int index) { return (int)KLua.FromIntPtr(L).ToInteger(index); }
        public static void xlua_pushinteger(IntPtr L, int value) { KLua.FromIntPtr(L).PushInteger(value); }
        public static void lua_pushnumber(IntPtr L, double value) { KLua.FromIntPtr(L).PushNumber(value); }
        public static void lua_pushboolean(IntPtr L, bool value) { KLua.FromIntPtr(L).PushBoolean(value); }

        public static string lua_tostring(IntPtr L, int index)
        {
            byte[] b = KLua.FromIntPtr(L).ToBuffer(index, false);
            return b == null ? null : Encoding.UTF8.GetString(b);
        }

        public static byte[] lua_tobytes(IntPtr L, int index)
        {
            KLua l = KLua.FromIntPtr(L);
            return l.Type(index) == KeraLua.LuaType.String ? l.ToBuffer(index, false) : null;
        }

        public static bool xlua_is_eq_str(IntPtr L, int index, string s)
        {
            return lua_type(L, index) == LuaTypes.LUA_TSTRING && lua_tostring(L, index) == s;
        }

        public static int luaL_error(IntPtr L, string message)
        {
            pendingError = message;
            return 0;
        }
    }
}
