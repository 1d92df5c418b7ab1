/*
 * Exposes the static tweening helpers of DoTweenTools to Lua through xLua. __Register builds the
 * class table. Each _m_*_xlua_st_ callback reads its arguments off the Lua stack, calls the
 * matching DoTweenTools method and pushes any result back. Most entries choose an overload by
 * exact argument count and per-slot type tests, trying the longest signature first and raising a
 * Lua error when none fits. Objects cross the boundary through the ObjectTranslator found for the
 * calling Lua state, so a Tweener, Sequence or AnimationCurve pushed by one entry can be handed
 * back to another, such as SeAppendTw, KillTweener or DOCurve, and every callback turns a C#
 * exception into a Lua error.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

using System;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and no fields; the per-state data they need comes from
    /// ObjectTranslatorPool, keyed by the Lua state pointer each callback receives.
    /// </summary>
    public class DoTweenToolsWrap
    {
        /// <summary>
        /// Publishes DoTweenTools to the given Lua state. The object side is opened and closed with
        /// zero counts and null callbacks, so Lua instances of DoTweenTools get no methods, fields
        /// or properties through this wrapper; everything useful is on the static class table.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator belongs to this Lua state; each callback below repeats the lookup
			// from its own L, so the wrapper keeps no per-state reference of its own.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(DoTweenTools);
			// Begin and End for the object side must stay paired around any instance
			// registrations; nothing sits between them here.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			
			
			
			// All five callback slots are null, so the instance metatable gets no custom indexer,
			// new-indexer or other hooks from this type.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Opens the static side and installs __CreateInstance as the constructor callback;
		    // every RegisterFunc below has to run before EndClassRegister closes the table.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 15, 0, 0);
			// Each string is the key Lua code uses on the class table, so renaming one changes the
			// Lua-visible API even though DoTweenTools itself is untouched.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DOLocalMove", _m_DOLocalMove_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DOMove", _m_DOMove_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DOScale", _m_DOScale_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DORotation", _m_DORotation_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DOShakePosition", _m_DOShakePosition_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DOSpriteFade", _m_DOSpriteFade_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DOColor", _m_DOColor_xlua_st_);
			// Tof and Toi are the two entries whose first argument is not a target object; they
			// take numeric endpoints, a duration and an optional onChange function.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "Tof", _m_Tof_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "Toi", _m_Toi_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DOCurve", _m_DOCurve_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateAnimationCurve", _m_CreateAnimationCurve_xlua_st_);
			// CreateSequence and SeAppendTw work as a pair: the Sequence the first pushes is the
			// type the second expects in its first slot.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateSequence", _m_CreateSequence_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SeAppendTw", _m_SeAppendTw_xlua_st_);
			// KillTweener takes the same Tweener type that the DO entries, Tof and Toi push back
			// to Lua.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "KillTweener", _m_KillTweener_xlua_st_);
            
			// Closes the static table; from here on the constructor and the fourteen functions
			// registered above can be reached from Lua.
			Utils.EndClassRegister(type, L, translator);
        }
        
		/// <summary>
		/// The attribute marks the static method as a native-callable Lua C function, which AOT
		/// builds such as IL2CPP need for the function pointer handed to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            // Only the translator lookup and construction run inside the try; a thrown exception
            // becomes a Lua error instead of unwinding into native Lua code.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a Lua stack holding exactly one value builds an instance; with any other
                // count control leaves the try and reaches the constructor error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    DoTweenTools gen_ret = new DoTweenTools();
                    // Pushing hands the new object to the translator, which gives Lua a reference
                    // to it; the return value of 1 tells Lua that one result sits on the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // luaL_error raises a Lua error and does not return normally; the return only
                // satisfies the C# signature. Concatenating the exception calls its ToString, so
                // the Lua message carries the exception type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the stack count is not one, so the Lua caller sees a plain argument
            // error rather than a C# exception.
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools constructor!");
            
        }
        
        
        /// <summary>
        /// Single-signature entry for DoTweenTools.DOLocalMove. It reads ten fixed slots with no
        /// count or type checks: target GameObject, end Vector3, duration, completion function,
        /// completion data, three integers, a boolean and a speed number, in that order.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DOLocalMove_xlua_st_(RealStatePtr L)
        {
            // The whole read-and-call sequence is wrapped so that a failed conversion or a throw
            // inside DOLocalMove both surface in Lua as an error.
            try {
                
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    
                        // The translator converts slot 1 and the result is cast to GameObject; a
                        // converted object of another type would make the cast throw, which the
                        // catch below turns into a Lua error.
                        UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                        // Vector3 is a value type, so it is read through the translator's
                        // out-parameter Get into a local rather than through GetObject and a cast.
                        UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                        // lua_tonumber yields a double that is narrowed to float; for a slot
                        // holding no number, or no value at all, it yields 0, so a missing
                        // duration arrives as 0.
                        float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                        LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                        object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                        // Slots 6 to 8 are read as integers with no range check; what each value
                        // selects is decided inside DoTweenTools.DOLocalMove.
                        int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                        int _LoopType = LuaAPI.xlua_tointeger(L, 7);
                        int _Loop = LuaAPI.xlua_tointeger(L, 8);
                        // lua_toboolean follows Lua truthiness: only nil and false give false, so
                        // an omitted slot 9 gives false while any number, even 0, gives true.
                        bool _playerCtr = LuaAPI.lua_toboolean(L, 9);
                        float _speed = (float)LuaAPI.lua_tonumber(L, 10);
                        
                        // The returned Tweener is what Lua later passes to SeAppendTw or
                        // KillTweener.
                        DG.Tweening.Tweener gen_ret = DoTweenTools.DOLocalMove( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod, _LoopType, _Loop, _playerCtr, _speed );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Any failure while converting slots or inside DOLocalMove lands here; this entry
                // has no invalid-arguments fallback because it never rejects a call by its shape.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same ten-slot layout and conversions as DOLocalMove; only the DoTweenTools method that
        /// receives the values differs.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DOMove_xlua_st_(RealStatePtr L)
        {
            try {
                
                {
                    // The translator is fetched inside the try, so even a failed lookup is
                    // reported to Lua as an error.
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    
                        UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                        UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                        float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                        // Slot 4 is converted to a LuaFunction with no nil-or-function test first;
                        // the conversion decides what an unexpected Lua type becomes.
                        LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                        object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                        int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                        int _LoopType = LuaAPI.xlua_tointeger(L, 7);
                        int _Loop = LuaAPI.xlua_tointeger(L, 8);
                        bool _playerCtr = LuaAPI.lua_toboolean(L, 9);
                        float _speed = (float)LuaAPI.lua_tonumber(L, 10);
                        
                        // One Tweener goes back to Lua, the same as from DOLocalMove.
                        DG.Tweening.Tweener gen_ret = DoTweenTools.DOMove( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod, _LoopType, _Loop, _playerCtr, _speed );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads the same ten slots as DOMove; the Vector3 in slot 2 becomes DOScale's end value.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DOScale_xlua_st_(RealStatePtr L)
        {
            try {
                
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    
                        UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                        UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                        float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                        LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                        object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                        int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                        int _LoopType = LuaAPI.xlua_tointeger(L, 7);
                        int _Loop = LuaAPI.xlua_tointeger(L, 8);
                        bool _playerCtr = LuaAPI.lua_toboolean(L, 9);
                        // The speed in slot 10 is narrowed from double to float, so a Lua value
                        // such as 0.1 arrives as the nearest float rather than the exact double.
                        float _speed = (float)LuaAPI.lua_tonumber(L, 10);
                        
                        // DOScale's result is pushed unchanged; there is no count test, so a short
                        // Lua call still reaches this line with default-converted values.
                        DG.Tweening.Tweener gen_ret = DoTweenTools.DOScale( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod, _LoopType, _Loop, _playerCtr, _speed );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Overloaded entry that tries signatures from eleven arguments down to three and takes the
        /// first whose count matches exactly and whose slots have the expected Lua types. For
        /// example, DORotation(go, v, 0.5) has three stack values, fails every count test above and
        /// lands in the last branch. Passing a table as the fourth argument fails the four-argument
        /// branch's nil-or-function test, so that call ends in the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DORotation_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
            
                // lua_gettop gives the number of arguments Lua passed; each branch compares it
                // first, and the && chain short-circuits, so the type probes never look at slots
                // that were not supplied.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 4 may be nil or a function and slot 5 passes Assignable<object>, so the
                // completion callback and its data are the loosest tests; slot 9 must be a real
                // boolean, not just a truthy value.
                if(gen_param_count == 11&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 7);
                    int _Loop = LuaAPI.xlua_tointeger(L, 8);
                    bool _playerCtr = LuaAPI.lua_toboolean(L, 9);
                    float _speed = (float)LuaAPI.lua_tonumber(L, 10);
                    // Only the eleven-argument form reads slot 11 as the integer _xyz; what it
                    // selects is decided inside DoTweenTools.DORotation.
                    int _xyz = LuaAPI.xlua_tointeger(L, 11);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod, _LoopType, _Loop, _playerCtr, _speed, _xyz );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Ten arguments match the eleven-argument form minus slot 11, so the C# call omits
                // its last parameter and the method's declared default applies.
                if(gen_param_count == 10&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 7);
                    int _Loop = LuaAPI.xlua_tointeger(L, 8);
                    bool _playerCtr = LuaAPI.lua_toboolean(L, 9);
                    float _speed = (float)LuaAPI.lua_tonumber(L, 10);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod, _LoopType, _Loop, _playerCtr, _speed );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // From nine arguments down to four, each branch drops one more trailing parameter
                // and lets the C# method's defaults fill the rest.
                if(gen_param_count == 9&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 7);
                    int _Loop = LuaAPI.xlua_tointeger(L, 8);
                    bool _playerCtr = LuaAPI.lua_toboolean(L, 9);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod, _LoopType, _Loop, _playerCtr );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Eight arguments end at the loop count in slot 8; the boolean and speed come from
                // DORotation's defaults.
                if(gen_param_count == 8&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 7);
                    int _Loop = LuaAPI.xlua_tointeger(L, 8);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod, _LoopType, _Loop );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 7&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 7);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod, _LoopType );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Six arguments stop after the integer in slot 6, so both later integers, the
                // boolean and the speed are defaulted.
                if(gen_param_count == 6&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData, _RemoveMod );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // With five arguments slot 5 only has to pass Assignable<object>, so any Lua value
                // can serve as the completion data.
                if(gen_param_count == 5&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, _OnCompelete, _OnCompeleteData );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // With four arguments slot 4 still accepts nil, so a Lua call may spell out an
                // empty callback slot and still match this branch.
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, _OnCompelete );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // The three-argument form needs only target, end value and a numeric duration.
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 _endVal;translator.Get(L, 2, out _endVal);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    // Explicit nulls are passed for the callback and its data instead of relying
                    // on C# defaults for those two parameters.
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DORotation( _trans, _endVal, _duration, null, null );
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                // A C# exception from any branch is reported as a Lua error carrying the full
                // exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no branch matched; any count above eleven or below three always
            // ends here, as does a matching count with a mistyped slot.
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools.DORotation!");
        }
        
        /// <summary>
        /// Overloaded like DORotation but with its own slot order: duration sits in slot 2 right
        /// after the GameObject, the callback and data follow in 3 and 4, and the speed in 5 comes
        /// before the integer in 6, the boolean in 7 and the strength in 8. Arguments written in
        /// DORotation's order do not fit here.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DOShakePosition_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // All eight tests must pass; slot 7 must hold a real boolean, so passing 1 there
                // fails this branch and, with no other eight-argument branch, the call errors.
                if(gen_param_count == 8&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    float _duration = (float)LuaAPI.lua_tonumber(L, 2);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 3, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 4, typeof(object));
                    float _speed = (float)LuaAPI.lua_tonumber(L, 5);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    bool _playerCtr = LuaAPI.lua_toboolean(L, 7);
                    // Only the eight-argument form supplies the strength, narrowed from double to
                    // float like the other numbers.
                    float _strength = (float)LuaAPI.lua_tonumber(L, 8);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOShakePosition( _trans, _duration, _OnCompelete, _OnCompeleteData, _speed, _RemoveMod, _playerCtr, _strength );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Seven arguments drop the strength, leaving it to DOShakePosition's default.
                if(gen_param_count == 7&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    float _duration = (float)LuaAPI.lua_tonumber(L, 2);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 3, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 4, typeof(object));
                    float _speed = (float)LuaAPI.lua_tonumber(L, 5);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    bool _playerCtr = LuaAPI.lua_toboolean(L, 7);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOShakePosition( _trans, _duration, _OnCompelete, _OnCompeleteData, _speed, _RemoveMod, _playerCtr );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Six arguments end at the integer in slot 6; the boolean and strength take their
                // defaults.
                if(gen_param_count == 6&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    float _duration = (float)LuaAPI.lua_tonumber(L, 2);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 3, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 4, typeof(object));
                    float _speed = (float)LuaAPI.lua_tonumber(L, 5);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 6);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOShakePosition( _trans, _duration, _OnCompelete, _OnCompeleteData, _speed, _RemoveMod );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Five arguments add the speed in slot 5 after the callback and data.
                if(gen_param_count == 5&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    float _duration = (float)LuaAPI.lua_tonumber(L, 2);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 3, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 4, typeof(object));
                    float _speed = (float)LuaAPI.lua_tonumber(L, 5);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOShakePosition( _trans, _duration, _OnCompelete, _OnCompeleteData, _speed );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Four arguments stop after the completion data in slot 4.
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 4)) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    float _duration = (float)LuaAPI.lua_tonumber(L, 2);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 3, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 4, typeof(object));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOShakePosition( _trans, _duration, _OnCompelete, _OnCompeleteData );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Three arguments carry a callback or nil in slot 3, and null is passed explicitly
                // as the completion data.
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TFUNCTION)) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    float _duration = (float)LuaAPI.lua_tonumber(L, 2);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 3, typeof(LuaFunction));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOShakePosition( _trans, _duration, _OnCompelete, null );
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                // Two arguments, target and duration, are the minimum; both callback parameters
                // are passed as null.
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    float _duration = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOShakePosition( _trans, _duration, null, null );
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Raised when the count is outside two to eight or some slot fails its type test.
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools.DOShakePosition!");
        }
        
        /// <summary>
        /// Tweens a UISprite: slot 1 must be assignable to UISprite, slot 2 holds the target value
        /// and slot 3 the duration, both numbers. An optional callback, completion data, a boolean
        /// in slot 6 and a delay in slot 7 may follow, and the forms are tried from seven arguments
        /// down to three.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DOSpriteFade_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Because the boolean in slot 6 comes before the delay in slot 7, a delay can only
                // be given together with the boolean.
                if(gen_param_count == 7&& translator.Assignable<UISprite>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER) 
                {
                    UISprite _trans = (UISprite)translator.GetObject(L, 1, typeof(UISprite));
                    float _targetValue = (float)LuaAPI.lua_tonumber(L, 2);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    bool _playerCrl = LuaAPI.lua_toboolean(L, 6);
                    // The delay is narrowed from double to float like the target value and
                    // duration.
                    float _delay = (float)LuaAPI.lua_tonumber(L, 7);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOSpriteFade( _trans, _targetValue, _duration, _OnCompelete, _OnCompeleteData, _playerCrl, _delay );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Six arguments omit the delay, so DOSpriteFade's default delay applies.
                if(gen_param_count == 6&& translator.Assignable<UISprite>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UISprite _trans = (UISprite)translator.GetObject(L, 1, typeof(UISprite));
                    float _targetValue = (float)LuaAPI.lua_tonumber(L, 2);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    bool _playerCrl = LuaAPI.lua_toboolean(L, 6);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOSpriteFade( _trans, _targetValue, _duration, _OnCompelete, _OnCompeleteData, _playerCrl );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 5&& translator.Assignable<UISprite>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)) 
                {
                    UISprite _trans = (UISprite)translator.GetObject(L, 1, typeof(UISprite));
                    float _targetValue = (float)LuaAPI.lua_tonumber(L, 2);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOSpriteFade( _trans, _targetValue, _duration, _OnCompelete, _OnCompeleteData );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Four arguments end with a callback slot that may be nil.
                if(gen_param_count == 4&& translator.Assignable<UISprite>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)) 
                {
                    UISprite _trans = (UISprite)translator.GetObject(L, 1, typeof(UISprite));
                    float _targetValue = (float)LuaAPI.lua_tonumber(L, 2);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOSpriteFade( _trans, _targetValue, _duration, _OnCompelete );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 3&& translator.Assignable<UISprite>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    UISprite _trans = (UISprite)translator.GetObject(L, 1, typeof(UISprite));
                    float _targetValue = (float)LuaAPI.lua_tonumber(L, 2);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    // The three-argument branch passes null for the callback and leaves any later
                    // parameters to DOSpriteFade's defaults.
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOSpriteFade( _trans, _targetValue, _duration, null );
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Any other argument count, or a slot of the wrong Lua type, ends in this error.
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools.DOSpriteFade!");
        }
        
        /// <summary>
        /// Tweens a Material toward a Color, with the same optional tail as DOSpriteFade: callback,
        /// completion data, a boolean and a delay, accepted at counts from seven down to three.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DOColor_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The Color in slot 2 is tested with Assignable<Color> and then read by value
                // through the out-parameter Get, like the Vector3 values elsewhere.
                if(gen_param_count == 7&& translator.Assignable<UnityEngine.Material>(L, 1)&& translator.Assignable<UnityEngine.Color>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.Material _trans = (UnityEngine.Material)translator.GetObject(L, 1, typeof(UnityEngine.Material));
                    UnityEngine.Color _targetValue;translator.Get(L, 2, out _targetValue);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    bool _playerCrl = LuaAPI.lua_toboolean(L, 6);
                    float _delay = (float)LuaAPI.lua_tonumber(L, 7);
                    
                    // The seven-argument form is the only one that passes the delay through.
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOColor( _trans, _targetValue, _duration, _OnCompelete, _OnCompeleteData, _playerCrl, _delay );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 6&& translator.Assignable<UnityEngine.Material>(L, 1)&& translator.Assignable<UnityEngine.Color>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Material _trans = (UnityEngine.Material)translator.GetObject(L, 1, typeof(UnityEngine.Material));
                    UnityEngine.Color _targetValue;translator.Get(L, 2, out _targetValue);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    bool _playerCrl = LuaAPI.lua_toboolean(L, 6);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOColor( _trans, _targetValue, _duration, _OnCompelete, _OnCompeleteData, _playerCrl );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 5&& translator.Assignable<UnityEngine.Material>(L, 1)&& translator.Assignable<UnityEngine.Color>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 5)) 
                {
                    UnityEngine.Material _trans = (UnityEngine.Material)translator.GetObject(L, 1, typeof(UnityEngine.Material));
                    UnityEngine.Color _targetValue;translator.Get(L, 2, out _targetValue);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 5, typeof(object));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOColor( _trans, _targetValue, _duration, _OnCompelete, _OnCompeleteData );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Material>(L, 1)&& translator.Assignable<UnityEngine.Color>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)) 
                {
                    UnityEngine.Material _trans = (UnityEngine.Material)translator.GetObject(L, 1, typeof(UnityEngine.Material));
                    UnityEngine.Color _targetValue;translator.Get(L, 2, out _targetValue);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOColor( _trans, _targetValue, _duration, _OnCompelete );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Material>(L, 1)&& translator.Assignable<UnityEngine.Color>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.Material _trans = (UnityEngine.Material)translator.GetObject(L, 1, typeof(UnityEngine.Material));
                    UnityEngine.Color _targetValue;translator.Get(L, 2, out _targetValue);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    // Unlike DOSpriteFade's three-argument branch, this one passes no explicit
                    // null and leaves the callback to DOColor's own default.
                    DG.Tweening.Tweener gen_ret = DoTweenTools.DOColor( _trans, _targetValue, _duration );
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for counts outside three to seven or a slot that fails its type test.
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools.DOColor!");
        }
        
        /// <summary>
        /// Tweens a float from slot 1 to slot 2 over the duration in slot 3, with an optional
        /// onChange function in slot 4 (nil allowed) and a repeat count in slot 5; three to five
        /// arguments are accepted.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Tof_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 5&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) 
                {
                    // Both endpoints are narrowed from Lua's double to float before the call.
                    float from = (float)LuaAPI.lua_tonumber(L, 1);
                    float to = (float)LuaAPI.lua_tonumber(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction onChange = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    // RepeatTimer is read as an integer with no range check; its meaning lives in
                    // DoTweenTools.Tof.
                    int RepeatTimer = LuaAPI.xlua_tointeger(L, 5);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.Tof( from, to, duration, onChange, RepeatTimer );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Four arguments leave RepeatTimer to Tof's default.
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)) 
                {
                    float from = (float)LuaAPI.lua_tonumber(L, 1);
                    float to = (float)LuaAPI.lua_tonumber(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction onChange = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.Tof( from, to, duration, onChange );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // The minimal form requires three numbers and nothing else.
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    float from = (float)LuaAPI.lua_tonumber(L, 1);
                    float to = (float)LuaAPI.lua_tonumber(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.Tof( from, to, duration );
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools.Tof!");
        }
        
        /// <summary>
        /// Integer counterpart of Tof: same slot layout and type tests, but the endpoints in slots
        /// 1 and 2 are read as integers while the duration stays a float.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Toi_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 5&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) 
                {
                    // The type test only asks for a Lua number, so a fractional value passes it;
                    // how xlua_tointeger converts such a value decides the endpoint.
                    int from = LuaAPI.xlua_tointeger(L, 1);
                    int to = LuaAPI.xlua_tointeger(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction onChange = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    int RepeatTimer = LuaAPI.xlua_tointeger(L, 5);
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.Toi( from, to, duration, onChange, RepeatTimer );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TFUNCTION)) 
                {
                    int from = LuaAPI.xlua_tointeger(L, 1);
                    int to = LuaAPI.xlua_tointeger(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    LuaFunction onChange = (LuaFunction)translator.GetObject(L, 4, typeof(LuaFunction));
                    
                    DG.Tweening.Tweener gen_ret = DoTweenTools.Toi( from, to, duration, onChange );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    int from = LuaAPI.xlua_tointeger(L, 1);
                    int to = LuaAPI.xlua_tointeger(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    // The three-argument form passes no callback, leaving onChange and the repeat
                    // count to Toi's defaults.
                    DG.Tweening.Tweener gen_ret = DoTweenTools.Toi( from, to, duration );
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools.Toi!");
        }
        
        /// <summary>
        /// The widest entry. A GameObject, four Vector3 values (start, max, end, offset), a
        /// duration and two integers are required, and a callback, completion data, speed, loop
        /// count, boolean and AnimationCurve may follow, so counts run from eight to fourteen. Its
        /// declared result is CustomTweenCurve, not the Tweener the other DO entries return.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DOCurve_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 14 must be assignable to AnimationCurve, such as the curve that
                // CreateAnimationCurve pushes back to Lua.
                if(gen_param_count == 14&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& translator.Assignable<UnityEngine.Vector3>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 9) || LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 10)&& LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 12) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 13) == LuaTypes.LUA_TBOOLEAN&& translator.Assignable<UnityEngine.AnimationCurve>(L, 14)) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 startPos;translator.Get(L, 2, out startPos);
                    UnityEngine.Vector3 MaxPos;translator.Get(L, 3, out MaxPos);
                    UnityEngine.Vector3 endPos;translator.Get(L, 4, out endPos);
                    UnityEngine.Vector3 offset;translator.Get(L, 5, out offset);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 6);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 7);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 8);
                    // In this layout the callback comes in slot 9, after the two integer settings,
                    // whereas DORotation takes it in slot 4.
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 9, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 10, typeof(object));
                    float _speed = (float)LuaAPI.lua_tonumber(L, 11);
                    int _Loop = LuaAPI.xlua_tointeger(L, 12);
                    bool _playerControl = LuaAPI.lua_toboolean(L, 13);
                    UnityEngine.AnimationCurve _animationCurve = (UnityEngine.AnimationCurve)translator.GetObject(L, 14, typeof(UnityEngine.AnimationCurve));
                    
                    // Only this fourteen-argument branch forwards a custom AnimationCurve; shorter
                    // forms leave the curve to DOCurve's default.
                    CustomTweenCurve gen_ret = DoTweenTools.DOCurve( _trans, startPos, MaxPos, endPos, offset, _duration, _RemoveMod, _LoopType, _OnCompelete, _OnCompeleteData, _speed, _Loop, _playerControl, _animationCurve );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Thirteen arguments end with the boolean in slot 13.
                if(gen_param_count == 13&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& translator.Assignable<UnityEngine.Vector3>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 9) || LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 10)&& LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 12) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 13) == LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 startPos;translator.Get(L, 2, out startPos);
                    UnityEngine.Vector3 MaxPos;translator.Get(L, 3, out MaxPos);
                    UnityEngine.Vector3 endPos;translator.Get(L, 4, out endPos);
                    UnityEngine.Vector3 offset;translator.Get(L, 5, out offset);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 6);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 7);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 8);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 9, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 10, typeof(object));
                    float _speed = (float)LuaAPI.lua_tonumber(L, 11);
                    int _Loop = LuaAPI.xlua_tointeger(L, 12);
                    bool _playerControl = LuaAPI.lua_toboolean(L, 13);
                    
                    CustomTweenCurve gen_ret = DoTweenTools.DOCurve( _trans, startPos, MaxPos, endPos, offset, _duration, _RemoveMod, _LoopType, _OnCompelete, _OnCompeleteData, _speed, _Loop, _playerControl );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Twelve arguments end with the loop count in slot 12.
                if(gen_param_count == 12&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& translator.Assignable<UnityEngine.Vector3>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 9) || LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 10)&& LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 12) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 startPos;translator.Get(L, 2, out startPos);
                    UnityEngine.Vector3 MaxPos;translator.Get(L, 3, out MaxPos);
                    UnityEngine.Vector3 endPos;translator.Get(L, 4, out endPos);
                    UnityEngine.Vector3 offset;translator.Get(L, 5, out offset);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 6);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 7);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 8);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 9, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 10, typeof(object));
                    float _speed = (float)LuaAPI.lua_tonumber(L, 11);
                    int _Loop = LuaAPI.xlua_tointeger(L, 12);
                    
                    CustomTweenCurve gen_ret = DoTweenTools.DOCurve( _trans, startPos, MaxPos, endPos, offset, _duration, _RemoveMod, _LoopType, _OnCompelete, _OnCompeleteData, _speed, _Loop );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Eleven arguments end with the speed number in slot 11.
                if(gen_param_count == 11&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& translator.Assignable<UnityEngine.Vector3>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 9) || LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 10)&& LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 startPos;translator.Get(L, 2, out startPos);
                    UnityEngine.Vector3 MaxPos;translator.Get(L, 3, out MaxPos);
                    UnityEngine.Vector3 endPos;translator.Get(L, 4, out endPos);
                    UnityEngine.Vector3 offset;translator.Get(L, 5, out offset);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 6);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 7);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 8);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 9, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 10, typeof(object));
                    float _speed = (float)LuaAPI.lua_tonumber(L, 11);
                    
                    CustomTweenCurve gen_ret = DoTweenTools.DOCurve( _trans, startPos, MaxPos, endPos, offset, _duration, _RemoveMod, _LoopType, _OnCompelete, _OnCompeleteData, _speed );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 10&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& translator.Assignable<UnityEngine.Vector3>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 9) || LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TFUNCTION)&& translator.Assignable<object>(L, 10)) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 startPos;translator.Get(L, 2, out startPos);
                    UnityEngine.Vector3 MaxPos;translator.Get(L, 3, out MaxPos);
                    UnityEngine.Vector3 endPos;translator.Get(L, 4, out endPos);
                    UnityEngine.Vector3 offset;translator.Get(L, 5, out offset);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 6);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 7);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 8);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 9, typeof(LuaFunction));
                    object _OnCompeleteData = translator.GetObject(L, 10, typeof(object));
                    
                    CustomTweenCurve gen_ret = DoTweenTools.DOCurve( _trans, startPos, MaxPos, endPos, offset, _duration, _RemoveMod, _LoopType, _OnCompelete, _OnCompeleteData );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Nine arguments end with the callback slot, which may be nil.
                if(gen_param_count == 9&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& translator.Assignable<UnityEngine.Vector3>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 9) || LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TFUNCTION)) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 startPos;translator.Get(L, 2, out startPos);
                    UnityEngine.Vector3 MaxPos;translator.Get(L, 3, out MaxPos);
                    UnityEngine.Vector3 endPos;translator.Get(L, 4, out endPos);
                    UnityEngine.Vector3 offset;translator.Get(L, 5, out offset);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 6);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 7);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 8);
                    LuaFunction _OnCompelete = (LuaFunction)translator.GetObject(L, 9, typeof(LuaFunction));
                    
                    CustomTweenCurve gen_ret = DoTweenTools.DOCurve( _trans, startPos, MaxPos, endPos, offset, _duration, _RemoveMod, _LoopType, _OnCompelete );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Eight arguments are the minimum; the callback and everything after it fall back
                // to DOCurve's defaults.
                if(gen_param_count == 8&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& translator.Assignable<UnityEngine.Vector3>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.GameObject _trans = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    UnityEngine.Vector3 startPos;translator.Get(L, 2, out startPos);
                    UnityEngine.Vector3 MaxPos;translator.Get(L, 3, out MaxPos);
                    UnityEngine.Vector3 endPos;translator.Get(L, 4, out endPos);
                    UnityEngine.Vector3 offset;translator.Get(L, 5, out offset);
                    float _duration = (float)LuaAPI.lua_tonumber(L, 6);
                    int _RemoveMod = LuaAPI.xlua_tointeger(L, 7);
                    int _LoopType = LuaAPI.xlua_tointeger(L, 8);
                    
                    CustomTweenCurve gen_ret = DoTweenTools.DOCurve( _trans, startPos, MaxPos, endPos, offset, _duration, _RemoveMod, _LoopType );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for counts outside eight to fourteen or any slot of the wrong type.
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools.DOCurve!");
        }
        
        /// <summary>
        /// Builds an AnimationCurve from a key count in slot 1 and two to four float arrays: x and
        /// y are required, and the two rotation arrays are optional. The count and the array
        /// lengths are passed through unchecked, so DoTweenTools.CreateAnimationCurve receives them
        /// as given; for example CreateAnimationCurve(3, xs, ys) matches the three-argument branch.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CreateAnimationCurve_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Each array slot only has to pass the translator's Assignable<float[]> test, and
                // slot 1 must be a Lua number.
                if(gen_param_count == 5&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<float[]>(L, 2)&& translator.Assignable<float[]>(L, 3)&& translator.Assignable<float[]>(L, 4)&& translator.Assignable<float[]>(L, 5)) 
                {
                    // The key count is read as an integer with no range check.
                    int _keynum = LuaAPI.xlua_tointeger(L, 1);
                    float[] _x = (float[])translator.GetObject(L, 2, typeof(float[]));
                    float[] _y = (float[])translator.GetObject(L, 3, typeof(float[]));
                    float[] _rotationIn = (float[])translator.GetObject(L, 4, typeof(float[]));
                    float[] _rotationOut = (float[])translator.GetObject(L, 5, typeof(float[]));
                    
                    UnityEngine.AnimationCurve gen_ret = DoTweenTools.CreateAnimationCurve( _keynum, _x, _y, _rotationIn, _rotationOut );
                    // The curve pushed here is an object Lua can later pass as DOCurve's
                    // fourteenth argument.
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Four arguments omit the outgoing rotation array, which is then left to the C#
                // default.
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<float[]>(L, 2)&& translator.Assignable<float[]>(L, 3)&& translator.Assignable<float[]>(L, 4)) 
                {
                    int _keynum = LuaAPI.xlua_tointeger(L, 1);
                    float[] _x = (float[])translator.GetObject(L, 2, typeof(float[]));
                    float[] _y = (float[])translator.GetObject(L, 3, typeof(float[]));
                    float[] _rotationIn = (float[])translator.GetObject(L, 4, typeof(float[]));
                    
                    UnityEngine.AnimationCurve gen_ret = DoTweenTools.CreateAnimationCurve( _keynum, _x, _y, _rotationIn );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<float[]>(L, 2)&& translator.Assignable<float[]>(L, 3)) 
                {
                    int _keynum = LuaAPI.xlua_tointeger(L, 1);
                    float[] _x = (float[])translator.GetObject(L, 2, typeof(float[]));
                    float[] _y = (float[])translator.GetObject(L, 3, typeof(float[]));
                    
                    UnityEngine.AnimationCurve gen_ret = DoTweenTools.CreateAnimationCurve( _keynum, _x, _y );
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Fewer than three or more than five arguments, or a mistyped slot, end in this error.
            return LuaAPI.luaL_error(L, "invalid arguments to DoTweenTools.CreateAnimationCurve!");
        }
        
        /// <summary>
        /// Single-signature entry with no count or type checks: slot 1 is read as a LuaFunction,
        /// slot 2 as that function's parameter, slot 3 as an attach node of any type, and the
        /// resulting Sequence is pushed for later SeAppendTw calls.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CreateSequence_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is converted to a LuaFunction without first testing for nil or a
                // function; the translator's conversion decides what other Lua types become.
                LuaFunction pc = (LuaFunction)translator.GetObject(L, 1, typeof(LuaFunction));
                System.Object pCParam = translator.GetObject(L, 2, typeof(System.Object));
                object pAttachNode = translator.GetObject(L, 3, typeof(object));
                
                    // The Sequence goes back to Lua as a single result.
                    DG.Tweening.Sequence gen_ret = DoTweenTools.CreateSequence( pc, pCParam, pAttachNode );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Appends a Tweener to a Sequence through DoTweenTools.SeAppendTw: slot 1 takes a
        /// Sequence, as pushed by CreateSequence, and slot 2 a Tweener, as pushed by DOMove, Tof
        /// and the like.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SeAppendTw_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Both slots are read by type through the translator and cast with no prior
                // Assignable test, so a wrong value surfaces as an exception caught below.
                DG.Tweening.Sequence tq = (DG.Tweening.Sequence)translator.GetObject(L, 1, typeof(DG.Tweening.Sequence));
                DG.Tweening.Tweener t = (DG.Tweening.Tweener)translator.GetObject(L, 2, typeof(DG.Tweening.Tweener));
                
                DoTweenTools.SeAppendTw( tq, t );
                
                
                
                // Returns 0 because nothing is pushed; the Lua call yields no values.
                return 0;
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Passes the Tweener in slot 1 to DoTweenTools.KillTweener and pushes nothing back, so the
        /// Lua call yields no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_KillTweener_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DG.Tweening.Tweener _trans = (DG.Tweening.Tweener)translator.GetObject(L, 1, typeof(DG.Tweening.Tweener));
                
                DoTweenTools.KillTweener( _trans );
                
                
                
                return 0;
            }
            catch(System.Exception gen_e) {
                // An exception thrown while converting slot 1 or inside KillTweener reaches Lua as
                // an error with the full exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
