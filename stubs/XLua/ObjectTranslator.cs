// Stand-in for xLua's ObjectTranslator and ObjectTranslatorPool (not the real xLua): moves C# values
// to and from the Lua stack of one LuaEnv; C# objects live in Lua as userdata holding an index.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;
using KRegistry = KeraLua.LuaRegistry;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        internal void Add(IntPtr L, ObjectTranslator translator) { translators[L] = translator; }

        // L may be a coroutine thread: it then maps to its main state.
        public ObjectTranslator Find(IntPtr L)
        {
            ObjectTranslator t;
            if (translators.TryGetValue(L, out t))
            {
                return t;
            }
            translators.TryGetValue(KLua.FromIntPtr(L).MainThread.Handle, out t);
            return t;
        }
    }

    public class ObjectTranslator
    {
        // Lua side of the bridge: the wrapper that raises a recorded luaL_error after C# returned,
        // the __index/__newindex closures of wrapped types, and protected table access.
        const string Support = @"
local error, rawset, tostring, select, concat = error, rawset, tostring, select, table.concat
local function check(ok, ...)
  if ok then return ... end
  error((...), 2)
end
local H = {}
function H.wrap(cf) return function(...) return check(cf(...)) end end
function H.objindex(methods, getters, fallback)
  return function(o, k)
    local m = methods[k]
    if m ~= nil then return m end
    local g = getters[k]
    if g ~= nil then return g(o) end
    return fallback(o, k)
  end
end
function H.objnewindex(setters)
  return function(o, k, v)
    local s = setters[k]
    if s == nil then error('cannot set ' .. tostring(k), 2) end
    s(o, v)
  end
end
function H.clsindex(getters)
  return function(t, k)
    local g = getters[k]
    if g ~= nil then return g() end
  end
end
function H.clsnewindex(setters)
  return function(t, k, v)
    local s = setters[k]
    if s ~= nil then s(v) else rawset(t, k, v) end
  end
end
function H.print(out)
  return function(...)
    local n, t = select('#', ...), {...}
    for i = 1, n do t[i] = tostring(t[i]) end
    out(concat(t, '\t', 1, n))
  end
end
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
function H.traceback(e) return debug.traceback(tostring(e), 2) end
return H";

        readonly LuaEnv env;
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> slotOf = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Type, int> typeMetas = new Dictionary<Type, int>();
        readonly HashSet<IntPtr> metaPointers = new HashSet<IntPtr>();
        readonly Dictionary<(IntPtr, Type), Delegate> delegates = new Dictionary<(IntPtr, Type), Delegate>();
        readonly List<KeraLua.LuaFunction> keepAlive = new List<KeraLua.LuaFunction>();
        int helpers, cache, genericMeta;
        internal int tracebackRef;

        internal ObjectTranslator(LuaEnv env)
        {
            this.env = env;
        }

        internal void Init(KLua l)
        {
            if (l.LoadString(Support, "=xlua") != KeraLua.LuaStatus.OK || l.PCall(0, 1, 0) != KeraLua.LuaStatus.OK)
            {
                throw new LuaException(ToStr(l, -1));
            }
            helpers = l.Ref(KRegistry.Index);
            l.RawGetInteger(KRegistry.Index, helpers);
            l.GetField(-1, "traceback");
            tracebackRef = l.Ref(KRegistry.Index);
            l.Pop(1);

            l.NewTable();
            l.NewTable();
            l.PushString("__mode");
            l.PushString("v");
            l.RawSet(-3);
            l.SetMetaTable(-2);
            cache = l.Ref(KRegistry.Index);

            l.NewTable();
            l.PushString("__index");
            PushWrapped(l, ReflectIndex);
            l.RawSet(-3);
            FinishMeta(l);
            genericMeta = l.Ref(KRegistry.Index);

            l.NewTable();
            l.SetGlobal("CS");

            CallHelper(l, "print", () => PushWrapped(l, LuaPrint));
            l.SetGlobal("print");
        }

        // Pushes helpers[name](args...) with the pushes done by pushArgs; leaves one result.
        void CallHelper(KLua l, string name, Action pushArgs)
        {
            int top = l.GetTop();
            l.RawGetInteger(KRegistry.Index, helpers);
            l.GetField(-1, name);
            l.Remove(-2);
            pushArgs();
            if (l.PCall(l.GetTop() - top - 1, 1, 0) != KeraLua.LuaStatus.OK)
            {
                throw new LuaException(ToStr(l, -1));
            }
        }

        internal void PushHelper(KLua l, string name)
        {
            l.RawGetInteger(KRegistry.Index, helpers);
            l.GetField(-1, name);
            l.Remove(-2);
        }

        // A registered C# function reaches Lua as H.wrap(trampoline): the trampoline returns
        // (true, results...) or (false, message) and the Lua side raises the message.
        internal void PushWrapped(KLua l, LuaDLL.lua_CSFunction f)
        {
            KeraLua.LuaFunction trampoline = L =>
            {
                LuaDLL.Lua.pendingError = null;
                int n;
                try
                {
                    n = f(L);
                }
                catch (Exception e)
                {
                    n = 0;
                    LuaDLL.Lua.pendingError = "c# exception:" + e;
                }
                KLua s = KLua.FromIntPtr(L);
                string error = LuaDLL.Lua.pendingError;
                LuaDLL.Lua.pendingError = null;
                if (error != null)
                {
                    s.PushBoolean(false);
                    PushString(s, error);
                    return 2;
                }
                s.PushBoolean(true);
                s.Rotate(-(n + 1), 1);
                return n + 1;
            };
            keepAlive.Add(trampoline);
            CallHelper(l, "wrap", () => l.PushCFunction(trampoline));
        }

        void FinishMeta(KLua l)
        {
            l.PushString("__gc");
            PushWrapped(l, Collect);
            l.RawSet(-3);
            l.PushString("__tostring");
            PushWrapped(l, ObjToString);
            l.RawSet(-3);
            l.PushString("__eq");
            PushWrapped(l, ObjEquals);
            l.RawSet(-3);
            metaPointers.Add(l.ToPointer(-1));
        }

        // Stack: metatable, methods, getters, setters.
        internal void EndObjectRegister(Type type, KLua l)
        {
            int meta = l.GetTop() - 3;
            l.PushString("__index");
            CallHelper(l, "objindex", () =>
            {
                l.PushCopy(meta + 1);
                l.PushCopy(meta + 2);
                PushWrapped(l, ReflectIndex);
            });
            l.RawSet(meta);
            l.PushString("__newindex");
            CallHelper(l, "objnewindex", () => l.PushCopy(meta + 3));
            l.RawSet(meta);
            l.Pop(3);
            FinishMeta(l);
            typeMetas[type] = l.Ref(KRegistry.Index);
        }

        // Stack: class table, its metatable, getters, setters.
        internal void EndClassRegister(Type type, KLua l)
        {
            int cls = l.GetTop() - 3;
            l.PushString("__index");
            CallHelper(l, "clsindex", () => l.PushCopy(cls + 2));
            l.RawSet(cls + 1);
            l.PushString("__newindex");
            CallHelper(l, "clsnewindex", () => l.PushCopy(cls + 3));
            l.RawSet(cls + 1);
            l.Pop(2);
            l.SetMetaTable(cls);
            l.GetGlobal("CS");
            // Each class goes into CS under its short type name only, so CS.Vector3 here stands
            // where xLua nests classes by namespace, as in CS.UnityEngine.Vector3.
            l.PushString(type.Name);
            l.PushCopy(cls);
            l.RawSet(-3);
            l.Pop(2);
        }

        int LuaPrint(IntPtr L)
        {
            Console.WriteLine(LuaDLL.Lua.lua_tostring(L, 1));
            return 0;
        }

        /// <summary>
        /// This is the fallback for members that have no registered wrapper, reached through the
        /// generic metatable or an object's __index. Only public fields and readable properties
        /// without index parameters are found, and everything else reads as nil, methods included.
        /// xLua's reflection fallback also reaches methods.
        /// </summary>
        int ReflectIndex(IntPtr L)
        {
            object o = FastGetCSObj(L, 1);
            string key = LuaDLL.Lua.lua_tostring(L, 2);
            MemberInfo m = o == null || key == null ? null : (MemberInfo)o.GetType().GetField(key) ?? o.GetType().GetProperty(key);
            if (m is FieldInfo fi)
            {
                Push(L, fi.GetValue(o));
            }
            else if (m is PropertyInfo pi && pi.CanRead && pi.GetIndexParameters().Length == 0)
            {
                Push(L, pi.GetValue(o));
            }
            else
            {
                KLua.FromIntPtr(L).PushNil();
            }
            return 1;
        }

        int Collect(IntPtr L)
        {
            IntPtr p = KLua.FromIntPtr(L).ToUserData(1);
            int slot = Marshal.ReadInt32(p);
            object o = objects[slot];
            int owner;
            if (o != null && slotOf.TryGetValue(o, out owner) && owner == slot)
            {
                slotOf.Remove(o);
            }
            objects[slot] = null;
            freeSlots.Push(slot);
            return 0;
        }

        int ObjToString(IntPtr L)
        {
            object o = FastGetCSObj(L, 1);
            PushString(KLua.FromIntPtr(L), o == null ? "null" : o.ToString());
            return 1;
        }

        int ObjEquals(IntPtr L)
        {
            KLua.FromIntPtr(L).PushBoolean(Equals(ObjectAt(KLua.FromIntPtr(L), 1), ObjectAt(KLua.FromIntPtr(L), 2)));
            return 1;
        }

        internal static void PushString(KLua l, string s)
        {
            l.PushBuffer(Encoding.UTF8.GetBytes(s));
        }

        internal static string ToStr(KLua l, int index)
        {
            byte[] b = l.ToBuffer(index, false);
            return b == null ? l.TypeName(index) : Encoding.UTF8.GetString(b);
        }

        // The C# object of a userdata made here, or null for anything else.
        object ObjectAt(KLua l, int index)
        {
            if (l.Type(index) != KType.UserData || !l.GetMetaTable(index))
            {
                return null;
            }
            IntPtr mt = l.ToPointer(-1);
            l.Pop(1);
            return metaPointers.Contains(mt) ? objects[Marshal.ReadInt32(l.ToUserData(index))] : null;
        }

        public void Push(IntPtr L, object o)
        {
            KLua l = KLua.FromIntPtr(L);
            switch (o)
            {
                case null: l.PushNil(); return;
                case bool b: l.PushBoolean(b); return;
                case string s: PushString(l, s); return;
                case byte[] bytes: l.PushBuffer(bytes); return;
                // Enums reach Lua here as plain integers, so Lua sees only the number. xLua pushes
                // an enum value as a userdata of its enum type.
                case Enum e: l.PushInteger(Convert.ToInt64(e)); return;
                case int or long or short or sbyte or byte or ushort or uint or ulong: l.PushInteger(Convert.ToInt64(o)); return;
                case float or double or decimal: l.PushNumber(Convert.ToDouble(o)); return;
                case LuaBase lb: l.RawGetInteger(KRegistry.Index, lb.reference); return;
            }
            bool byRef = !o.GetType().IsValueType;
            int slot;
            if (byRef && slotOf.TryGetValue(o, out slot))
            {
                l.RawGetInteger(KRegistry.Index, cache);
                if (l.RawGetInteger(-1, slot) != KType.Nil)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(2);
            }
            if (freeSlots.Count > 0)
            {
                slot = freeSlots.Pop();
                objects[slot] = o;
            }
            else
            {
                slot = objects.Count;
                objects.Add(o);
            }
            Marshal.WriteInt32(l.NewUserData(4), slot);
            l.RawGetInteger(KRegistry.Index, MetaFor(o.GetType()));
            l.SetMetaTable(-2);
            if (byRef)
            {
                slotOf[o] = slot;
                l.RawGetInteger(KRegistry.Index, cache);
                l.PushCopy(-2);
                l.RawSetInteger(-2, slot);
                l.Pop(1);
            }
        }

        int MetaFor(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                int meta;
                if (typeMetas.TryGetValue(t, out meta))
                {
                    return meta;
                }
            }
            return genericMeta;
        }

        public void PushUnityEngineVector3(IntPtr L, UnityEngine.Vector3 val)
        {
            // xLua packs the vector's three floats into a struct userdata. This stub boxes the
            // vector and pushes it like any other value-type object, which takes a fresh slot on
            // every push.
            Push(L, val);
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            IntPtr p = KLua.FromIntPtr(L).ToUserData(index);
            return p == IntPtr.Zero ? null : objects[Marshal.ReadInt32(p)];
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            KLua l = KLua.FromIntPtr(L);
            index = l.AbsIndex(index);
            KType lt = l.Type(index);
            // A value that is not a function, asked for as one, reads as nil does.
            if (type == typeof(LuaFunction) && lt != KType.Function)
            {
                return null;
            }
            switch (lt)
            {
                case KType.None:
                case KType.Nil:
                    return null;
                case KType.UserData:
                    return ObjectAt(l, index);
                case KType.Number:
                    if (type.IsEnum)
                    {
                        return Enum.ToObject(type, l.ToInteger(index));
                    }
                    if (type.IsPrimitive || type == typeof(decimal))
                    {
                        return Convert.ChangeType(l.IsInteger(index) ? (object)l.ToInteger(index) : l.ToNumber(index), type);
                    }
                    if (type == typeof(string))
                    {
                        return ToStr(l, index);
                    }
                    return l.IsInteger(index) ? (object)l.ToInteger(index) : l.ToNumber(index);
                case KType.Boolean:
                    return l.ToBoolean(index);
                case KType.String:
                    return type == typeof(byte[]) ? l.ToBuffer(index, false) : ToStr(l, index);
                case KType.Function:
                    if (typeof(Delegate).IsAssignableFrom(type))
                    {
                        return GetDelegate(l, index, type);
                    }
                    l.PushCopy(index);
                    return new LuaFunction(l.Ref(KRegistry.Index), env);
                case KType.Table:
                    if (type.IsArray)
                    {
                        return TableToArray(l, index, type.GetElementType());
                    }
                    if (type.IsValueType && !type.IsPrimitive && !type.IsEnum)
                    {
                        return TableToStruct(l, index, type);
                    }
                    l.PushCopy(index);
                    return new LuaTable(l.Ref(KRegistry.Index), env);
                case KType.LightUserData:
                    return l.ToUserData(index);
            }
            return null;
        }

        Array TableToArray(KLua l, int index, Type element)
        {
            int n = (int)l.RawLen(index);
            Array a = Array.CreateInstance(element, n);
            for (int i = 0; i < n; i++)
            {
                l.RawGetInteger(index, i + 1);
                a.SetValue(GetObject(l.Handle, -1, element) ?? (element.IsValueType ? Activator.CreateInstance(element) : null), i);
                l.Pop(1);
            }
            return a;
        }

        // A table such as {x = 1, y = 2, z = 0} fills the struct's fields or properties of those names.
        object TableToStruct(KLua l, int index, Type type)
        {
            object boxed = Activator.CreateInstance(type);
            l.PushNil();
            while (l.Next(index))
            {
                if (l.Type(-2) == KType.String)
                {
                    string key = ToStr(l, -2);
                    FieldInfo f = type.GetField(key);
                    PropertyInfo p = f == null ? type.GetProperty(key) : null;
                    if (f != null)
                    {
                        f.SetValue(boxed, GetObject(l.Handle, -1, f.FieldType));
                    }
                    else if (p != null && p.CanWrite)
                    {
                        p.SetValue(boxed, GetObject(l.Handle, -1, p.PropertyType));
                    }
                }
                l.Pop(1);
            }
            return boxed;
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            object o = GetObject(L, index, typeof(T));
            v = o == null ? default(T) : (T)o;
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            Type t = typeof(T);
            KLua l = KLua.FromIntPtr(L);
            switch (l.Type(index))
            {
                case KType.None:
                case KType.Nil:
                    return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
                case KType.UserData:
                    object o = ObjectAt(l, index);
                    return o != null && t.IsInstanceOfType(o);
            }
            if (t == typeof(object))
            {
                return true;
            }
            switch (l.Type(index))
            {
                case KType.Number: return t.IsPrimitive && t != typeof(bool) || t.IsEnum || t == typeof(decimal);
                case KType.Boolean: return t == typeof(bool);
                case KType.String: return t == typeof(string) || t == typeof(byte[]);
                case KType.Function: return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                case KType.Table: return t == typeof(LuaTable) || t.IsArray || t.IsValueType && !t.IsPrimitive && !t.IsEnum;
            }
            return false;
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            KLua l = KLua.FromIntPtr(L);
            if (l.Type(index) == KType.UserData)
            {
                return ObjectAt(l, index) as T;
            }
            return l.Type(index) == KType.Function ? (T)(object)GetDelegate(l, l.AbsIndex(index), typeof(T)) : null;
        }

        // The same Lua function gives the same delegate, so an event's -= removes what += added.
        Delegate GetDelegate(KLua l, int index, Type type)
        {
            var key = (l.ToPointer(index), type);
            Delegate d;
            if (!delegates.TryGetValue(key, out d))
            {
                l.PushCopy(index);
                d = new LuaFunction(l.Ref(KRegistry.Index), env).Cast(type);
                delegates[key] = d;
            }
            return d;
        }
    }
}
