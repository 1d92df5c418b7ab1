/*
 * Exposes the TouchAttack component to Lua scripts through xLua. __Register fills the per-object
 * table with three instance methods, two event add/remove functions and the CurrentCamera accessor
 * pair. It then fills the class table with the constructor, the static getFingerId, two fixed
 * values and the static instance accessors. Each callback resolves its ObjectTranslator from the
 * pool, reads arguments by fixed stack slot, calls into TouchAttack and returns how many values it
 * pushed. A C# exception is caught and turned into a Lua error carrying the exception text, so the
 * failure surfaces in the calling script.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class TouchAttackWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(TouchAttack);
            // The counts after the translator line up with the registrations before
            // EndObjectRegister: five METHOD_IDX entries, one getter and one setter. When a
            // registration is added or removed, the matching count changes with it.
            Utils.BeginObjectRegister(type, L, ot, 0, 5, 1, 1, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterHandlerLua", _m_RegisterHandlerLua);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsUIRaycast", _m_IsUIRaycast);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetJoystickPosition", _m_ResetJoystickPosition);
            // Events sit in the method table rather than behind a getter or setter, so Lua
            // subscribes with obj:TouchAttackEvent("+", fn) and unsubscribes with "-". With that
            // call the receiver lands in slot 1, the operator in slot 2 and the handler in slot 3,
            // which is what _e_TouchAttackEvent reads.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "TouchAttackEvent", _e_TouchAttackEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "TouchMoveEvent", _e_TouchMoveEvent);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurrentCamera", _g_get_CurrentCamera);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurrentCamera", _s_set_CurrentCamera);
            
			Utils.EndObjectRegister(type, L, ot, null, null,
			    null, null, null);

		    // The class table is built separately from the object table; its last two counts match
		    // the single static getter and setter registered below.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 4, 1, 1);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "getFingerId", _m_getFingerId_xlua_st_);
            // UnitLayer and MapT4MLayer are stored in the class table as the plain values 10 and
            // 30 at registration time, so Lua reads these numbers directly without calling back
            // into C#.
            Utils.RegisterObject(L, ot, Utils.CLS_IDX, "UnitLayer", 10);
            Utils.RegisterObject(L, ot, Utils.CLS_IDX, "MapT4MLayer", 30);
            // instance is served through a static getter and setter rather than a stored value, so
            // Lua sees the current TouchAttack.instance, including assignments made later on the
            // C# side.
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "instance", _g_get_instance);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "instance", _s_set_instance);
            
			Utils.EndClassRegister(type, L, ot);
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            try {
                ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                // One stack slot means the constructor call carried no arguments beyond the slot
                // xLua supplies first; any other count falls through to the invalid-arguments
                // error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    TouchAttack gen_ret = new TouchAttack();
                    ot.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to TouchAttack constructor!");
            
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RegisterHandlerLua(IntPtr L)
        {
            try {
                ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the receiver and is cast straight to TouchAttack, so a call on some
                // other object throws here or in the call below, and the catch reports it as a Lua
                // error.
                TouchAttack gen_to_be_invoked = (TouchAttack)ot.FastGetCSObj(L, 1);
                LuaTable _curLuaTable = (LuaTable)ot.GetObject(L, 2, typeof(LuaTable));
                // Slots 3 and 4 are read as strings and passed, together with the table from slot
                // 2, in the order obj:RegisterHandlerLua(tbl, down, move) supplies them.
                string _MouseDown = LuaAPI.lua_tostring(L, 3);
                string _MouseMove = LuaAPI.lua_tostring(L, 4);
                
                gen_to_be_invoked.RegisterHandlerLua( _curLuaTable, _MouseDown, _MouseMove );
				
				
				
				return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IsUIRaycast(IntPtr L)
        {
            try {
                ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TouchAttack gen_to_be_invoked = (TouchAttack)ot.FastGetCSObj(L, 1);
                UnityEngine.Vector3 _pos;ot.Get(L, 2, out _pos);
                
                    var gen_ret = gen_to_be_invoked.IsUIRaycast( _pos );
                    // The boolean is the only value handed back, hence the return of 1.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ResetJoystickPosition(IntPtr L)
        {
            try {
                ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TouchAttack gen_to_be_invoked = (TouchAttack)ot.FastGetCSObj(L, 1);
                UnityEngine.Vector3 _pos;ot.Get(L, 2, out _pos);
                
                // ResetJoystickPosition returns nothing, so nothing is pushed and the wrapper
                // returns 0.
                gen_to_be_invoked.ResetJoystickPosition( _pos );
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_getFingerId_xlua_st_(IntPtr L)
        {
            try {
                
			    // getFingerId is static and registered in the class table, so no receiver or
			    // argument is read from the stack; Lua calls it as TouchAttack.getFingerId().
			    int gen_ret = TouchAttack.getFingerId(  );
                LuaAPI.xlua_pushinteger(L, gen_ret);
                
                
                
                return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_instance(IntPtr L)
        {
            try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                ot.Push(L, TouchAttack.instance);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // This return sits after the try block and is reached only when Push succeeded; an
            // exception leaves through the catch instead.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_CurrentCamera(IntPtr L)
        {
            try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TouchAttack gen_to_be_invoked = (TouchAttack)ot.FastGetCSObj(L, 1);
                ot.Push(L, gen_to_be_invoked.CurrentCamera);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_instance(IntPtr L)
        {
		    try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                // A static setter has no receiver, so the new value is in slot 1. The instance
                // setter for CurrentCamera differs: slot 1 holds the object and the value sits in
                // slot 2.
                TouchAttack.instance = (TouchAttack)ot.GetObject(L, 1, typeof(TouchAttack));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_CurrentCamera(IntPtr L)
        {
		    try {
			    ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                TouchAttack gen_to_be_invoked = (TouchAttack)ot.FastGetCSObj(L, 1);
                    gen_to_be_invoked.CurrentCamera = (UnityEngine.Camera)ot.GetObject(L, 2, typeof(UnityEngine.Camera));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _e_TouchAttackEvent(IntPtr L)
        {
		    try {
                ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                TouchAttack gen_to_be_invoked = (TouchAttack)ot.FastGetCSObj(L, 1);
                // The slot 3 delegate is fetched and checked before the argument count, so a
                // missing or unconvertible handler reports the "#3 need" error even when the count
                // or operator is also wrong.
                TouchAttack.TouchAttackEventHandler gen_delegate = ot.GetDelegate<TouchAttack.TouchAttackEventHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need TouchAttack.TouchAttackEventHandler!");
                }
            
                // Only a three-slot call with "+" or "-" in slot 2 changes the event. Any other
                // count or operator string skips both branches and ends at the error after the
                // try.
                if(gen_param_count == 3)
                {
                    if (LuaAPI.xlua_is_eq_str(L, 2, "+")) {
                        
                        gen_to_be_invoked.TouchAttackEvent += gen_delegate;
                        return 0;
                    }
                    
                    if (LuaAPI.xlua_is_eq_str(L, 2, "-")) {
                        
                        gen_to_be_invoked.TouchAttackEvent -= gen_delegate;
                        return 0;
                    }
                    
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
						
			// Reached when the count or operator did not match; the error call's result is not
			// returned, and the wrapper returns 0 instead.
			LuaAPI.luaL_error(L, "invalid arguments to TouchAttack.TouchAttackEvent!");
            return 0;
        }
                
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _e_TouchMoveEvent(IntPtr L)
        {
		    try {
                ObjectTranslator ot = ObjectTranslatorPool.Instance.Find(L);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                TouchAttack gen_to_be_invoked = (TouchAttack)ot.FastGetCSObj(L, 1);
                // Same flow as _e_TouchAttackEvent, with TouchMoveEventHandler as the delegate
                // type required in slot 3.
                TouchAttack.TouchMoveEventHandler gen_delegate = ot.GetDelegate<TouchAttack.TouchMoveEventHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need TouchAttack.TouchMoveEventHandler!");
                }
            
                if(gen_param_count == 3)
                {
                    if (LuaAPI.xlua_is_eq_str(L, 2, "+")) {
                        
                        gen_to_be_invoked.TouchMoveEvent += gen_delegate;
                        return 0;
                    }
                    
                    if (LuaAPI.xlua_is_eq_str(L, 2, "-")) {
                        
                        gen_to_be_invoked.TouchMoveEvent -= gen_delegate;
                        return 0;
                    }
                    
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
						
			LuaAPI.luaL_error(L, "invalid arguments to TouchAttack.TouchMoveEvent!");
            return 0;
        }
    }
}
