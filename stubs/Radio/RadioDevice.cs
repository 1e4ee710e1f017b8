// Stand-in for the radio device: its memory and its answer to each command frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Radio
{
    /// <summary>
    /// The radio's state (blocks, entry items, password, received files) and the reply to each frame:
    /// byte 0 command, 1 status, 2 mode, 3 subtype, 4-7 payload length (LE), then the payload.
    /// </summary>
    public class RadioDevice
    {
        public const string DefaultModel = "RADIO1";

        private const byte Connect = 1, Heartbeat = 2, Data = 3, Entry = 4, FileHeader = 5, FileData = 6, Name = 7, Version = 8;
        private const byte OpRecord = 1, OpAppend = 2, OpCountReply = 3, OpRead = 4, OpWrite = 5, OpCount = 6, OpErase = 7;
        private const byte WriteParam = 3;
        /// <summary>The channel-record block of the models whose block table reaches it.</summary>
        private const byte ChannelBlock = 28;

        private readonly object sync = new object();

        /// <summary>Records of each block id, as written.</summary>
        public Dictionary<byte, List<byte[]>> Blocks { get; } = new Dictionary<byte, List<byte[]>>();

        /// <summary>Entry records (n × 12 bytes) keyed by request bytes 0 and 2..11 in hex.</summary>
        public Dictionary<string, byte[]> EntryItems { get; } = new Dictionary<string, byte[]>();

        /// <summary>Files started by FileHeader, in order; the last one receives FileData.</summary>
        public List<RadioFile> Files { get; } = new List<RadioFile>();

        /// <summary>Operation mode of the last Connect (0 = Idle).</summary>
        public byte OperationMode { get; private set; }

        /// <summary>The password hash adopted when blocks 3 and 4 were written equal in WriteParam mode.</summary>
        public byte[] Password { get; private set; }

        /// <summary>The status byte a Connect is answered with: 0 accepts, any other code refuses.</summary>
        public byte ConnectError { get; set; }

        public RadioDevice() : this(DefaultModel, 0)
        {
        }

        public RadioDevice(string model, ushort code)
        {
            byte[] header = new byte[16];
            Encoding.ASCII.GetBytes(model.PadRight(6).Substring(0, 6), 0, 6, header, 0);
            header[6] = (byte)(code >> 8);
            header[7] = (byte)code;
            BitConverter.GetBytes((ushort)400).CopyTo(header, 8);
            BitConverter.GetBytes((ushort)470).CopyTo(header, 10);
            header[12] = 1;
            this.Blocks[1] = new List<byte[]> { header };
            this.Blocks[2] = new List<byte[]> { Encoding.ASCII.GetBytes("0000000000000001") };
            // Channel memory: CH1 and CH2 digital, CH3 and CH4 analog, inside the band above.
            List<byte[]> channels = new List<byte[]>();
            for (ushort id = 1; id <= 4; id++)
            {
                channels.Add(ChannelRecord(id, (byte)(id <= 2 ? 0 : 1), 430m + id * 1.25m, 435m + id * 1.25m));
            }
            this.Blocks[ChannelBlock] = channels;
        }

        /// <summary>
        /// A channel record of layout 0 (84 bytes): id, mode (0 digital, 1 analog), name in UTF-16 at
        /// byte 10, RX and TX in millionths of a MHz at bytes 44 and 48; the rest zero, as the
        /// program writes a new channel.
        /// </summary>
        private static byte[] ChannelRecord(ushort id, byte mode, decimal rx, decimal tx)
        {
            byte[] record = new byte[84];
            BitConverter.GetBytes(id).CopyTo(record, 0);
            record[2] = mode;
            Encoding.Unicode.GetBytes("CH" + id).CopyTo(record, 10);
            BitConverter.GetBytes((int)(rx * 1000000m)).CopyTo(record, 44);
            BitConverter.GetBytes((int)(tx * 1000000m)).CopyTo(record, 48);
            return record;
        }

        /// <summary>Records of one block (empty when nothing is stored).</summary>
        public List<byte[]> Block(byte id)
        {
            lock (this.sync)
            {
                List<byte[]> records;
                return this.Blocks.TryGetValue(id, out records) ? records : new List<byte[]>();
            }
        }

        /// <summary>Replaces the state by an image file of the program (blocks, then entry items).</summary>
        public void LoadImage(string path)
        {
            lock (this.sync)
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                {
                    this.Blocks.Clear();
                    this.EntryItems.Clear();
                    uint blockCount = reader.ReadUInt32();
                    for (uint b = 0; b < blockCount; b++)
                    {
                        byte id = reader.ReadByte();
                        ushort count = reader.ReadUInt16();
                        List<byte[]> records = new List<byte[]>();
                        for (int i = 0; i < count; i++)
                        {
                            records.Add(reader.ReadBytes(reader.ReadUInt16()));
                        }
                        this.Blocks[id] = records;
                    }
                    uint itemCount = reader.ReadUInt32();
                    for (uint i = 0; i < itemCount; i++)
                    {
                        byte[] item = reader.ReadBytes(reader.ReadUInt16());
                        this.EntryItems[EntryKey(item)] = Slice(item, 12, item.Length - 12);
                    }
                }
            }
        }

        /// <summary>The reply frame to one message, or null when the message is not a frame.</summary>
        public byte[] Handle(byte[] message)
        {
            if (message == null || message.Length < 8)
            {
                return null;
            }
            uint length = BitConverter.ToUInt32(message, 4);
            if (8 + (long)length > message.Length)
            {
                return null;
            }
            byte[] payload = new byte[length];
            Array.Copy(message, 8, payload, 0, length);
            byte command = message[0];
            byte status = 0;
            byte[] reply;
            lock (this.sync)
            {
                switch (command)
                {
                    case Connect:
                        this.OperationMode = this.ConnectError == 0 ? At(payload, 0) : this.OperationMode;
                        reply = new byte[] { At(payload, 0), this.ConnectError, 0, 0 };
                        break;
                    case Heartbeat:
                    case Name:
                        reply = new byte[4];
                        break;
                    case Version:
                        reply = new byte[6];
                        byte[] header = this.Block(1).Count > 0 ? this.Block(1)[0] : new byte[0];
                        Array.Copy(header, Math.Min(12, header.Length), reply, 0, Math.Max(0, Math.Min(3, header.Length - 12)));
                        break;
                    case Data:
                        reply = this.HandleData(payload, out status);
                        break;
                    case Entry:
                        reply = this.HandleEntry(payload, out status);
                        break;
                    case FileHeader:
                        this.StartFile(payload);
                        reply = new byte[4];
                        break;
                    case FileData:
                        this.WriteFile(payload);
                        reply = new byte[4];
                        break;
                    default:
                        status = 1;
                        reply = new byte[] { 0, 1, 0, 0 };
                        break;
                }
            }
            byte[] frame = new byte[8 + reply.Length];
            frame[0] = (byte)(command | 0x80);
            frame[1] = status;
            frame[2] = message[2];
            frame[3] = message[3];
            BitConverter.GetBytes((uint)reply.Length).CopyTo(frame, 4);
            reply.CopyTo(frame, 8);
            return frame;
        }

        private byte[] HandleData(byte[] payload, out byte status)
        {
            status = 0;
            byte id = At(payload, 0);
            byte op = At(payload, 1);
            ushort count = (ushort)(At(payload, 2) | At(payload, 3) << 8);
            ushort itemLen = (ushort)(At(payload, 4) | At(payload, 5) << 8);
            ushort index = (ushort)(At(payload, 6) | At(payload, 7) << 8);
            byte[] head = new byte[8];
            Array.Copy(payload, head, Math.Min(8, payload.Length));
            List<byte[]> records = this.Block(id);
            switch (op)
            {
                case OpRead:
                    if (index >= records.Count)
                    {
                        return new byte[] { id, 0, 0, 0, 0, 0, head[6], head[7] };
                    }
                    byte[] record = records[index];
                    byte[] reply = new byte[8 + record.Length];
                    reply[0] = id;
                    reply[1] = OpRecord;
                    reply[2] = 1;
                    BitConverter.GetBytes((ushort)record.Length).CopyTo(reply, 4);
                    reply[6] = head[6];
                    reply[7] = head[7];
                    record.CopyTo(reply, 8);
                    return reply;
                case OpCount:
                    byte[] counted = new byte[8];
                    counted[0] = id;
                    counted[1] = OpCountReply;
                    BitConverter.GetBytes((ushort)records.Count).CopyTo(counted, 2);
                    return counted;
                case OpErase:
                    this.Blocks[id] = new List<byte[]>();
                    return head;
                case OpWrite:
                    byte[] value = Slice(payload, 8, payload.Length - 8);
                    this.Blocks[id] = new List<byte[]> { value };
                    if (this.OperationMode == WriteParam && id == 4)
                    {
                        byte[] first = this.Block(3).Count > 0 ? this.Block(3)[0] : null;
                        if (first != null && Convert.ToBase64String(first) == Convert.ToBase64String(value))
                        {
                            this.Password = value;
                        }
                        else
                        {
                            status = 1;
                        }
                    }
                    return head;
                case OpAppend:
                    List<byte[]> target;
                    if (!this.Blocks.TryGetValue(id, out target))
                    {
                        target = new List<byte[]>();
                        this.Blocks[id] = target;
                    }
                    for (int i = 0; i < count && itemLen > 0 && 8 + (i + 1) * itemLen <= payload.Length; i++)
                    {
                        byte[] item = new byte[itemLen];
                        Array.Copy(payload, 8 + i * itemLen, item, 0, itemLen);
                        target.Add(item);
                    }
                    return head;
                default:
                    status = 1;
                    head[1] = 0;
                    return head;
            }
        }

        private byte[] HandleEntry(byte[] payload, out byte status)
        {
            status = 0;
            string key = EntryKey(payload);
            byte[] records;
            switch (At(payload, 1))
            {
                case 4:
                    if (!this.EntryItems.TryGetValue(key, out records))
                    {
                        records = new byte[0];
                    }
                    break;
                case 3:
                    records = Slice(payload, 12, Math.Max(0, payload.Length - 12) / 12 * 12);
                    this.EntryItems[key] = records;
                    byte[] written = new byte[4];
                    written[0] = (byte)(records.Length / 12);
                    return written;
                default:
                    status = 1;
                    return new byte[] { 0, 1, 0, 0 };
            }
            byte[] reply = new byte[4 + records.Length];
            reply[0] = (byte)(records.Length / 12);
            records.CopyTo(reply, 4);
            return reply;
        }

        private void StartFile(byte[] payload)
        {
            int nameLength = 0;
            while (nameLength < 32 && nameLength < payload.Length && payload[nameLength] != 0)
            {
                nameLength++;
            }
            int size = payload.Length >= 36 ? Math.Max(0, BitConverter.ToInt32(payload, 32)) : 0;
            this.Files.Add(new RadioFile(Encoding.ASCII.GetString(payload, 0, nameLength), size));
        }

        private void WriteFile(byte[] payload)
        {
            if (this.Files.Count == 0 || payload.Length < 8)
            {
                return;
            }
            RadioFile file = this.Files[this.Files.Count - 1];
            int length = Math.Min(BitConverter.ToInt16(payload, 0), payload.Length - 8);
            int offset = BitConverter.ToInt32(payload, 4);
            int copied = Math.Min(length, file.Size - offset);
            if (offset >= 0 && copied > 0)
            {
                Array.Copy(payload, 8, file.Bytes, offset, copied);
            }
        }

        private static string EntryKey(byte[] request)
        {
            byte[] key = new byte[11];
            key[0] = At(request, 0);
            for (int i = 2; i < 12; i++)
            {
                key[i - 1] = At(request, i);
            }
            return BitConverter.ToString(key);
        }

        private static byte At(byte[] bytes, int index)
        {
            return index < bytes.Length ? bytes[index] : (byte)0;
        }

        private static byte[] Slice(byte[] bytes, int start, int length)
        {
            byte[] result = new byte[Math.Max(0, length)];
            if (result.Length > 0)
            {
                Array.Copy(bytes, start, result, 0, result.Length);
            }
            return result;
        }
    }
}
