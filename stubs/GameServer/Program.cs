// Stand-in for the game's servers (not the real servers): starts the HTTP echo, TCP echo and CONNECT proxy servers on loopback.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        // Usage: GameServer <httpPort> <tcpPort> <proxyPort>   (0 = any free port; runs until Ctrl+C)
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: GameServer <httpPort> <tcpPort> <proxyPort>   (0 = any free port)");
                return 2;
            }
            using (var http = new HttpEchoServer(int.Parse(args[0])))
            using (var tcp = new TcpEchoServer(int.Parse(args[1])))
            using (var proxy = new ConnectProxyServer(int.Parse(args[2])))
            {
                Console.WriteLine("http 127.0.0.1:" + http.Port);
                Console.WriteLine("tcp 127.0.0.1:" + tcp.Port);
                Console.WriteLine("proxy 127.0.0.1:" + proxy.Port);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
