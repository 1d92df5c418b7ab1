// Stand-in for the game's HTTP server (not the real server): answers each request with its own body.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public class HttpEchoServer : ServerBase
    {
        public HttpEchoServer(int port) : base(port)
        {
        }

        protected override async Task Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            string head = await ReadHead(stream);
            int length = 0;
            foreach (string line in head.Split("\r\n"))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(line.Substring(colon + 1).Trim());
            }
            byte[] body = new byte[length];
            int got = 0;
            while (got < length)
            {
                int n = await stream.ReadAsync(body, got, length - got);
                if (n == 0)
                    throw new EndOfStreamException();
                got += n;
            }
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + length + "\r\nConnection: close\r\n\r\n");
            await stream.WriteAsync(answer, 0, answer.Length);
            await stream.WriteAsync(body, 0, length);
        }

        // Reads up to and including the blank line that ends the request head, one byte at a time.
        internal static async Task<string> ReadHead(NetworkStream stream)
        {
            var head = new StringBuilder();
            byte[] one = new byte[1];
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                if (await stream.ReadAsync(one, 0, 1) == 0)
                    throw new EndOfStreamException();
                head.Append((char)one[0]);
            }
            return head.ToString();
        }
    }
}
