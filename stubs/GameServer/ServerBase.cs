// Stand-in for the game's servers (not the real servers): shared accept loop of the loopback servers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// Listens on 127.0.0.1 (port 0 = any free port) and hands each accepted client to Serve;
    /// Dispose stops listening and closes every open connection.
    /// </summary>
    public abstract class ServerBase : IDisposable
    {
        readonly TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();
        volatile bool stopped;

        protected ServerBase(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public int Port { get; }

        async Task AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Track(client);
                _ = Task.Run(async () =>
                {
                    try
                    {
                        await Serve(client);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        client.Close();
                        lock (clients)
                            clients.Remove(client);
                    }
                });
            }
        }

        protected void Track(TcpClient client)
        {
            lock (clients)
            {
                if (stopped)
                    client.Close();
                else
                    clients.Add(client);
            }
        }

        protected abstract Task Serve(TcpClient client);

        public void Dispose()
        {
            stopped = true;
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient c in clients)
                    c.Close();
                clients.Clear();
            }
        }
    }
}
