using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another. Both this class and PanelTests drive
/// the shared AppSession, and this one also sets RADIO_PORT.
/// </summary>
[Collection("Radio")]
public class LinkTests
{
    [Fact]
    public void FrameRoundTripsThroughResponse()
    {
        byte[] payload = { 1, 4, 0, 0, 0, 0, 7, 0, 0, 0, 0, 0 };
        byte[] frame = Response.Create(CommandType.Data, ProtocolMode.Read, payload, 10, 14);
        // The head is command 3, status 0, mode, then the fourth argument (10) as subtype, then
        // the payload length as uint32 LE (12 bytes gives 12, 0, 0, 0).
        Assert.Equal(new byte[] { 3, 0, (byte)ProtocolMode.Read, 10, 12, 0, 0, 0 }, Head(frame, 8));

        // Setting the top bit of the command makes the frame read as a device reply, so the code
        // comes back as 3 | 0x80 = 131.
        frame[0] |= 0x80;
        frame[1] = 5;
        Response reply = Response.Parse(frame);
        Assert.Equal(131, reply.CommandCode());
        Assert.Equal(5, reply.Status());
        Assert.Equal(payload, reply.Data());

        Assert.Empty(Response.Parse(Response.Create(CommandType.Heartbeat, ProtocolMode.None, new byte[0], 10, 14)).Data());
        Assert.Null(Response.Parse(null));
        // Seven bytes are shorter than the 8-byte head.
        Assert.Null(Response.Parse(new byte[7]));
        // Once the last byte is cut, the length field promises one byte more than the frame holds.
        Assert.Null(Response.Parse(Head(frame, frame.Length - 1)));
    }

    [Fact]
    public void TcpAndUsbLinksCarryOneReplyPerRequest()
    {
        // Port 0 lets the system pick a free port, which is read back once the listener has
        // started.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // The peer serves two connections in turn: the TCP one, then the one opened after
        // RADIO_PORT names this port.
        Thread radio = new Thread(() => Answer(listener, 2)) { IsBackground = true };
        radio.Start();
        try
        {
            // AppSession is static, so a link left open by an earlier test is dropped first.
            AppSession.Disconnect();
            ManualResetEvent reported = new ManualResetEvent(false);
            bool connected = false;
            AppSession.ConnectTcp((type, ok) => { connected = ok && type == InterfaceType.TCP; reported.Set(); }, "127.0.0.1", (ushort)port);
            Assert.True(reported.WaitOne(5000) && connected);
            Exchange();
            AppSession.Disconnect();
            Assert.Equal(InterfaceType.None, AppSession.GetInterfaceType());

            Environment.SetEnvironmentVariable("RADIO_PORT", port.ToString());
            SynchronizationContext.SetSynchronizationContext(null);
            string seen = string.Empty;
            // Exactly three reports are expected, in order: not connected, USB up, then not
            // connected again.
            AppSession.Subscribe((type, ok) => seen += type + " " + ok + ";");
            AppSession.ConnectUsb(null);
            Assert.Equal(InterfaceType.USB, AppSession.GetInterfaceType());
            Assert.NotNull(AppSession.GetUsbDevice());
            Exchange();
            AppSession.Disconnect();
            AppSession.Unsubscribe();
            Assert.Equal("None False;USB True;None False;", seen);
        }
        finally
        {
            // Cleared in finally so that no later test picks up a port whose listener is stopped.
            Environment.SetEnvironmentVariable("RADIO_PORT", null);
            AppSession.Disconnect();
            listener.Stop();
        }
    }

    private static byte[] Head(byte[] data, int count)
    {
        byte[] part = new byte[count];
        Array.Copy(data, part, count);
        return part;
    }

    private static void Exchange()
    {
        byte[] frame = Response.Create(CommandType.Name, ProtocolMode.Normal, new byte[4], 10, 14);
        AppSession.Send(frame);
        AppSession.Receive();
        Response reply = Response.Parse(AppSession.ReceivedData);
        // Each request is expected to get exactly one reply: the same command with the top bit
        // set.
        Assert.Equal((int)CommandType.Name | 0x80, reply.CommandCode());
        Assert.Equal(new byte[4], reply.Data());
    }

    /// <summary>A minimal peer: answers each length-prefixed frame with the same frame, command | 0x80.</summary>
    private static void Answer(TcpListener listener, int connections)
    {
        for (int c = 0; c < connections; c++)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                byte[] prefix = new byte[4];
                // A read of fewer than 4 prefix bytes (0 once the client closes) ends this
                // connection, and the peer moves on to the next accept.
                while (stream.Read(prefix, 0, 4) == 4)
                {
                    byte[] frame = new byte[BitConverter.ToInt32(prefix, 0)];
                    int read = 0;
                    while (read < frame.Length)
                    {
                        read += stream.Read(frame, read, frame.Length - read);
                    }
                    frame[0] |= 0x80;
                    // The prefix is sent back unchanged because the echoed frame has the same
                    // length.
                    stream.Write(prefix, 0, 4);
                    stream.Write(frame, 0, frame.Length);
                }
            }
        }
    }
}
