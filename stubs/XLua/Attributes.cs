// Stand-in for xLua's attributes, GenFlag, LuaTypes and LuaException (not the real xLua): the attributes and GenFlag are metadata only, nothing reads them here.
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class CSharpCallLuaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
