using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The program's file: the device header and every block of a host as the write path builds them,
/// then the profile items. Little-endian: u32 block count; per block u8 id, u16 record count and per
/// record u16 length and the bytes (block 1, the 16-byte device header, first); then u32 item count;
/// per item u16 length and the item's Entry request as PacketSerializer.BuildFrame builds it. The
/// stand-in radio starts from the same format.
/// </summary>
public static class ProfileFile
{
    /// <summary>
    /// Runs the write path (DeviceProtocol.ApplyDeviceState) against an in-memory radio that keeps
    /// the records of each block the way the radio stores them, and writes those out.
    /// </summary>
    public static void Save(string path, ChannelHost host, IList<Packet> items)
    {
        SortedDictionary<byte, List<byte[]>> blocks = new SortedDictionary<byte, List<byte[]>>();
        blocks[1] = new List<byte[]> { PacketSerializer.BuildHeader(host.Context().Device()) };
        int errId;
        DeviceProtocol.LocalRadio = frame => ProfileFile.Store(frame, blocks);
        try
        {
            if (!DeviceProtocol.ApplyDeviceState(null, host, host.Context().Device(), out errId, false))
            {
                throw new InvalidDataException();
            }
        }
        finally
        {
            DeviceProtocol.LocalRadio = null;
        }
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write((uint)blocks.Count);
            foreach (KeyValuePair<byte, List<byte[]>> block in blocks)
            {
                writer.Write(block.Key);
                writer.Write((ushort)block.Value.Count);
                foreach (byte[] record in block.Value)
                {
                    writer.Write((ushort)record.Length);
                    writer.Write(record);
                }
            }
            writer.Write((uint)(items == null ? 0 : items.Count));
            for (int i = 0; items != null && i < items.Count; i++)
            {
                byte[] frame = PacketSerializer.BuildFrame(items[i]);
                writer.Write((ushort)frame.Length);
                writer.Write(frame);
            }
        }
    }

    /// <summary>
    /// Makes the host of the header's product and runs every record through the readers of a read
    /// from the radio (DeviceProtocol.ApplyResponse). Throws when the file is not such a file.
    /// </summary>
    public static ChannelHost Load(string path, out IList<Packet> items)
    {
        using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
        {
            uint blockCount = reader.ReadUInt32();
            List<Response> replies = new List<Response>();
            for (uint b = 0; b < blockCount; b++)
            {
                byte id = reader.ReadByte();
                ushort count = reader.ReadUInt16();
                for (int index = 0; index < count; index++)
                {
                    byte[] record = reader.ReadBytes(reader.ReadUInt16());
                    byte[] data = new byte[8 + record.Length];
                    data[0] = id;
                    data[1] = 1;
                    data[2] = 1;
                    ByteConverter.GetBytes((short)record.Length).CopyTo(data, 4);
                    ByteConverter.GetBytes((short)index).CopyTo(data, 6);
                    record.CopyTo(data, 8);
                    replies.Add(Response.Parse(Response.Create(CommandType.Data, ProtocolMode.None, data, 10, 14)));
                }
            }
            DeviceHeader header;
            if (replies.Count == 0 || replies[0].Data()[0] != 1 || !SignalParser.TryReadDeviceInfo(ProfileFile.Slice(replies[0].Data(), 8, replies[0].Data().Length - 8), out header))
            {
                throw new InvalidDataException();
            }
            ChannelHost host = ChannelHost.Create(header.Product(), header.HardwareVersion(), header.Band(), true, header.FirmwareVersion());
            ComponentHost components = host.Context().CreateHost(header.Product(), header.HardwareVersion(), header.Band());
            foreach (Response reply in replies)
            {
                DeviceProtocol.ApplyResponse(reply, components);
            }
            host.Context().SetHost(components);
            uint itemCount = reader.ReadUInt32();
            items = new List<Packet>();
            for (uint i = 0; i < itemCount; i++)
            {
                items.Add(ProfileFile.ReadItem(reader.ReadBytes(reader.ReadUInt16())));
            }
            return host;
        }
    }

    /// <summary>
    /// The in-memory radio of Save: Erase clears a block, Write sets its one record, Append adds the
    /// count records of itemLen bytes; every frame is answered with success.
    /// </summary>
    private static byte[] Store(byte[] frame, SortedDictionary<byte, List<byte[]>> blocks)
    {
        Response request = Response.Parse(frame);
        byte[] data = request.Data();
        if (request.CommandCode() == (int)CommandType.Data)
        {
            Opcode op = (Opcode)data[1];
            if (op != Opcode.Append || !blocks.ContainsKey(data[0]))
            {
                blocks[data[0]] = new List<byte[]>();
            }
            int count = op == Opcode.Erase ? 0 : ByteConverter.ToUInt16(data, 2);
            int length = ByteConverter.ToUInt16(data, 4);
            for (int i = 0; i < count; i++)
            {
                blocks[data[0]].Add(ProfileFile.Slice(data, 8 + i * length, length));
            }
        }
        return Response.Create(CommandType.Data, ProtocolMode.None, new byte[4], 10, 14);
    }

    /// <summary>
    /// The reverse of PacketSerializer.BuildFrame: four single bytes, 8 data bytes, then 12-byte
    /// records (u32 timestamp, u32 counter, u16 code, 2 bytes padding).
    /// </summary>
    private static Packet ReadItem(byte[] frame)
    {
        Packet item = new Packet();
        item.Type = frame[0];
        item.Subtype = frame[1];
        item.Sequence = frame[2];
        item.Flags = frame[3];
        item.Data = ProfileFile.Slice(frame, 4, 8);
        item.Records = new List<Record>();
        for (int offset = 12; offset + 12 <= frame.Length; offset += 12)
        {
            Record record = new Record();
            record.Timestamp = (uint)ByteConverter.ToInt32(frame, offset);
            record.Counter = (uint)ByteConverter.ToInt32(frame, offset + 4);
            record.Code = ByteConverter.ToUInt16(frame, offset + 8);
            item.Records.Add(record);
        }
        return item;
    }

    private static byte[] Slice(byte[] data, int start, int length)
    {
        byte[] result = new byte[length];
        Array.Copy(data, start, result, 0, length);
        return result;
    }
}
