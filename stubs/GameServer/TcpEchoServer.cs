// Stand-in for the game's socket server (not the real server): echoes every byte it receives.
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    public class TcpEchoServer : ServerBase
    {
        public TcpEchoServer(int port) : base(port)
        {
        }

        protected override async Task Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            byte[] buf = new byte[4096];
            int n;
            while ((n = await stream.ReadAsync(buf, 0, buf.Length)) > 0)
                await stream.WriteAsync(buf, 0, n);
        }
    }
}
