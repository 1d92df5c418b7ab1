/*
 * Exposes the static API of MiniGame_MessageCenterManager to Lua through xLua: creating HTTP and
 * socket message centers, registering, closing and looking them up by string key, sending requests
 * as objects or raw bytes, and reading or replacing the callback_result_LB delegate. __Register
 * must run first against a Lua state, because it builds the class table that binds each
 * Lua-visible name to one of the static callbacks below, together with four key string constants
 * and one getter/setter pair. Each callback reads its arguments by stack position, converts them
 * with the ObjectTranslator found for that state, calls the manager, pushes any result, and
 * returns how many values it left for Lua. Any C# exception is caught and turned into a Lua error
 * carrying the exception text, so it does not unwind through the native Lua call.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no state of its own; apart from the empty constructor every member is static, so the
    /// class is only a container for the registration entry point and its callbacks.
    /// </summary>
    public class MiniGame_MessageCenterManagerWrap
    {
        public MiniGame_MessageCenterManagerWrap()
        {
        }

        /// <summary>
        /// Builds the Lua-side class for MiniGame_MessageCenterManager in the given state; the
        /// callbacks below are reachable only through the names bound here, so nothing works from
        /// Lua until this has run.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator;
            Type type;
            // The translator is looked up for this particular Lua state, so each state uses the
            // conversions and object cache of its own translator.
            translator = ObjectTranslatorPool.Instance.Find(L);
            type = typeof(MiniGame_MessageCenterManager);
            // All instance counts are zero and every instance table passed to EndObjectRegister is
            // null, so an object made by __CreateInstance exposes no methods, fields or properties
            // to Lua.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // Registers __CreateInstance as the constructor reached by calling the class table;
            // the trailing 1, 1 match the single static getter and single setter bound at the end.
            Utils.BeginClassRegister(type, L, __CreateInstance, 24, 1, 1);
            // Index -4 is the class table, so each name bound with it becomes a static function
            // that Lua calls as a field of the class, with no self argument.
            Utils.RegisterFunc(L, -4, "SetCallBack_Result_LB", _m_SetCallBack_Result_LB_xlua_st_);
            Utils.RegisterFunc(L, -4, "CreateMsgCenter_LBHttp", _m_CreateMsgCenter_LBHttp_xlua_st_);
            Utils.RegisterFunc(L, -4, "CreateMsgCenter_Http", _m_CreateMsgCenter_Http_xlua_st_);
            Utils.RegisterFunc(L, -4, "CreateMsgCenter_Socket", _m_CreateMsgCenter_Socket_xlua_st_);
            Utils.RegisterFunc(L, -4, "AddMessageCenter", _m_AddMessageCenter_xlua_st_);
            Utils.RegisterFunc(L, -4, "CloseMessageCenter", _m_CloseMessageCenter_xlua_st_);
            Utils.RegisterFunc(L, -4, "RemoveMessageCenter", _m_RemoveMessageCenter_xlua_st_);
            Utils.RegisterFunc(L, -4, "RemoveAllMessageCenter", _m_RemoveAllMessageCenter_xlua_st_);
            Utils.RegisterFunc(L, -4, "ClearAll", _m_ClearAll_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetMessageCenter", _m_GetMessageCenter_xlua_st_);
            Utils.RegisterFunc(L, -4, "SendMsg_HttpByObj_LB", _m_SendMsg_HttpByObj_LB_xlua_st_);
            Utils.RegisterFunc(L, -4, "SendMsg2_HttpByObj", _m_SendMsg2_HttpByObj_xlua_st_);
            Utils.RegisterFunc(L, -4, "SendMsg_HttpByObj", _m_SendMsg_HttpByObj_xlua_st_);
            Utils.RegisterFunc(L, -4, "SendMsg_HttpByBytes", _m_SendMsg_HttpByBytes_xlua_st_);
            Utils.RegisterFunc(L, -4, "SendMsg2_HttpByBytes", _m_SendMsg2_HttpByBytes_xlua_st_);
            Utils.RegisterFunc(L, -4, "SendMsg_HttpByBytes_LB", _m_SendMsg_HttpByBytes_LB_xlua_st_);
            Utils.RegisterFunc(L, -4, "SendMsg_SocketByObj", _m_SendMsg_SocketByObj_xlua_st_);
            Utils.RegisterFunc(L, -4, "SendMsg_SocketByBytes", _m_SendMsg_SocketByBytes_xlua_st_);
            Utils.RegisterFunc(L, -4, "SetSocketKeepAliveMsg", _m_SetSocketKeepAliveMsg_xlua_st_);
            // Publishes four string values on the class table; for example
            // netMsgCenterKey_Socket_MainPort reads as the string Socket_MainPort, which Lua can
            // then pass as the key argument of the calls that take one.
            Utils.RegisterObject(L, translator, -4, "netMsgCenterKey_Http_LB", "Http_LB");
            Utils.RegisterObject(L, translator, -4, "netMsgCenterKey_Socket_CenterPort", "Socket_CenterPort");
            Utils.RegisterObject(L, translator, -4, "netMsgCenterKey_Socket_MainPort", "Socket_MainPort");
            Utils.RegisterObject(L, translator, -4, "netMsgCenterKey_Socket_ChildPort", "Socket_ChildPort");
            // The getter table (-2) and the setter table (-1) both receive callback_result_LB, so
            // Lua reads and assigns it like a field: reads go through _g_get_callback_result_LB
            // and assignments through _s_set_callback_result_LB.
            Utils.RegisterFunc(L, -2, "callback_result_LB", _g_get_callback_result_LB);
            Utils.RegisterFunc(L, -1, "callback_result_LB", _s_set_callback_result_LB);
            // Closes the sequence opened by BeginClassRegister; the class, getter and setter
            // tables addressed by the negative indices must stay on the stack until here, so new
            // registrations belong between the two calls.
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Called when Lua calls the class table; that call passes the class table itself as the
        /// first argument, so a count of exactly one means Lua supplied no arguments of its own.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                ObjectTranslator translator;
                int paramCount;
                MiniGame_MessageCenterManager instance;
                translator = ObjectTranslatorPool.Instance.Find(L);
                paramCount = LuaDLL.Lua.lua_gettop(L);
                
                if (paramCount == 1)
                {
                    // Only the parameterless constructor is exposed; for example, calling the
                    // class with one extra argument gives a count of 2 and falls through to the
                    // invalid-arguments error.
                    instance = new MiniGame_MessageCenterManager();
                    // Pushes the new object to Lua and returns 1, the number of results left on
                    // the stack.
                    translator.Push(L, instance);
                    return 1;
                }
                
            }
            catch(System.Exception 
            gen_e) {
                // luaL_error raises a Lua error instead of returning normally, so the exception's
                // full ToString text, including its stack trace, reaches the Lua caller as the
                // error message.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached for any argument count other than one.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to MiniGame_MessageCenterManager constructor!");
        }
        
        /// <summary>
        /// Takes one Lua function from stack slot 1 and hands the converted delegate to the
        /// manager; it returns 0 because nothing is pushed back.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetCallBack_Result_LB_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                Func<System.Object, byte[], bool> callback;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    // GetDelegate wraps the Lua function at slot 1 as a Func<object, byte[],
                    // bool>, so when C# invokes it, the call runs the Lua function with the object
                    // and byte array and reads its result as a bool.
                    callback = translator.GetDelegate<Func<System.Object, byte[], bool>>(L, 1);
                    MiniGame_MessageCenterManager.SetCallBack_Result_LB(callback);
                    
                    return 0;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Reads two strings by position with no count or type check, so a missing argument is
        /// passed on as whatever lua_tostring yields for an empty slot instead of raising an
        /// argument error here.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_CreateMsgCenter_LBHttp_xlua_st_(System.IntPtr L)
        {
            try {
                
                    
                    {
                        string _baseUrl = LuaAPI.lua_tostring(L, 1);
                        string _account = LuaAPI.lua_tostring(L, 2);
                        
                        MiniGame_MessageCenterManager.CreateMsgCenter_LBHttp( _baseUrl, _account );
                        
                        return 0;
                    }
                    
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Follows the same positional pattern as CreateMsgCenter_LBHttp with a third string; the
        /// order is base URL, login URL, account, and swapped arguments from Lua are not detected.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_CreateMsgCenter_Http_xlua_st_(System.IntPtr L)
        {
            try {
                
                    
                    {
                        string _baseUrl = LuaAPI.lua_tostring(L, 1);
                        string _loginUrl = LuaAPI.lua_tostring(L, 2);
                        string _account = LuaAPI.lua_tostring(L, 3);
                        
                        MiniGame_MessageCenterManager.CreateMsgCenter_Http( _baseUrl, _loginUrl, _account );
                        
                        return 0;
                    }
                    
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Reads six positional arguments, none of them type-checked: two strings, an integer, a
        /// string, an integer and a boolean.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_CreateMsgCenter_Socket_xlua_st_(System.IntPtr L)
        {
            try {
                
                    
                    {
                        string _baseAddress = LuaAPI.lua_tostring(L, 1);
                        string _account = LuaAPI.lua_tostring(L, 2);
                        // No range check happens here, so zero or negative intervals and timeouts
                        // reach the manager unchanged.
                        int _heart_interval = LuaAPI.xlua_tointeger(L, 3);
                        string _timeout_msg = LuaAPI.lua_tostring(L, 4);
                        int _timeout = LuaAPI.xlua_tointeger(L, 5);
                        // lua_toboolean follows Lua truthiness, where only nil and false are
                        // false, so an omitted sixth argument turns detail logging off, while 0 or
                        // an empty string turns it on.
                        bool _logDetail = LuaAPI.lua_toboolean(L, 6);
                        
                        MiniGame_MessageCenterManager.CreateMsgCenter_Socket( _baseAddress, _account, _heart_interval, _timeout_msg, _timeout, _logDetail );
                        
                        return 0;
                    }
                    
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Registers an existing MiniGame_MessageCenter under a string key; the value at slot 2
        /// must be an object that came from C#, which GetObject converts back.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_AddMessageCenter_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    string _key = LuaAPI.lua_tostring(L, 1);
                    // If the converted value is of another type, the cast throws, and the catch
                    // below reports that exception to Lua.
                    MiniGame_MessageCenter _msgCenter = (MiniGame_MessageCenter)translator.GetObject(L, 2, typeof(MiniGame_MessageCenter));
                    
                    MiniGame_MessageCenterManager.AddMessageCenter( _key, _msgCenter );
                    
                    return 0;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Close and Remove take the same single key argument; the difference between them lies in
        /// the manager, not in this wrapper.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_CloseMessageCenter_xlua_st_(System.IntPtr L)
        {
            try {
                
                    string _key = LuaAPI.lua_tostring(L, 1);
                    
                    MiniGame_MessageCenterManager.CloseMessageCenter( _key );
                    
                    return 0;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RemoveMessageCenter_xlua_st_(System.IntPtr L)
        {
            try {
                
                    string _key = LuaAPI.lua_tostring(L, 1);
                    
                    MiniGame_MessageCenterManager.RemoveMessageCenter( _key );
                    
                    return 0;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Takes no arguments; anything Lua passes is ignored because the stack is never read.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RemoveAllMessageCenter_xlua_st_(System.IntPtr L)
        {
            try {
                
                    
                    MiniGame_MessageCenterManager.RemoveAllMessageCenter(  );
                    
                    return 0;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Has the same shape as RemoveAllMessageCenter: it reads no arguments and returns nothing.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ClearAll_xlua_st_(System.IntPtr L)
        {
            try {
                
                    
                    MiniGame_MessageCenterManager.ClearAll(  );
                    
                    return 0;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Lookup that returns an object: the manager's result is pushed through the translator,
        /// and the function reports one result.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetMessageCenter_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    string _key = LuaAPI.lua_tostring(L, 1);
                    
                        MiniGame_MessageCenter gen_ret = MiniGame_MessageCenterManager.GetMessageCenter( _key );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// The only overloaded entry point: Lua may pass 6, 5 or 4 arguments, and each count is
        /// matched with its own type test before anything is converted.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SendMsg_HttpByObj_LB_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    int gen_param_count = LuaAPI.lua_gettop(L);
                
                    // Slot 1 must be an actual Lua number and slots 5 and 6 actual booleans;
                    // unlike the plain lua_toboolean reads elsewhere, nil or 0 here fails the
                    // test, and because the count is still 6 the later branches fail too, ending
                    // in the invalid-arguments error.
                    if(gen_param_count == 6&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 1))&& translator.Assignable<System.Object>(L, 2)&& translator.Assignable<Callback5_V_Http>(L, 3)&& translator.Assignable<System.Object>(L, 4)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 5)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 6)) 
                    {
                        int _msgId = LuaAPI.xlua_tointeger(L, 1);
                        System.Object _requestObj = translator.GetObject(L, 2, typeof(System.Object));
                        Callback5_V_Http _callback = translator.GetDelegate<Callback5_V_Http>(L, 3);
                        System.Object _param = translator.GetObject(L, 4, typeof(System.Object));
                        bool _onCacheSend = LuaAPI.lua_toboolean(L, 5);
                        bool _onCacheCallback = LuaAPI.lua_toboolean(L, 6);
                        
                            // Returns the manager's integer result to Lua as a single value.
                            int gen_ret = MiniGame_MessageCenterManager.SendMsg_HttpByObj_LB( _msgId, _requestObj, _callback, _param, _onCacheSend, _onCacheCallback );
                            LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        
                        
                        return 1;
                    }
                    // With five arguments the missing onCacheCallback defaults to true; for
                    // example, SendMsg_HttpByObj_LB(7, req, cb, p, false) calls the manager with
                    // (7, req, cb, p, false, true).
                    if(gen_param_count == 5&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 1))&& translator.Assignable<System.Object>(L, 2)&& translator.Assignable<Callback5_V_Http>(L, 3)&& translator.Assignable<System.Object>(L, 4)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 5)) 
                    {
                        int _msgId = LuaAPI.xlua_tointeger(L, 1);
                        System.Object _requestObj = translator.GetObject(L, 2, typeof(System.Object));
                        Callback5_V_Http _callback = translator.GetDelegate<Callback5_V_Http>(L, 3);
                        System.Object _param = translator.GetObject(L, 4, typeof(System.Object));
                        bool _onCacheSend = LuaAPI.lua_toboolean(L, 5);
                        
                            int gen_ret = MiniGame_MessageCenterManager.SendMsg_HttpByObj_LB( _msgId, _requestObj, _callback, _param, _onCacheSend, true );
                            LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        
                        
                        return 1;
                    }
                    // With four arguments both flags take defaults, onCacheSend false and
                    // onCacheCallback true, so SendMsg_HttpByObj_LB(7, req, cb, p) behaves like
                    // the six-argument call ending in false, true.
                    if(gen_param_count == 4&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 1))&& translator.Assignable<System.Object>(L, 2)&& translator.Assignable<Callback5_V_Http>(L, 3)&& translator.Assignable<System.Object>(L, 4)) 
                    {
                        int _msgId = LuaAPI.xlua_tointeger(L, 1);
                        System.Object _requestObj = translator.GetObject(L, 2, typeof(System.Object));
                        Callback5_V_Http _callback = translator.GetDelegate<Callback5_V_Http>(L, 3);
                        System.Object _param = translator.GetObject(L, 4, typeof(System.Object));
                        
                            int gen_ret = MiniGame_MessageCenterManager.SendMsg_HttpByObj_LB( _msgId, _requestObj, _callback, _param, false, true );
                            LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        
                        
                        return 1;
                    }
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
                // Reached when no branch matched, for example with three arguments, or with a
                // numeric string such as "7" at slot 1, because the type test requires
                // LUA_TNUMBER.
                return LuaDLL.Lua.luaL_error(L, "invalid arguments to MiniGame_MessageCenterManager.SendMsg_HttpByObj_LB!");
            
        }
        
        /// <summary>
        /// Reads five positional arguments with no count or type checks, unlike the overloaded _LB
        /// send, and returns the manager's integer result.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SendMsg2_HttpByObj_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _msgId = LuaAPI.xlua_tointeger(L, 2);
                    System.Object _requestObj = translator.GetObject(L, 3, typeof(System.Object));
                    // GetDelegate turns the Lua function at slot 4 into a Callback5_V_Http, so the
                    // manager receives a C# delegate that runs that Lua function when invoked.
                    Callback5_V_Http _callback = translator.GetDelegate<Callback5_V_Http>(L, 4);
                    System.Object _param = translator.GetObject(L, 5, typeof(System.Object));
                    
                        int gen_ret = MiniGame_MessageCenterManager.SendMsg2_HttpByObj( _key, _msgId, _requestObj, _callback, _param );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Reads seven positional arguments; both cache flags are effectively required, because an
        /// omitted flag reads as false through lua_toboolean rather than defaulting to true as
        /// onCacheCallback does in the overloaded _LB variant.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SendMsg_HttpByObj_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _msgId = LuaAPI.xlua_tointeger(L, 2);
                    System.Object _requestObj = translator.GetObject(L, 3, typeof(System.Object));
                    Callback5_V_Http _callback = translator.GetDelegate<Callback5_V_Http>(L, 4);
                    System.Object _param = translator.GetObject(L, 5, typeof(System.Object));
                    bool _onCacheSend = LuaAPI.lua_toboolean(L, 6);
                    bool _onCacheCallback = LuaAPI.lua_toboolean(L, 7);
                    
                        int gen_ret = MiniGame_MessageCenterManager.SendMsg_HttpByObj( _key, _msgId, _requestObj, _callback, _param, _onCacheSend, _onCacheCallback );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Uses the same argument layout as SendMsg_HttpByObj, except that slot 3 is read as raw
        /// bytes.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SendMsg_HttpByBytes_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _msgId = LuaAPI.xlua_tointeger(L, 2);
                    // lua_tobytes reads the Lua string at slot 3 as a byte array instead of a C#
                    // string.
                    byte[] _requestBytes = LuaAPI.lua_tobytes(L, 3);
                    Callback5_V_Http _callback = translator.GetDelegate<Callback5_V_Http>(L, 4);
                    System.Object _param = translator.GetObject(L, 5, typeof(System.Object));
                    bool _onCacheSend = LuaAPI.lua_toboolean(L, 6);
                    bool _onCacheCallback = LuaAPI.lua_toboolean(L, 7);
                    
                        int gen_ret = MiniGame_MessageCenterManager.SendMsg_HttpByBytes( _key, _msgId, _requestBytes, _callback, _param, _onCacheSend, _onCacheCallback );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Takes five arguments like SendMsg2_HttpByObj, with the request given as bytes; there are
        /// no cache flags to pass.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SendMsg2_HttpByBytes_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _msgId = LuaAPI.xlua_tointeger(L, 2);
                    byte[] _requestBytes = LuaAPI.lua_tobytes(L, 3);
                    Callback5_V_Http _callback = translator.GetDelegate<Callback5_V_Http>(L, 4);
                    System.Object _param = translator.GetObject(L, 5, typeof(System.Object));
                    
                        int gen_ret = MiniGame_MessageCenterManager.SendMsg2_HttpByBytes( _key, _msgId, _requestBytes, _callback, _param );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Keyless like SendMsg_HttpByObj_LB but for bytes, and without its overload checks: all
        /// six slots are always read, so omitted flags become false, not the true default the
        /// object variant gives onCacheCallback.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SendMsg_HttpByBytes_LB_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    int _msgId = LuaAPI.xlua_tointeger(L, 1);
                    byte[] _requestBytes = LuaAPI.lua_tobytes(L, 2);
                    Callback5_V_Http _callback = translator.GetDelegate<Callback5_V_Http>(L, 3);
                    System.Object _param = translator.GetObject(L, 4, typeof(System.Object));
                    bool _onCacheSend = LuaAPI.lua_toboolean(L, 5);
                    bool _onCacheCallback = LuaAPI.lua_toboolean(L, 6);
                    
                        int gen_ret = MiniGame_MessageCenterManager.SendMsg_HttpByBytes_LB( _msgId, _requestBytes, _callback, _param, _onCacheSend, _onCacheCallback );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// The socket send takes a key, a message id and a request object, with no callback or
        /// cache flags, and returns the manager's integer result to Lua.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SendMsg_SocketByObj_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator;
                
                    translator = ObjectTranslatorPool.Instance.Find(L);
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _msgId = LuaAPI.xlua_tointeger(L, 2);
                    System.Object _requestObj = translator.GetObject(L, 3, typeof(System.Object));
                    
                        int gen_ret = MiniGame_MessageCenterManager.SendMsg_SocketByObj( _key, _msgId, _requestObj );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Byte form of SendMsg_SocketByObj; it needs no translator, because every argument is a
        /// string, an integer or a byte array read straight from the stack.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SendMsg_SocketByBytes_xlua_st_(System.IntPtr L)
        {
            try {
                
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _msgId = LuaAPI.xlua_tointeger(L, 2);
                    byte[] _requestBytes = LuaAPI.lua_tobytes(L, 3);
                    
                        int gen_ret = MiniGame_MessageCenterManager.SendMsg_SocketByBytes( _key, _msgId, _requestBytes );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Passes three positional values (key, message id, new interval) to the manager and
        /// returns nothing to Lua.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetSocketKeepAliveMsg_xlua_st_(System.IntPtr L)
        {
            try {
                
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _msgId = LuaAPI.xlua_tointeger(L, 2);
                    int _newInterval = LuaAPI.xlua_tointeger(L, 3);
                    
                    MiniGame_MessageCenterManager.SetSocketKeepAliveMsg( _key, _msgId, _newInterval );
                    
                    return 0;
                    
                } catch(Exception e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
                }
        }
        
        /// <summary>
        /// Getter bound to callback_result_LB in the class getter table; it pushes the current
        /// delegate value and reports one result.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_callback_result_LB(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, MiniGame_MessageCenterManager.callback_result_LB);
            } catch (System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setter bound to callback_result_LB; the assigned value is read from slot 1 and converted
        /// by GetDelegate to a Func&lt;object, byte[], bool&gt; before it replaces the manager's
        /// field.
        /// </summary>
        [@MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_callback_result_LB(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MiniGame_MessageCenterManager.callback_result_LB = translator.GetDelegate<System.Func<System.Object, byte[], bool>>(L, 1);
            } catch (System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returns 0 because an assignment gives no values back to Lua.
            return 0;
        }
    }
}
