using System;

// The host's part: does what Unity would for one start class (see README).
public static class Program
{
    public static int Main(string[] args)
    {
        string mode = args.Length > 0 ? args[0] : "";
        string[] rest = args.Length > 0 ? args[1..] : args;
        switch (mode)
        {
            case "game": return GameMode.Run(rest);
            case "viewer": return ViewerMode.Run(rest);
            default:
                Console.Error.WriteLine("usage: game <main.lua> | viewer [button names...]");
                return 2;
        }
    }
}
