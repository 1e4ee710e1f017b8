using System;

/// <summary>
/// One frame of the radio link, laid out as FrameHeader: byte 0 command, byte 1 status, byte 2 mode,
/// byte 3 subtype, bytes 4-7 payload length (little-endian), then the payload. Create builds a request;
/// Parse reads a reply, whose command is the request's | 0x80.
/// </summary>
public sealed class Response
{
    private const int HeaderSize = 8;

    private readonly FrameHeader header;
    private readonly byte[] data;

    private Response(FrameHeader header, byte[] data)
    {
        this.header = header;
        this.data = data;
    }

    /// <param name="n">Not carried in the frame: every caller passes 14 and nothing on the wire needs it.</param>
    public static byte[] Create(CommandType type, ProtocolMode mode, byte[] data, byte stype, int n)
    {
        FrameHeader header = new FrameHeader();
        header.Command = (byte)type;
        header.Reserved = new byte[] { (byte)mode, stype };
        header.Length = (uint)data.Length;
        byte[] frame = new byte[HeaderSize + data.Length];
        frame[0] = header.Command;
        frame[1] = header.Status;
        frame[2] = header.Reserved[0];
        frame[3] = header.Reserved[1];
        ByteConverter.GetBytes((int)header.Length).CopyTo(frame, 4);
        data.CopyTo(frame, HeaderSize);
        return frame;
    }

    /// <summary>
    /// Null when the frame is missing, shorter than the header, or shorter than the length it declares.
    /// </summary>
    public static Response Parse(byte[] frame)
    {
        if (frame == null || frame.Length < HeaderSize)
        {
            return null;
        }
        FrameHeader header = new FrameHeader();
        header.Command = frame[0];
        header.Status = frame[1];
        header.Reserved = new byte[] { frame[2], frame[3] };
        header.Length = (uint)ByteConverter.ToInt32(frame, 4);
        if (HeaderSize + (long)header.Length > frame.Length)
        {
            return null;
        }
        byte[] data = new byte[header.Length];
        Array.Copy(frame, HeaderSize, data, 0, data.Length);
        return new Response(header, data);
    }

    public byte[] Data()
    {
        return this.data;
    }

    public int Status()
    {
        return this.header.Status;
    }

    public int CommandCode()
    {
        return this.header.Command;
    }
}
