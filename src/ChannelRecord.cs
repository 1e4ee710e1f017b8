using System;

/// <summary>
/// An ID range (12 bytes in the range block): id (byte 0), kind 0 or 1 (byte 1), start (u32 at 4)
/// and end (u32 at 8) of a 24-bit range.
/// </summary>
public sealed class ChannelRecord
{
    private byte id;
    private byte kind;
    private uint start;
    private uint end;

    public byte GetId() { return this.id; }
    public void SetId(byte value) { this.id = value; }

    public byte Kind { get { return this.kind; } set { this.kind = value; } }

    public uint Start { get { return this.start; } set { this.start = value; } }

    public uint Stop { get { return this.end; } set { this.end = value; } }
}
