// Stand-in for the radio device: its TCP link on 127.0.0.1, each message prefixed by its uint32 LE length.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Radio
{
    /// <summary>
    /// Serves one RadioDevice over TCP; clients are accepted one after another, each until it disconnects.
    /// </summary>
    public class RadioServer : IDisposable
    {
        private readonly TcpListener listener;
        private Thread thread;
        private TcpClient client;

        public RadioDevice Device { get; }

        /// <summary>The port listened on (the free port chosen when 0 was given, once started).</summary>
        public int Port { get; private set; }

        public RadioServer(int port) : this(port, new RadioDevice())
        {
        }

        public RadioServer(int port, RadioDevice device)
        {
            this.Device = device;
            this.Port = port;
            this.listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void LoadImage(string path)
        {
            this.Device.LoadImage(path);
        }

        public void Start()
        {
            this.listener.Start();
            this.Port = ((IPEndPoint)this.listener.LocalEndpoint).Port;
            this.thread = new Thread(this.Serve) { IsBackground = true, Name = "Radio" };
            this.thread.Start();
        }

        public void Stop()
        {
            this.listener.Stop();
            TcpClient current = this.client;
            if (current != null)
            {
                current.Close();
            }
            if (this.thread != null)
            {
                this.thread.Join(2000);
            }
        }

        public void Dispose()
        {
            this.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient accepted;
                try
                {
                    accepted = this.listener.AcceptTcpClient();
                    this.client = accepted;
                }
                catch (SocketException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                try
                {
                    accepted.NoDelay = true;
                    NetworkStream stream = accepted.GetStream();
                    byte[] prefix;
                    while ((prefix = ReadExactly(stream, 4)) != null)
                    {
                        byte[] message = ReadExactly(stream, (int)BitConverter.ToUInt32(prefix, 0));
                        if (message == null)
                        {
                            break;
                        }
                        byte[] reply = this.Device.Handle(message);
                        if (reply != null)
                        {
                            byte[] framed = new byte[4 + reply.Length];
                            BitConverter.GetBytes((uint)reply.Length).CopyTo(framed, 0);
                            reply.CopyTo(framed, 4);
                            stream.Write(framed, 0, framed.Length);
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
                finally
                {
                    accepted.Close();
                    this.client = null;
                }
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }
    }
}
