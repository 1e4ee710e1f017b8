/*
 * Plain data carriers: Packet and ReplyPacket pair small byte fields with a raw byte array and a
 * Record list, and ChannelEntry pairs a Descriptor with an index.
 */
using System.Collections.Generic;

public struct Packet {
    public byte Type;
    public byte Subtype;
    public byte Sequence;
    public byte Flags;
    public byte[] Data;
    public IList<Record> Records;
}

public struct ReplyPacket {
    public byte Type;
    public byte Status;
    public byte[] Payload;
    public IList<Record> Entries;
}

internal struct ChannelEntry {
    public Descriptor Descriptor;
    public int Index;
}
