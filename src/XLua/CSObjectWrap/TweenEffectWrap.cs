/*
 * Exposes the TweenEffect type to Lua through xLua. __Register puts one instance method and three
 * field accessor pairs into the object table, then the constructor and the static DOShakeScale
 * into the class table. Each callback resolves the ObjectTranslator for the Lua state and takes
 * the receiver from slot 1 where there is one. It then converts the remaining arguments by
 * position, forwards to TweenEffect and returns the number of values pushed. Exceptions are caught
 * and reported as Lua errors carrying the exception text.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class TweenEffectWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(TweenEffect);
            // The counts 1, 3, 3 match the single METHOD_IDX entry and the three getters and three
            // setters registered below; they change together when a member is added or removed.
            Utils.BeginObjectRegister(type, L, ot, 0, 1, 3, 3, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "KillTweenEff", _m_KillTweenEff);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "type_TweenEff", _g_get_type_TweenEff);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "distanceMove", _g_get_distanceMove);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "timeMove", _g_get_timeMove);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "type_TweenEff", _s_set_type_TweenEff);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "distanceMove", _s_set_distanceMove);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "timeMove", _s_set_timeMove);
            
			Utils.EndObjectRegister(type, L, ot, null, null,
			    null, null, null);

		    // Only the constructor and DOShakeScale go into the class table; no static getter or
		    // setter is registered, matching the trailing 0, 0.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DOShakeScale", _m_DOShakeScale_xlua_st_);
            
			Utils.EndClassRegister(type, L, ot);
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            try {
                ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                // One stack slot means no constructor arguments were given; any other count
                // reaches the error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    TweenEffect gen_ret = new TweenEffect();
                    ot.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to TweenEffect constructor!");
            
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_KillTweenEff(IntPtr L)
        {
            try {
                ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TweenEffect gen_to_be_invoked = (TweenEffect)ot.FastGetCSObj(L, 1);
                
                // KillTweenEff takes no arguments and returns nothing, so only the receiver is
                // read and 0 is returned.
                gen_to_be_invoked.KillTweenEff(  );
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DOShakeScale_xlua_st_(IntPtr L)
        {
            try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
			    
			    
			    // DOShakeScale is static, so its six arguments start at slot 1 and are read purely
			    // by position. A call with fewer arguments leaves the later slots nil, which
			    // lua_tonumber reads as 0 and lua_toboolean as false. For example,
			    // TweenEffect.DOShakeScale(go, 1.2, 10, cb) runs with fade false and randomness 0.
			    UnityEngine.GameObject _target = (UnityEngine.GameObject)ot.GetObject(L, 1, typeof(UnityEngine.GameObject));
                float _size = (float)LuaAPI.lua_tonumber(L, 2);
                int _vibrato = LuaAPI.xlua_tointeger(L, 3);
                LuaFunction _func = (LuaFunction)ot.GetObject(L, 4, typeof(LuaFunction));
                bool _fade = LuaAPI.lua_toboolean(L, 5);
                float _randomness = (float)LuaAPI.lua_tonumber(L, 6);
                
                var gen_ret = TweenEffect.DOShakeScale( _target, _size, _vibrato, _func, _fade, _randomness );
                // Whatever DOShakeScale returns is pushed through the translator as the single
                // result.
                ot.Push(L, gen_ret);
            
                
                
                return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_type_TweenEff(IntPtr L)
        {
            try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TweenEffect gen_to_be_invoked = (TweenEffect)ot.FastGetCSObj(L, 1);
                // The enum field goes through the translator, while the two float fields below are
                // pushed directly with lua_pushnumber.
                ot.Push(L, gen_to_be_invoked.type_TweenEff);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_distanceMove(IntPtr L)
        {
            try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TweenEffect gen_to_be_invoked = (TweenEffect)ot.FastGetCSObj(L, 1);
                // The float widens to a Lua number, so a stored 0.1f reaches Lua as the double
                // 0.10000000149011612 rather than 0.1.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.distanceMove);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_timeMove(IntPtr L)
        {
            try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TweenEffect gen_to_be_invoked = (TweenEffect)ot.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.timeMove);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_type_TweenEff(IntPtr L)
        {
		    try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TweenEffect gen_to_be_invoked = (TweenEffect)ot.FastGetCSObj(L, 1);
                // The slot 2 value is converted by the translator into
                // TweenEffect.Type_TweenEffect before assignment.
                TweenEffect.Type_TweenEffect gen_value;ot.Get(L, 2, out gen_value);
                    gen_to_be_invoked.type_TweenEff = gen_value;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_distanceMove(IntPtr L)
        {
		    try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TweenEffect gen_to_be_invoked = (TweenEffect)ot.FastGetCSObj(L, 1);
                    // The Lua number is narrowed to float here. Assigning 0.1 from Lua and reading
                    // it back through the getter therefore yields 0.10000000149011612.
                    gen_to_be_invoked.distanceMove = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_timeMove(IntPtr L)
        {
		    try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TweenEffect gen_to_be_invoked = (TweenEffect)ot.FastGetCSObj(L, 1);
                    // Same narrowing to float as distanceMove, so extra double precision from Lua
                    // is dropped on assignment.
                    gen_to_be_invoked.timeMove = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
