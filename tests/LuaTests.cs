using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using XLua;
using Xunit;

// The Lua bridge (issue 3) and the joystick, touch attack and tween effect reached from Lua (issue 9).
public class LuaBridgeTests
{
    /// <summary>
    /// The environment is static and shared, so a global written by one test stays visible to later
    /// ones; tests therefore set their t_ globals to nil before relying on them.
    /// </summary>
    static LuaTable G => LuaManager.luaEnv.Global;
    /// <summary>
    /// Returns whatever the chunk returns, as object[]; the casts below show that Lua integers come
    /// back as long.
    /// </summary>
    static object[] Lua(string code) => LuaManager.luaEnv.DoString(code);

    // Press at from, drag through the midpoint to to, release: one frame each.
    static void Drag(Vector3 from, Vector3 to)
    {
        InputState.mousePosition = from;
        // The button goes down on the same frame as the first position, so handlers see the press
        // at from before any movement.
        InputState.SetMouseButton(0, true);
        Player.Step(1 / 30f);
        InputState.mousePosition = (from + to) * 0.5f;
        Player.Step(1 / 30f);
        InputState.mousePosition = to;
        Player.Step(1 / 30f);
        // Release gets a frame of its own, which is where handlers observe the stick returning to
        // zero.
        InputState.SetMouseButton(0, false);
        Player.Step(1 / 30f);
    }

    [Fact]
    public void GameMainRunsLuaFileAtStart()
    {
        UnityEngine.StandIn.Player.Reset();
        string path = Path.Combine(Path.GetTempPath(), "lua_bridge_start.lua");
        // The chunk concatenates a C# static string with a suffix, so the assertion proves the
        // file ran and that the CS namespace reached the static field.
        File.WriteAllText(path, "t_start = CS.MiniGame_MessageCenterManager.netMsgCenterKey_Socket_MainPort .. '/大厅'");
        // Cleared so that a value left by an earlier run cannot satisfy the later assertion.
        G.Set("t_start", (object)null);
        new GameObject("main").AddComponent<BY_GameMain>().luaPath = path;
        // Adding the component does not run the file; it only runs once the first frame is
        // stepped.
        Assert.Null(G.Get<string>("t_start"));
        Player.Step(1 / 30f);
        Assert.Equal("Socket_MainPort/大厅", G.Get<string>("t_start"));
    }

    [Fact]
    public void TofRunsLuaCallbackAsFramesPass()
    {
        UnityEngine.StandIn.Player.Reset();
        // Tweens from 0 to 10 over 0.2 s and appends every value it reports to t_tof.
        Lua("t_tof = {} CS.DoTweenTools.Tof(0, 10, 0.2, function(v) t_tof[#t_tof + 1] = v end)");
        // Eight 0.05 s frames give 0.4 s, twice the tween's length, so it must have finished.
        for (int i = 0; i < 8; i++)
        {
            Player.Step(0.05f);
        }
        object[] r = Lua("return #t_tof, t_tof[1], t_tof[#t_tof]");
        Assert.True((long)r[0] >= 3);
        // The first value must lie strictly between the ends, and the last must be exactly the end
        // value 10.
        Assert.InRange(Convert.ToDouble(r[1]), 0.1, 9.9);
        Assert.Equal(10.0, Convert.ToDouble(r[2]));
    }

    [Fact]
    public void MiniGameHttpReplyReachesLuaCallbackAndCCallLua()
    {
        UnityEngine.StandIn.Player.Reset();
        // Port 0 lets the OS choose a free port, which is then read back through server.Port.
        using var server = new GameServer.HttpEchoServer(0);
        G.Set("t_url", "http://127.0.0.1:" + server.Port + "/");
        // The reply callback builds "act:result:last four bytes". The echoed body ends in 'ping',
        // so bytes:sub(-4) isolates it whatever precedes it.
        Lua(@"t_reply, t_ccall = nil, nil
            function CCallLua(kind, open, err) t_ccall = kind .. ':' .. tostring(open) .. ':' .. tostring(err) end
            local M = CS.MiniGame_MessageCenterManager
            M.CreateMsgCenter_Http('lua_bridge', t_url, t_url)
            M.SendMsg_HttpByBytes('lua_bridge', 77, 'ping', function(act, result, text, bytes)
                t_reply = act .. ':' .. result .. ':' .. bytes:sub(-4)
            end, nil, true, true)");
        try
        {
            Assert.True(Player.RunUntil(() => G.Get<string>("t_reply") != null, 10));
            Assert.Equal("77:0:ping", G.Get<string>("t_reply"));
            // The reply also fires the global CCallLua hook with kind 1, open false and a nil
            // error.
            Assert.Equal("1:false:nil", G.Get<string>("t_ccall"));
        }
        finally
        {
            // Cleared so that later tests that reach CCallLua do not write into this test's
            // globals.
            Lua("CCallLua = nil");
        }
    }

    [Fact]
    public void NonFunctionCCallLuaDoesNothingAndLeavesTheStackAsItWas()
    {
        // Wraps the environment's raw state pointer so the Lua stack depth can be read directly.
        var l = KeraLua.Lua.FromIntPtr(LuaManager.luaEnv.L);
        int top = l.GetTop();
        Lua("CCallLua = 42");
        try
        {
            // With CCallLua bound to a number, the call must neither raise nor leave anything
            // pushed on the stack.
            Call_CLua.CCallLua(1, false, null);
            Assert.Equal(top, l.GetTop());
        }
        finally
        {
            Lua("CCallLua = nil");
        }
    }

    [Fact]
    public void FuncSetterGivesDelegateReturningLuaResult()
    {
        UnityEngine.StandIn.Player.Reset();
        MiniGame_MessageCenterManager.callback_result_LB = null;
        // Assigns a Lua function to a C# static Func field. Bytes 104 and 105 arrive in Lua as the
        // string "hi", and the return value is o == 5.
        Lua("CS.MiniGame_MessageCenterManager.callback_result_LB = function(o, b) t_cb = b return o == 5 end");
        Func<object, byte[], bool> cb = MiniGame_MessageCenterManager.callback_result_LB;
        Assert.True(cb(5, new byte[] { 104, 105 }));
        Assert.Equal("hi", G.Get<string>("t_cb"));
        Assert.False(cb(6, new byte[0]));
        // Reset so that no later code calls into a Lua function through this field.
        MiniGame_MessageCenterManager.callback_result_LB = null;
    }

    [Fact]
    public void WrapperErrorsReachLuaAsCatchableErrors()
    {
        UnityEngine.StandIn.Player.Reset();
        // Each pcall must return false with a message instead of aborting the chunk; the trailing
        // 'after' proves that execution continued past all three.
        object[] r = Lua(@"
            local ok1, e1 = pcall(CS.TweenEffect.DOShakeScale, nil, 1, 1, nil, false, 0)
            local ok2, e2 = pcall(CS.DoTweenTools.Tof, 1)
            local joy = CS.CNJoystick()
            local ok3, e3 = pcall(joy.JoystickMovedEvent, joy, '*', function() end)
            return ok1, e1, ok2, e2, ok3, e3, 'after'");
        Assert.False((bool)r[0]);
        Assert.Contains("c# exception:System.NullReferenceException", (string)r[1]);
        Assert.False((bool)r[2]);
        Assert.Contains("invalid arguments to DoTweenTools.Tof", (string)r[3]);
        Assert.False((bool)r[4]);
        // The first argument of JoystickMovedEvent accepts '+' and '-' (used below); '*' is
        // rejected as invalid arguments.
        Assert.Contains("invalid arguments to CNJoystick.JoystickMovedEvent", (string)r[5]);
        Assert.Equal("after", r[6]);
    }

    [Fact]
    public void JoystickDragReachesLuaHandlerAndEvent()
    {
        UnityEngine.StandIn.Player.Reset();
        new GameObject("joy").AddComponent<CNJoystick>();
        // Lua handlers are registered as a table plus method names. t_f goes into the C# event
        // through '+', and t_ev counts its calls.
        Lua(@"t_moves, t_keys, t_ev = {}, {}, 0
            local h = {}
            function h:Move(d) t_moves[#t_moves + 1] = d.x end
            function h:Key(k) t_keys[#t_keys + 1] = k end
            t_f = function(d) t_ev = t_ev + 1 end
            local joy = CS.CNJoystick.instance
            joy:RegisterHandlerLua(h, 'Move')
            joy:RegisterKeyHandlerLua(h, 'Key')
            joy:JoystickMovedEvent('+', t_f)");
        // A 100-pixel drag to the right across four frames.
        Drag(new Vector3(100, 100, 0), new Vector3(200, 100, 0));
        // Move reports 0.5 at the midpoint, 1.0 at the end and 0.0 on release. Key reports 1 on
        // press and 0 on release, and the event fires three times.
        Assert.Equal("0.5 1.0 0.0 | 1 0 | 3", (string)Lua(
            "return ('%.1f %.1f %.1f | %d %d | %d'):format(t_moves[1], t_moves[2], t_moves[3], t_keys[1], t_keys[2], t_ev)")[0]);
        Assert.False(CNJoystick.isJoystickTweaking());

        // The same Lua function gives an equal delegate, so '-' removes what '+' added.
        Lua("CS.CNJoystick.instance:JoystickMovedEvent('-', t_f)");
        Drag(new Vector3(100, 100, 0), new Vector3(150, 100, 0));
        // After '-', the event count stays at 3 while the Move handler still adds three more
        // entries, for 6 in all.
        Assert.Equal(3L, G.Get<long>("t_ev"));
        Assert.Equal(6L, Lua("return #t_moves")[0]);
    }

    [Fact]
    public void TouchAttackPressOutsideJoystickReachesLuaFunctions()
    {
        UnityEngine.StandIn.Player.Reset();
        var cam = new GameObject("cam").AddComponent<Camera>();
        // The camera sits 10 units back on z, facing the ground box centred at the origin.
        cam.transform.position = new Vector3(0, 0, -10);
        var ground = new GameObject("ground");
        // Only colliders on this layer are treated as ground by TouchAttack.
        ground.layer = TouchAttack.MapT4MLayer;
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        new GameObject("joy").AddComponent<CNJoystick>();
        new GameObject("touch").AddComponent<TouchAttack>();
        G.Set("t_cam", cam);
        Lua(@"t_down, t_drag = nil, nil
            local h = {}
            function h:Down(p) t_down = ('%.1f %.1f %.1f'):format(p.x, p.y, p.z) end
            function h:Drag(d) t_drag = d.x end
            CS.CNJoystick.instance.tapZone = {x = 0, y = 0, width = 320, height = 720}
            local ta = CS.TouchAttack.instance
            ta.CurrentCamera = t_cam
            ta:RegisterHandlerLua(h, 'Down', 'Drag')");
        // A press at x = 100 falls inside the joystick's tap zone, so TouchAttack must not report
        // it.
        Drag(new Vector3(100, 360, 0), new Vector3(160, 360, 0));
        Assert.Null(G.Get<string>("t_down"));
        Drag(new Vector3(640, 360, 0), new Vector3(700, 360, 0));
        // A press at the screen centre casts a ray that hits the front face of the 1-unit-deep box
        // at z = -0.5. The drag handler receives the 60-pixel screen move.
        Assert.Equal("0.0 0.0 -0.5", G.Get<string>("t_down"));
        Assert.Equal(60.0, G.Get<double>("t_drag"));
    }

    [Fact]
    public void ShakeScaleCompletesIntoLuaCallback()
    {
        UnityEngine.StandIn.Player.Reset();
        var go = new GameObject("shaken");
        G.Set("t_go", go);
        // Shakes over 0.5 s; the fourth argument is the completion callback, which records the
        // object's name.
        Lua("t_done = nil CS.TweenEffect.DOShakeScale(t_go, 0.5, 10, function(g) t_done = g.name end, true, 90)");
        Player.Step(0.1f);
        Player.Step(0.1f);
        // After 0.2 s the shake is running, so the scale differs from one and completion has not
        // fired.
        Assert.NotEqual(Vector3.one, go.transform.localScale);
        Assert.Null(G.Get<string>("t_done"));
        for (int i = 0; i < 6; i++)
        {
            Player.Step(0.1f);
        }
        // After 0.8 s in total the tween has completed, called back with the shaken object, and
        // restored the scale to one.
        Assert.Equal("shaken", G.Get<string>("t_done"));
        Assert.Equal(Vector3.one, go.transform.localScale);
    }
}
