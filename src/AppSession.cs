using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using JALBETIX.IO.USB;

/// <summary>
/// The program's one link to the radio: the USB device (through ProUSB) or a TCP connection, with one
/// request frame and one reply at a time. On TCP each message is prefixed by its length (uint32,
/// little-endian), as on the USB cable. Subscribers hear the state at once and on every change, each on
/// the thread it subscribed from; a connect's callback hears that connect's outcome.
/// </summary>
public static class AppSession
{
    public delegate void StartCallback(InterfaceType type, bool connected);

    private sealed class Listener
    {
        public StartCallback Callback;
        public SynchronizationContext Context;
    }

    private const int ReplyTimeOut = 3000;
    private const int ConnectTimeOut = 3000;

    private static readonly object sync = new object();
    private static readonly List<Listener> subscribers = new List<Listener>();
    private static readonly Queue<byte[]> tcpReplies = new Queue<byte[]>();
    private static InterfaceType interfaceType;
    private static ProUSB usbDevice;
    private static TcpClient tcpClient;
    private static byte[] receivedData;

    /// <summary>The last reply, the whole frame as received; null when Receive got none.</summary>
    public static byte[] ReceivedData
    {
        get { return receivedData; }
    }

    public static InterfaceType GetInterfaceType()
    {
        return interfaceType;
    }

    public static bool IsConnected()
    {
        return interfaceType != InterfaceType.None;
    }

    /// <summary>The open USB device, or null when the link is not USB.</summary>
    public static ProUSB GetUsbDevice()
    {
        lock (sync)
        {
            return interfaceType == InterfaceType.USB ? usbDevice : null;
        }
    }

    /// <summary>
    /// Opens the USB device unless a link is open already, then tells callback (when given) the
    /// outcome: the open link, or USB not connected.
    /// </summary>
    public static void ConnectUsb(StartCallback callback)
    {
        if (!IsConnected())
        {
            ProUSB usb;
            if (DeviceProtocol.TryOpenDevice(IntPtr.Zero, out usb))
            {
                Attach(InterfaceType.USB, usb, null);
            }
        }
        Report(callback, SynchronizationContext.Current, IsConnected() ? interfaceType : InterfaceType.USB, IsConnected());
    }

    /// <summary>
    /// Connects to ip:port in the background unless a link is open already; callback hears the outcome
    /// on this thread.
    /// </summary>
    public static void ConnectTcp(StartCallback callback, string ip, ushort port)
    {
        SynchronizationContext context = SynchronizationContext.Current;
        if (IsConnected())
        {
            Report(callback, context, interfaceType, true);
            return;
        }
        ThreadPool.QueueUserWorkItem(delegate
        {
            TcpClient client = new TcpClient();
            try
            {
                IAsyncResult connecting = client.BeginConnect(ip, port, null, null);
                if (connecting.AsyncWaitHandle.WaitOne(ConnectTimeOut))
                {
                    client.EndConnect(connecting);
                    client.NoDelay = true;
                    Attach(InterfaceType.TCP, null, client);
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ArgumentException)
            {
                Logger.Write(ex.Message);
            }
            if (tcpClient != client)
            {
                client.Close();
            }
            Report(callback, context, IsConnected() ? interfaceType : InterfaceType.TCP, IsConnected());
        });
    }

    /// <summary>Closes the open link, if any.</summary>
    public static void Disconnect()
    {
        Detach(interfaceType, usbDevice, tcpClient);
    }

    /// <summary>Sends one frame. A link that fails to take it is closed, so no reply can follow.</summary>
    public static void Send(byte[] frame)
    {
        ProUSB usb;
        TcpClient client;
        lock (sync)
        {
            usb = usbDevice;
            client = tcpClient;
        }
        if (usb != null)
        {
            usb.ResetPipe();
            if (!usb.Transmit(frame))
            {
                Detach(InterfaceType.USB, usb, null);
            }
        }
        else if (client != null)
        {
            lock (tcpReplies)
            {
                tcpReplies.Clear();
            }
            byte[] message = new byte[frame.Length + 4];
            ByteConverter.GetBytes(frame.Length).CopyTo(message, 0);
            frame.CopyTo(message, 4);
            try
            {
                client.GetStream().Write(message, 0, message.Length);
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException)
            {
                Logger.Write(ex.Message);
                Detach(InterfaceType.TCP, null, client);
            }
        }
    }

    /// <summary>Waits for one reply into ReceivedData, which stays null when none comes in time.</summary>
    public static void Receive()
    {
        receivedData = null;
        ProUSB usb;
        TcpClient client;
        lock (sync)
        {
            usb = usbDevice;
            client = tcpClient;
        }
        if (usb != null)
        {
            byte[] data = null;
            if (usb.Receive(ref data))
            {
                receivedData = data;
            }
            else if (!ProUSB.Validation(usb))
            {
                Detach(InterfaceType.USB, usb, null);
            }
        }
        else if (client != null)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(ReplyTimeOut);
            lock (tcpReplies)
            {
                while (tcpReplies.Count == 0 && tcpClient == client && DateTime.UtcNow < deadline)
                {
                    Monitor.Wait(tcpReplies, deadline - DateTime.UtcNow);
                }
                if (tcpReplies.Count > 0)
                {
                    receivedData = tcpReplies.Dequeue();
                }
            }
        }
    }

    /// <summary>Adds callback and tells it the state at once; Unsubscribe drops the latest one.</summary>
    public static void Subscribe(StartCallback callback)
    {
        lock (sync)
        {
            subscribers.Add(new Listener { Callback = callback, Context = SynchronizationContext.Current });
        }
        callback(interfaceType, IsConnected());
    }

    public static void Unsubscribe()
    {
        lock (sync)
        {
            if (subscribers.Count > 0)
            {
                subscribers.RemoveAt(subscribers.Count - 1);
            }
        }
    }

    private static void Attach(InterfaceType type, ProUSB usb, TcpClient client)
    {
        lock (sync)
        {
            if (interfaceType != InterfaceType.None)
            {
                if (usb != null)
                {
                    usb.Close();
                }
                return;
            }
            interfaceType = type;
            usbDevice = usb;
            tcpClient = client;
        }
        if (client != null)
        {
            Thread reader = new Thread(delegate () { ReadReplies(client); });
            reader.IsBackground = true;
            reader.Start();
        }
        Notify();
    }

    /// <summary>Closes the given link if it is still the open one.</summary>
    private static void Detach(InterfaceType type, ProUSB usb, TcpClient client)
    {
        lock (sync)
        {
            if (type == InterfaceType.None || interfaceType != type || usbDevice != usb || tcpClient != client)
            {
                return;
            }
            interfaceType = InterfaceType.None;
            usbDevice = null;
            tcpClient = null;
        }
        if (usb != null)
        {
            usb.Close();
        }
        if (client != null)
        {
            client.Close();
            lock (tcpReplies)
            {
                Monitor.PulseAll(tcpReplies);
            }
        }
        Notify();
    }

    private static void ReadReplies(TcpClient client)
    {
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] prefix = new byte[4];
            while (ReadExactly(stream, prefix))
            {
                byte[] reply = new byte[(uint)ByteConverter.ToInt32(prefix, 0)];
                if (!ReadExactly(stream, reply))
                {
                    break;
                }
                lock (tcpReplies)
                {
                    tcpReplies.Enqueue(reply);
                    Monitor.PulseAll(tcpReplies);
                }
            }
        }
        catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
        {
        }
        Detach(InterfaceType.TCP, null, client);
    }

    private static bool ReadExactly(NetworkStream stream, byte[] buffer)
    {
        int filled = 0;
        while (filled < buffer.Length)
        {
            int read = stream.Read(buffer, filled, buffer.Length - filled);
            if (read == 0)
            {
                return false;
            }
            filled += read;
        }
        return true;
    }

    /// <summary>Tells every subscriber the state, outside the lock.</summary>
    private static void Notify()
    {
        Listener[] listeners;
        lock (sync)
        {
            listeners = subscribers.ToArray();
        }
        foreach (Listener listener in listeners)
        {
            Deliver(listener, interfaceType, IsConnected(), true);
        }
    }

    private static void Report(StartCallback callback, SynchronizationContext context, InterfaceType type, bool connected)
    {
        if (callback != null)
        {
            Deliver(new Listener { Callback = callback, Context = context }, type, connected, false);
        }
    }

    /// <summary>
    /// Calls at once on the listener's own thread, else posts to it; a posted call to a subscriber is
    /// dropped when it has unsubscribed meanwhile.
    /// </summary>
    private static void Deliver(Listener listener, InterfaceType type, bool connected, bool subscribed)
    {
        if (listener.Context == null || listener.Context == SynchronizationContext.Current)
        {
            listener.Callback(type, connected);
            return;
        }
        listener.Context.Post(delegate
        {
            bool current;
            lock (sync)
            {
                current = !subscribed || subscribers.Contains(listener);
            }
            if (current)
            {
                listener.Callback(type, connected);
            }
        }, null);
    }
}
