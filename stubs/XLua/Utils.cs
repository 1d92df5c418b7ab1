// Stand-in for xLua's XLua.Utils (not the real xLua): the registration calls of the generated wrappers.
using System;
using KLua = KeraLua.Lua;

namespace XLua
{
    public static class Utils
    {
        // Slots relative to the four tables that Begin*Register leaves on the stack.
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        public const int CLS_IDX = -4;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        // Leaves on the stack: metatable, methods, getters, setters.
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            // This stub ignores type and type_id and always makes a new metatable, where xLua
            // reuses the metatable registered for the type.
            KLua l = KLua.FromIntPtr(L);
            l.CreateTable(0, meta_count + 6);
            l.CreateTable(0, method_count);
            l.CreateTable(0, getter_count);
            l.CreateTable(0, setter_count);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer, LuaDLL.lua_CSFunction csNewIndexer, Type base_type, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            // The indexer, base-type and array arguments are dropped here, while xLua uses them to
            // build __index and __newindex.
            translator.EndObjectRegister(type, KLua.FromIntPtr(L));
        }

        // Leaves on the stack: class table, its metatable, static getters, static setters.
        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            KLua l = KLua.FromIntPtr(L);
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            l.CreateTable(0, class_field_count);
            l.CreateTable(0, 3);
            if (creator != null)
            {
                l.PushString("__call");
                translator.PushWrapped(l, creator);
                l.RawSet(-3);
            }
            l.CreateTable(0, static_getter_count);
            l.CreateTable(0, static_setter_count);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            translator.EndClassRegister(type, KLua.FromIntPtr(L));
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            KLua l = KLua.FromIntPtr(L);
            l.PushString(name);
            ObjectTranslatorPool.Instance.Find(L).PushWrapped(l, func);
            l.RawSet(idx - 2);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            KLua l = KLua.FromIntPtr(L);
            l.PushString(name);
            translator.Push(L, obj);
            l.RawSet(idx - 2);
        }
    }
}
