/*
 * Exposes CNJoystick to Lua through xLua. __Register fills the lookup tables for instance and
 * class members, and each private static callback reads its arguments off the Lua stack, forwards
 * them to the matching CNJoystick member, and pushes any result back. Instance callbacks take the
 * joystick object at stack index 1 and read their arguments from index 2 on, while static
 * callbacks start at index 1. Every callback returns how many values it pushed and turns a C#
 * exception into a Lua error that carries the exception text. Lua code can only reach these names
 * after __Register has run for its state.
 */
using System;
using UnityEngine;
using XLua;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no state of its own; all data lives on the CNJoystick instances or its static members,
    /// and these callbacks only translate between the Lua stack and those members.
    /// </summary>
    public class CNJoystickWrap
    {
		public CNJoystickWrap()
		{
		}
		/// <summary>
		/// Builds the instance tables (methods, getters, setters) and the class table (constructor,
		/// static methods, static getters and setters) for the given Lua state. The order matters:
		/// the object registration must be closed by EndObjectRegister before BeginClassRegister
		/// starts, because each Begin call leaves its own tables on the stack at the negative
		/// indices used below.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			// Translators are looked up per Lua state, so the same callback works for any state
			// that has a translator in the pool.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Type type = typeof(CNJoystick);
			// The 9, 9 and 8 passed here match the number of methods, getters and setters
			// registered below; adding or removing a registration means changing these counts to
			// match.
			Utils.BeginObjectRegister(type, L, translator, 0, 9, 9, 8, -1);
			// Index -3 is the instance method table. Each name here is what Lua code calls with
			// colon syntax, for example joystick:setDisappear(true).
			Utils.RegisterFunc(L, -3, "setDisappear", CNJoystickWrap._m_setDisappear);
			Utils.RegisterFunc(L, -3, "RegisterHandlerLua", CNJoystickWrap._m_RegisterHandlerLua);
			Utils.RegisterFunc(L, -3, "RegisterKeyHandlerLua", CNJoystickWrap._m_RegisterKeyHandlerLua);
			Utils.RegisterFunc(L, -3, "TouchPress", CNJoystickWrap._m_TouchPress);
			Utils.RegisterFunc(L, -3, "CheckTouch", CNJoystickWrap._m_CheckTouch);
			Utils.RegisterFunc(L, -3, "ResetJoystickPosition", CNJoystickWrap._m_ResetJoystickPosition);
			Utils.RegisterFunc(L, -3, "IsTouchJoystick", CNJoystickWrap._m_IsTouchJoystick);
			// Both events go into the method table, not the getter table. From Lua they are called
			// like methods, with "+" or "-" and a handler.
			Utils.RegisterFunc(L, -3, "JoystickMovedEvent", CNJoystickWrap._e_JoystickMovedEvent);
			Utils.RegisterFunc(L, -3, "JoystickKeyEvent", CNJoystickWrap._e_JoystickKeyEvent);
			// Index -2 is the instance getter table, read when Lua indexes a field such as
			// joystick.CurrentCamera.
			Utils.RegisterFunc(L, -2, "CurrentCamera", CNJoystickWrap._g_get_CurrentCamera);
			Utils.RegisterFunc(L, -2, "IsTweaking", CNJoystickWrap._g_get_IsTweaking);
			Utils.RegisterFunc(L, -2, "TouchHoldTime", CNJoystickWrap._g_get_TouchHoldTime);
			Utils.RegisterFunc(L, -2, "isResetPos", CNJoystickWrap._g_get_isResetPos);
			Utils.RegisterFunc(L, -2, "isDisappear", CNJoystickWrap._g_get_isDisappear);
			Utils.RegisterFunc(L, -2, "remoteTesting", CNJoystickWrap._g_get_remoteTesting);
			Utils.RegisterFunc(L, -2, "tapZone", CNJoystickWrap._g_get_tapZone);
			Utils.RegisterFunc(L, -2, "joystickBaseTransform", CNJoystickWrap._g_get_joystickBaseTransform);
			Utils.RegisterFunc(L, -2, "joystickTransform", CNJoystickWrap._g_get_joystickTransform);
			// Index -1 is the instance setter table. IsTweaking has a getter but no setter here,
			// which is why there are 9 getters and only 8 setters.
			Utils.RegisterFunc(L, -1, "CurrentCamera", CNJoystickWrap._s_set_CurrentCamera);
			Utils.RegisterFunc(L, -1, "TouchHoldTime", CNJoystickWrap._s_set_TouchHoldTime);
			Utils.RegisterFunc(L, -1, "isResetPos", CNJoystickWrap._s_set_isResetPos);
			Utils.RegisterFunc(L, -1, "isDisappear", CNJoystickWrap._s_set_isDisappear);
			Utils.RegisterFunc(L, -1, "remoteTesting", CNJoystickWrap._s_set_remoteTesting);
			Utils.RegisterFunc(L, -1, "tapZone", CNJoystickWrap._s_set_tapZone);
			Utils.RegisterFunc(L, -1, "joystickBaseTransform", CNJoystickWrap._s_set_joystickBaseTransform);
			Utils.RegisterFunc(L, -1, "joystickTransform", CNJoystickWrap._s_set_joystickTransform);
			// Passes null for every optional hook, so instances get only the tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
			// __CreateInstance becomes the constructor that runs when Lua calls the class table.
			// The last two counts match the three static getters and three static setters
			// registered below.
			Utils.BeginClassRegister(type, L, CNJoystickWrap.__CreateInstance, 5, 3, 3);
			// Index -4 is the class function table. The C# callbacks carry an _xlua_st_ suffix,
			// but Lua sees the plain member names, for example CNJoystick.getPosition(cam, x, y,
			// z).
			Utils.RegisterFunc(L, -4, "getPosition", CNJoystickWrap._m_getPosition_xlua_st_);
			Utils.RegisterFunc(L, -4, "getFingerId", CNJoystickWrap._m_getFingerId_xlua_st_);
			Utils.RegisterFunc(L, -4, "isJoystickTweaking", CNJoystickWrap._m_isJoystickTweaking_xlua_st_);
			Utils.RegisterFunc(L, -4, "getGameObject", CNJoystickWrap._m_getGameObject_xlua_st_);
			// The static getters and setters below reach CNJoystick's static members. Reading or
			// assigning CNJoystick.instance from Lua therefore changes one value shared by all Lua
			// and C# callers.
			Utils.RegisterFunc(L, -2, "instance", CNJoystickWrap._g_get_instance);
			Utils.RegisterFunc(L, -2, "TouchMoveDis", CNJoystickWrap._g_get_TouchMoveDis);
			Utils.RegisterFunc(L, -2, "isOpen", CNJoystickWrap._g_get_isOpen);
			Utils.RegisterFunc(L, -1, "instance", CNJoystickWrap._s_set_instance);
			Utils.RegisterFunc(L, -1, "TouchMoveDis", CNJoystickWrap._s_set_TouchMoveDis);
			Utils.RegisterFunc(L, -1, "isOpen", CNJoystickWrap._s_set_isOpen);
			Utils.EndClassRegister(type, L, translator);
		}
		/// <summary>
		/// Constructor used when Lua calls CNJoystick(). Lua's __call passes the class table itself
		/// as the first argument, so a stack top of exactly 1 means no constructor arguments were
		/// given.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int __CreateInstance(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				if (LuaDLL.Lua.lua_gettop(L) == 1)
				{
					CNJoystick o = new CNJoystick();
					// Pushes the new object and reports one return value. Any other argument count
					// ends in a Lua error instead of a guessed overload.
					objectTranslator.Push(L, o);
					result = 1;
				}
				else
				{
					result = LuaDLL.Lua.luaL_error(L, "invalid arguments to CNJoystick constructor!");
				}
			}
			catch (Exception e)
			{
				// Catching here keeps the C# exception from escaping through the native callback;
				// Lua receives it as an error message that includes the exception text.
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Handles joystick:setDisappear(flag). The flag follows Lua truthiness: nil and false give
		/// false, and any other value, including 0, gives true.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_setDisappear(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				bool iDisappear = LuaDLL.Lua.lua_toboolean(L, 2);
				cNJoystick.setDisappear(iDisappear);
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Handles joystick:RegisterHandlerLua(tbl, key). The table at index 2 and the string at
		/// index 3 go to CNJoystick unchanged; nothing is returned to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_RegisterHandlerLua(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				// The cast throws if the argument cannot be turned into a LuaTable. The exception
				// is caught below and reported as a Lua error.
				LuaTable table = (LuaTable)objectTranslator.GetObject(L, 2, typeof(LuaTable));
				string key = LuaDLL.Lua.lua_tostring(L, 3);
				cNJoystick.RegisterHandlerLua(table, key);
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Same argument layout as RegisterHandlerLua (table at 2, key string at 3), forwarded to
		/// RegisterKeyHandlerLua instead.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_RegisterKeyHandlerLua(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				LuaTable table = (LuaTable)objectTranslator.GetObject(L, 2, typeof(LuaTable));
				string key = LuaDLL.Lua.lua_tostring(L, 3);
				cNJoystick.RegisterKeyHandlerLua(table, key);
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Static, so there is no object at index 1: the camera is at 1 and the three coordinates
		/// at 2 to 4. The coordinates arrive as Lua numbers (doubles) and are narrowed to float, so
		/// 0.1 becomes the nearest float to 0.1.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_getPosition_xlua_st_(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				Camera camera = (Camera)objectTranslator.GetObject(L, 1, typeof(Camera));
				// A missing or non-numeric coordinate reads as 0 under lua_tonumber, so
				// getPosition(cam, 10) is treated as (10, 0, 0) rather than raising an error.
				float x = (float)LuaDLL.Lua.lua_tonumber(L, 2);
				float y = (float)LuaDLL.Lua.lua_tonumber(L, 3);
				float z = (float)LuaDLL.Lua.lua_tonumber(L, 4);
				Vector3 position = CNJoystick.getPosition(camera, x, y, z);
				// The resulting Vector3 goes back through the translator's Vector3-specific push,
				// giving one return value.
				objectTranslator.PushUnityEngineVector3(L, position);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Handles joystick:TouchPress() with no arguments and no return values.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_TouchPress(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.TouchPress();
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Handles joystick:CheckTouch(v). The Vector3 at index 2 is read through the translator,
		/// and the boolean result is pushed as the single return value.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_CheckTouch(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				Vector3 v;
				objectTranslator.Get(L, 2, out v);
				bool b = cNJoystick.CheckTouch(v);
				LuaDLL.Lua.lua_pushboolean(L, b);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_ResetJoystickPosition(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.ResetJoystickPosition();
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Same layout as CheckTouch: a Vector3 at index 2 and one boolean returned, here from
		/// IsTouchJoystick.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_IsTouchJoystick(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				Vector3 v;
				objectTranslator.Get(L, 2, out v);
				bool b = cNJoystick.IsTouchJoystick(v);
				LuaDLL.Lua.lua_pushboolean(L, b);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Static and argument-free: the stack is never read, and the finger id is pushed as a Lua
		/// integer.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_getFingerId_xlua_st_(IntPtr L)
		{
			int result;
			try
			{
				int fingerId = CNJoystick.getFingerId();
				LuaDLL.Lua.xlua_pushinteger(L, fingerId);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Static and argument-free; pushes the boolean from isJoystickTweaking.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_isJoystickTweaking_xlua_st_(IntPtr L)
		{
			int result;
			try
			{
				bool b = CNJoystick.isJoystickTweaking();
				LuaDLL.Lua.lua_pushboolean(L, b);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Static and argument-free. The GameObject is pushed through the translator, so Lua gets a
		/// reference to that object.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _m_getGameObject_xlua_st_(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				GameObject gameObject = CNJoystick.getGameObject();
				objectTranslator.Push(L, gameObject);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return result;
		}
		/// <summary>
		/// Getters follow one pattern: object at index 1, push the value, return 1. An exception
		/// returns early from the catch with the error result, so the count of 1 is only reached on
		/// success.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_CurrentCamera(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				objectTranslator.Push(L, cNJoystick.CurrentCamera);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_IsTweaking(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.Lua.lua_pushboolean(L, cNJoystick.IsTweaking);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		/// <summary>
		/// Static getter: no object is read from the stack, and the shared CNJoystick.instance is
		/// pushed as is.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_instance(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				objectTranslator.Push(L, CNJoystick.instance);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		/// <summary>
		/// TouchHoldTime is pushed as a Lua number, so a float such as 0.5f reads in Lua as 0.5.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_TouchHoldTime(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.Lua.lua_pushnumber(L, cNJoystick.TouchHoldTime);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		/// <summary>
		/// Static int getter; the value reaches Lua as an integer.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_TouchMoveDis(IntPtr L)
		{
			int result;
			try
			{
				LuaDLL.Lua.xlua_pushinteger(L, CNJoystick.TouchMoveDis);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_isResetPos(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.Lua.lua_pushboolean(L, cNJoystick.isResetPos);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_isDisappear(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.Lua.lua_pushboolean(L, cNJoystick.isDisappear);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		/// <summary>
		/// Static boolean getter; reads no arguments.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_isOpen(IntPtr L)
		{
			int result;
			try
			{
				LuaDLL.Lua.lua_pushboolean(L, CNJoystick.isOpen);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_remoteTesting(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.Lua.lua_pushboolean(L, cNJoystick.remoteTesting);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		/// <summary>
		/// tapZone is a Rect and goes through the translator's generic push.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_tapZone(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				objectTranslator.Push(L, cNJoystick.tapZone);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_joystickBaseTransform(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				objectTranslator.Push(L, cNJoystick.joystickBaseTransform);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _g_get_joystickTransform(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				objectTranslator.Push(L, cNJoystick.joystickTransform);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 1;
			return result;
		}
		/// <summary>
		/// Setters follow one pattern: object at index 1, new value at index 2, no return values.
		/// The Camera cast throws for a value of another type, which becomes a Lua error.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_CurrentCamera(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.CurrentCamera = (Camera)objectTranslator.GetObject(L, 2, typeof(Camera));
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		/// <summary>
		/// Static setter: no object occupies the stack, so the new value is read from index 1. It
		/// replaces the shared instance for all callers.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_instance(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick.instance = (CNJoystick)objectTranslator.GetObject(L, 1, typeof(CNJoystick));
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		/// <summary>
		/// The Lua number is narrowed from double to float on assignment, so precision beyond float
		/// is dropped.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_TouchHoldTime(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.TouchHoldTime = (float)LuaDLL.Lua.lua_tonumber(L, 2);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		/// <summary>
		/// Static int setter reading the value from index 1. The Lua value is converted with
		/// xlua_tointeger, so Lua should pass an integer.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_TouchMoveDis(IntPtr L)
		{
			int result;
			try
			{
				CNJoystick.TouchMoveDis = LuaDLL.Lua.xlua_tointeger(L, 1);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		/// <summary>
		/// Uses Lua truthiness: assigning nil gives false, and assigning 0 gives true.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_isResetPos(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.isResetPos = LuaDLL.Lua.lua_toboolean(L, 2);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_isDisappear(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.isDisappear = LuaDLL.Lua.lua_toboolean(L, 2);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		/// <summary>
		/// Static boolean setter; the value is at index 1 because no object comes first.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_isOpen(IntPtr L)
		{
			int result;
			try
			{
				CNJoystick.isOpen = LuaDLL.Lua.lua_toboolean(L, 1);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_remoteTesting(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.remoteTesting = LuaDLL.Lua.lua_toboolean(L, 2);
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		/// <summary>
		/// The Rect is read into a local first and then assigned, since the translator fills an out
		/// parameter.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_tapZone(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				Rect tapZone;
				objectTranslator.Get<Rect>(L, 2, out tapZone);
				cNJoystick.tapZone = tapZone;
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_joystickBaseTransform(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.joystickBaseTransform = (Transform)objectTranslator.GetObject(L, 2, typeof(Transform));
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _s_set_joystickTransform(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				cNJoystick.joystickTransform = (Transform)objectTranslator.GetObject(L, 2, typeof(Transform));
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			result = 0;
			return result;
		}
		/// <summary>
		/// Adds or removes a move handler, called from Lua as joystick:JoystickMovedEvent("+", fn)
		/// or ("-", fn). Index 1 is the object, 2 the operator string and 3 the handler, which is
		/// converted to a JoystickMoveEventHandler delegate.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _e_JoystickMovedEvent(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				int num = LuaDLL.Lua.lua_gettop(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				CNJoystick.JoystickMoveEventHandler joystickMoveEventHandler = objectTranslator.GetDelegate<CNJoystick.JoystickMoveEventHandler>(L, 3);
				// The handler is checked before the argument count, so a missing or unconvertible
				// third argument always gets this specific message.
				if (joystickMoveEventHandler == null)
				{
					result = LuaDLL.Lua.luaL_error(L, "#3 need CNJoystick.JoystickMoveEventHandler!");
					return result;
				}
				// Only an exact count of three arguments with "+" or "-" leads to a change. For
				// example ("*", fn), or an extra fourth argument, falls through to the
				// invalid-arguments error below.
				if (num == 3)
				{
					if (LuaDLL.Lua.xlua_is_eq_str(L, 2, "+"))
					{
						cNJoystick.JoystickMovedEvent += joystickMoveEventHandler;
						result = 0;
						return result;
					}
					if (LuaDLL.Lua.xlua_is_eq_str(L, 2, "-"))
					{
						cNJoystick.JoystickMovedEvent -= joystickMoveEventHandler;
						result = 0;
						return result;
					}
				}
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			// Reached only when no branch above returned, that is, on a wrong argument count or an
			// operator other than "+" or "-".
			LuaDLL.Lua.luaL_error(L, "invalid arguments to CNJoystick.JoystickMovedEvent!");
			result = 0;
			return result;
		}
		/// <summary>
		/// Same protocol as JoystickMovedEvent: object, "+" or "-", then a handler converted to
		/// JoystickKeyEventHandler, subscribed to or removed from JoystickKeyEvent.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		private static int _e_JoystickKeyEvent(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				int num = LuaDLL.Lua.lua_gettop(L);
				CNJoystick cNJoystick = (CNJoystick)objectTranslator.FastGetCSObj(L, 1);
				CNJoystick.JoystickKeyEventHandler joystickKeyEventHandler = objectTranslator.GetDelegate<CNJoystick.JoystickKeyEventHandler>(L, 3);
				if (joystickKeyEventHandler == null)
				{
					result = LuaDLL.Lua.luaL_error(L, "#3 need CNJoystick.JoystickKeyEventHandler!");
					return result;
				}
				// As with the move event, an exact count of three and a "+" or "-" operator are
				// both required; anything else falls through to the error below.
				if (num == 3)
				{
					if (LuaDLL.Lua.xlua_is_eq_str(L, 2, "+"))
					{
						cNJoystick.JoystickKeyEvent += joystickKeyEventHandler;
						result = 0;
						return result;
					}
					if (LuaDLL.Lua.xlua_is_eq_str(L, 2, "-"))
					{
						cNJoystick.JoystickKeyEvent -= joystickKeyEventHandler;
						result = 0;
						return result;
					}
				}
			}
			catch (Exception e)
			{
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			LuaDLL.Lua.luaL_error(L, "invalid arguments to CNJoystick.JoystickKeyEvent!");
			result = 0;
			return result;
		}
	}
}
