// Stand-in for the game's HTTP proxy servers (not the real servers): answers CONNECT host:port and relays both ways.
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public class ConnectProxyServer : ServerBase
    {
        public ConnectProxyServer(int port) : base(port)
        {
        }

        protected override async Task Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            string head = await HttpEchoServer.ReadHead(stream);
            string[] request = head.Split("\r\n")[0].Split(' ');
            if (request.Length < 2 || request[0] != "CONNECT")
                return;
            int colon = request[1].LastIndexOf(':');
            var target = new TcpClient();
            Track(target);
            try
            {
                await target.ConnectAsync(request[1].Substring(0, colon).Trim('[', ']'), int.Parse(request[1].Substring(colon + 1)));
            }
            catch (SocketException)
            {
                byte[] fail = Encoding.ASCII.GetBytes("HTTP/1.0 502 Bad Gateway\r\n\r\n");
                await stream.WriteAsync(fail, 0, fail.Length);
                return;
            }
            byte[] ok = Encoding.ASCII.GetBytes("HTTP/1.0 200 Connection established\r\n\r\n");
            await stream.WriteAsync(ok, 0, ok.Length);
            NetworkStream remote = target.GetStream();
            await Task.WhenAny(stream.CopyToAsync(remote), remote.CopyToAsync(stream));
            target.Close();
        }
    }
}
