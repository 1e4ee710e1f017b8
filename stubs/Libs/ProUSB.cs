// Stand-in for the maker's USB library (JALBETIX.IO.USB.ProUSB). The "USB cable" is a TCP connection
// to the stand-in radio at 127.0.0.1 and the port in the environment variable RADIO_PORT; each message
// on it is prefixed by its length (uint32, little-endian). The device is the one whose DeviceID is
// LOOPBACK-RADIO, and it is found when that port answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace JALBETIX.IO.USB
{
    public class ProUSB
    {
        private const string LoopbackDeviceId = "LOOPBACK-RADIO";
        private const string PortVariable = "RADIO_PORT";

        private readonly int timeout;
        private readonly Queue<byte[]> messages = new Queue<byte[]>();
        private int headOffset;
        private TcpClient client;
        private NetworkStream stream;

        /// <param name="hwnd">Window for device notices; a cable has none.</param>
        /// <param name="device">The device to open.</param>
        /// <param name="timeout">Milliseconds to wait for the device and for each read.</param>
        /// <param name="pipe">Not used by the cable.</param>
        /// <param name="overlapped">Not used by the cable.</param>
        public ProUSB(IntPtr hwnd, DeviceInfo device, int timeout, int pipe, bool overlapped)
        {
            this.timeout = timeout;
            int port;
            if (device == null || device.DeviceID != LoopbackDeviceId
                || !int.TryParse(Environment.GetEnvironmentVariable(PortVariable), out port) || port <= 0 || port > 65535)
            {
                return;
            }
            TcpClient candidate = new TcpClient();
            try
            {
                IAsyncResult connecting = candidate.BeginConnect(IPAddress.Loopback, port, null, null);
                if (connecting.AsyncWaitHandle.WaitOne(timeout))
                {
                    candidate.EndConnect(connecting);
                    candidate.NoDelay = true;
                    this.client = candidate;
                    this.stream = candidate.GetStream();
                    Thread reader = new Thread(this.ReadMessages);
                    reader.IsBackground = true;
                    reader.Start();
                    return;
                }
            }
            catch (SocketException)
            {
            }
            candidate.Close();
        }

        /// <summary>True when the device is open.</summary>
        public static bool Validation(ProUSB usb)
        {
            return usb != null && usb.client != null;
        }

        /// <summary>Sends data as one message.</summary>
        public bool Transmit(byte[] data)
        {
            NetworkStream current = this.stream;
            if (current == null)
            {
                return false;
            }
            byte[] message = new byte[data.Length + 4];
            BitConverter.GetBytes(data.Length).CopyTo(message, 0);
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(message, 0, 4);
            }
            data.CopyTo(message, 4);
            try
            {
                lock (current)
                {
                    current.Write(message, 0, message.Length);
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                this.Close();
                return false;
            }
        }

        /// <summary>The next message (or what is left of it), waiting at most the time-out.</summary>
        public bool Receive(ref byte[] data)
        {
            lock (this.messages)
            {
                if (!this.WaitForInput())
                {
                    return false;
                }
                byte[] head = this.messages.Dequeue();
                data = new byte[head.Length - this.headOffset];
                Array.Copy(head, this.headOffset, data, 0, data.Length);
                this.headOffset = 0;
                return true;
            }
        }

        /// <summary>Exactly length bytes of the input, across messages, waiting at most the time-out.</summary>
        public bool Receive(ref byte[] data, int length)
        {
            byte[] result = new byte[length];
            int filled = 0;
            lock (this.messages)
            {
                while (filled < length)
                {
                    if (!this.WaitForInput())
                    {
                        return false;
                    }
                    byte[] head = this.messages.Peek();
                    int count = Math.Min(head.Length - this.headOffset, length - filled);
                    Array.Copy(head, this.headOffset, result, filled, count);
                    filled += count;
                    this.headOffset += count;
                    if (this.headOffset == head.Length)
                    {
                        this.messages.Dequeue();
                        this.headOffset = 0;
                    }
                }
            }
            data = result;
            return true;
        }

        /// <summary>Drops all input not read yet.</summary>
        public void ResetPipe()
        {
            lock (this.messages)
            {
                this.messages.Clear();
                this.headOffset = 0;
            }
        }

        public void Close()
        {
            TcpClient current = this.client;
            this.client = null;
            this.stream = null;
            if (current != null)
            {
                current.Close();
            }
            lock (this.messages)
            {
                Monitor.PulseAll(this.messages);
            }
        }

        /// <summary>Called holding the queue's lock: waits for a message while the device is open.</summary>
        private bool WaitForInput()
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(this.timeout);
            while (this.messages.Count == 0)
            {
                TimeSpan left = deadline - DateTime.UtcNow;
                if (this.client == null || left <= TimeSpan.Zero)
                {
                    return false;
                }
                Monitor.Wait(this.messages, left);
            }
            return true;
        }

        private void ReadMessages()
        {
            NetworkStream input = this.stream;
            try
            {
                byte[] prefix = new byte[4];
                while (ReadExactly(input, prefix))
                {
                    if (!BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(prefix);
                    }
                    byte[] message = new byte[BitConverter.ToUInt32(prefix, 0)];
                    if (!ReadExactly(input, message))
                    {
                        break;
                    }
                    lock (this.messages)
                    {
                        this.messages.Enqueue(message);
                        Monitor.PulseAll(this.messages);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }
            if (this.stream == input)
            {
                this.Close();
            }
        }

        private static bool ReadExactly(NetworkStream input, byte[] buffer)
        {
            int filled = 0;
            while (filled < buffer.Length)
            {
                int read = input.Read(buffer, filled, buffer.Length - filled);
                if (read == 0)
                {
                    return false;
                }
                filled += read;
            }
            return true;
        }
    }
}
