using System;
using UnityEngine;
using UnityEngine.StandIn;

// `game <main.lua>`: the scene BY_GameMain needs, an in-process HTTP echo server whose URL Lua
// reads as SERVER_URL, and frames until Lua sets the global GAME_QUIT or the time limit passes.
// The scene also holds a joystick, a touch-attack input with its camera and a ground box on the
// terrain layer; a scripted press-drag-release on each side of the screen feeds them.
public static class GameMode
{
    const float TimeLimit = 30f;

    public static int Run(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: game <main.lua>");
            return 2;
        }
        using (var server = new GameServer.HttpEchoServer(0))
        {
            LuaManager.luaEnv.Global.Set("SERVER_URL", "http://127.0.0.1:" + server.Port + "/");

            var camera = new GameObject("Camera").AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            var ground = new GameObject("Ground");
            ground.layer = TouchAttack.MapT4MLayer;
            ground.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            new GameObject("Joystick").AddComponent<CNJoystick>();
            new GameObject("TouchAttack").AddComponent<TouchAttack>().CurrentCamera = camera;

            var main = new GameObject("GameMain").AddComponent<BY_GameMain>();
            main.luaPath = args[0];

            Gesture(new Vector3(200, 200, 0), new Vector3(260, 200, 0));
            Gesture(new Vector3(900, 400, 0), new Vector3(950, 380, 0));
            bool quit = Player.RunUntil(() => LuaManager.luaEnv.Global.Get<bool>("GAME_QUIT"), TimeLimit);
            Player.Quit();
            Console.WriteLine(quit ? "game: Lua asked to quit" : "game: time limit reached");
            return quit ? 0 : 1;
        }
    }

    // Press at from, drag to to over a few frames, release.
    static void Gesture(Vector3 from, Vector3 to)
    {
        InputState.mousePosition = from;
        InputState.SetMouseButton(0, true);
        for (int i = 0; i <= 4; i++)
        {
            Player.Step(1 / 30f);
            InputState.mousePosition = from + (to - from) * (i / 4f);
        }
        Player.Step(1 / 30f);
        InputState.SetMouseButton(0, false);
        Player.Step(1 / 30f);
    }
}
