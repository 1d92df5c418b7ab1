// Stand-in for xLua's LuaEnv, LuaBase, LuaFunction and LuaTable (not the real xLua): one Lua 5.4 state
// (KeraLua) with the CS table; C# calls into Lua only through protected calls.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using KLua = KeraLua.Lua;
using KRegistry = KeraLua.LuaRegistry;

namespace XLua
{
    public class LuaEnv
    {
        internal KLua state;
        internal ObjectTranslator translator;

        public LuaTable Global { get; private set; }

        public IntPtr L { get { return state.Handle; } }

        public LuaEnv()
        {
            state = new KLua(true);
            state.Encoding = System.Text.Encoding.UTF8;
            translator = new ObjectTranslator(this);
            ObjectTranslatorPool.Instance.Add(state.Handle, translator);
            translator.Init(state);
            state.PushGlobalTable();
            Global = new LuaTable(state.Ref(KRegistry.Index), this);
        }

        /// <summary>
        /// xLua's DoString takes a third argument, an environment table. This stub has none, so
        /// every chunk runs with the global table as its environment.
        /// </summary>
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            int top = Begin();
            if (state.LoadBuffer(System.Text.Encoding.UTF8.GetBytes(chunk), chunkName) != KeraLua.LuaStatus.OK)
            {
                throw Error(top);
            }
            return Finish(top, 0);
        }

        // Pushes the message handler; the caller then pushes the function and its arguments.
        internal int Begin()
        {
            int top = state.GetTop();
            state.RawGetInteger(KRegistry.Index, translator.tracebackRef);
            return top;
        }

        internal object[] Finish(int top, int nargs)
        {
            if (state.PCall(nargs, -1, top + 1) != KeraLua.LuaStatus.OK)
            {
                throw Error(top);
            }
            object[] results = new object[state.GetTop() - top - 1];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = translator.GetObject(L, top + 2 + i, typeof(object));
            }
            state.SetTop(top);
            return results;
        }

        // Takes the error message off the stack, which goes back to top.
        internal LuaException Error(int top)
        {
            string msg = ObjectTranslator.ToStr(state, -1);
            state.SetTop(top);
            return new LuaException(msg);
        }
    }

    public abstract class LuaBase : IDisposable
    {
        internal int reference;
        internal LuaEnv luaEnv;

        protected LuaBase(int reference, LuaEnv luaEnv)
        {
            this.reference = reference;
            this.luaEnv = luaEnv;
        }

        public void Dispose()
        {
            if (luaEnv != null)
            {
                luaEnv.state.Unref(KRegistry.Index, reference);
            }
            luaEnv = null;
        }
    }

    public class LuaFunction : LuaBase
    {
        public LuaFunction(int reference, LuaEnv luaEnv) : base(reference, luaEnv)
        {
        }

        public object[] Call(params object[] args)
        {
            args = args ?? new object[0];
            int top = luaEnv.Begin();
            luaEnv.state.CheckStack(args.Length + 2);
            luaEnv.state.RawGetInteger(KRegistry.Index, reference);
            foreach (object a in args)
            {
                luaEnv.translator.Push(luaEnv.L, a);
            }
            return luaEnv.Finish(top, args.Length);
        }

        // A delegate of type t whose call runs this function and converts its first result.
        internal Delegate Cast(Type t)
        {
            // xLua offers this as the public generic Cast<T>(). Here it is internal, takes the
            // Type, and builds any delegate type at run time from an expression tree.
            MethodInfo invoke = t.GetMethod("Invoke");
            ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(Expression.Constant(this), typeof(LuaFunction).GetMethod("Call"),
                Expression.NewArrayInit(typeof(object), ps.Select(p => (Expression)Expression.Convert(p, typeof(object)))));
            if (invoke.ReturnType != typeof(void))
            {
                call = Expression.Call(typeof(LuaFunction).GetMethod("First", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(invoke.ReturnType), call);
            }
            return Expression.Lambda(t, call, ps).Compile();
        }

        static T First<T>(object[] results)
        {
            object r = results.Length > 0 ? results[0] : null;
            if (r == null)
            {
                return default(T);
            }
            return r is T v ? v : (T)Convert.ChangeType(r, typeof(T));
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaEnv) : base(reference, luaEnv)
        {
        }

        // Honours metatables (__index), under a protected call.
        public T Get<T>(string key)
        {
            KLua l = luaEnv.state;
            int top = luaEnv.Begin();
            luaEnv.translator.PushHelper(l, "get");
            l.RawGetInteger(KRegistry.Index, reference);
            luaEnv.translator.Push(luaEnv.L, key);
            if (l.PCall(2, 1, top + 1) != KeraLua.LuaStatus.OK)
            {
                throw luaEnv.Error(top);
            }
            try
            {
                T v;
                luaEnv.translator.Get(luaEnv.L, -1, out v);
                return v;
            }
            finally
            {
                l.SetTop(top);
            }
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            int top = luaEnv.Begin();
            luaEnv.translator.PushHelper(luaEnv.state, "set");
            luaEnv.state.RawGetInteger(KRegistry.Index, reference);
            luaEnv.translator.Push(luaEnv.L, key);
            luaEnv.translator.Push(luaEnv.L, value);
            luaEnv.Finish(top, 3);
        }
    }
}
