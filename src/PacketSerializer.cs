/*
 * Turns device, channel and settings objects into fixed-size byte blocks. Most public builders
 * take a role byte and log it through Logger. For role 0 or 1 they hand off to a V0 or V1 layout
 * method, and for any other role they return null. Each layout method allocates a zeroed array of
 * a set length and copies fields to hard-coded offsets, so any byte it never writes stays zero.
 * Writes run in code order, so where fields overlap the later write wins. Channel records pick
 * their field groups by signal mode, and the device status builders also store a freshly computed
 * encryption key back on the descriptor before packing it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using JALBETIX.TR8500.BaseClass.Datas;

static class PacketSerializer
{
    /// <summary>
    /// Header block layout: ASCII model name from offset 0, the hardware variant code big-endian at
    /// 6-7, the band limits from 8, then major, minor and build version at 12-14. The model text
    /// has to fit in 6 bytes, or it overwrites the variant code.
    /// </summary>
    public static byte[] BuildHeader(DeviceHeader header)
    {
        // The block length comes from the protocol constant, and the fixed offsets below must stay
        // within it.
        byte[] data = new byte[DeviceProtocol.blockLength];
        byte[] buffer;
        string model = header.Product().ProductName;
        buffer = Encoding.ASCII.GetBytes(model);
        buffer.CopyTo(data, 0);
        // The variant code is split by hand, high byte first, so 0x0102 lands as 0x01 at byte 6
        // and 0x02 at byte 7.
        data[6] = (byte)(header.HardwareVersion().CodeNumber >> 8);
        data[7] = (byte)(header.HardwareVersion().CodeNumber & 0xFF);

        // The band bytes start at 8 and have room up to offset 12, where the firmware version
        // begins.
        buffer = header.Band().GetBytes();
        buffer.CopyTo(data, 8);

        // Each version part is cast straight to a byte, so only its low 8 bits reach the block.
        data[12] = (byte)header.FirmwareVersion().Major;
        data[13] = (byte)header.FirmwareVersion().Minor;
        data[14] = (byte)header.FirmwareVersion().Build;
        return data;
    }

    public static byte[] BuildKeyBlock(string key)
    {
        // The 160-byte block is returned all zero when the key text cannot be converted, so
        // callers get a fixed-size result either way.
        byte[] data = new byte[160];
        byte[] buffer;
        if (ByteConverter.TryGetBytes(key, out buffer))
        {
            buffer.CopyTo(data, 0);
        }
        return data;
    }

    public static byte[] BuildFrame(Packet packet)
    {
        // The frame is 4 single-byte header fields, an 8-byte data slot, then 12 bytes per record.
        // For 3 records that is 12 * 3 + 12 = 48 bytes.
        byte[] data = new byte[12 * packet.Records.Count + 12];
        int index = 0;
        data[index] = packet.Type;
        index++;
        data[index] = packet.Subtype;
        index++;
        data[index] = packet.Sequence;
        index++;
        data[index] = packet.Flags;
        index++;
        // Packet.Data gets an 8-byte slot; records start right after it at offset 12.
        packet.Data.CopyTo(data, index);
        index += 8;
        byte[] buffer = null;
        for (int i = 0; i < packet.Records.Count; i++)
        {
            // Records are packed in list order, each one taking the next 12-byte slot.
            buffer = BuildRecord(packet.Records[i]);
            buffer.CopyTo(data, index);
            index += 12;
        }
        return data;
    }

    private static byte[] BuildRecord(Record record)
    {
        byte[] data = new byte[12];
        int index = 0;
        // BitConverter writes in the platform's byte order, which differs from the ByteConverter
        // calls used elsewhere in this class.
        byte[] buffer = BitConverter.GetBytes(record.Timestamp);
        buffer.CopyTo(data, index);
        index += 4;
        buffer = BitConverter.GetBytes(record.Counter);
        buffer.CopyTo(data, index);
        index += 4;
        buffer = BitConverter.GetBytes(record.Code);
        buffer.CopyTo(data, index);
        index += 2;
        // The offsets reserve 4, 4 and 2 bytes for the three fields, and this extra skip leaves
        // bytes 10-11 zero so every record fills exactly 12 bytes.
        index += 2;
        return data;
    }

    public static byte[] ComputeMd5(string text)
    {
        byte[] data = new byte[16];
        // Null and empty text are both hashed as the empty string, so both give the same digest.
        if (String.IsNullOrEmpty(text))
        {
            text = String.Empty;
        }
        // Encoding.ASCII replaces any character outside ASCII with '?', so such text hashes as if
        // it held question marks.
        byte[] buffer = Encoding.ASCII.GetBytes(text);
        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
        {
            // MD5 gives 16 bytes, which exactly fill the result array.
            buffer = md5.ComputeHash(buffer);
            buffer.CopyTo(data, 0);
        }
        return data;
    }

    public static byte[] BuildDeviceStatus(byte role, ComponentDescriptor descriptor, Placement placement, Boolean includeKey)
    {
        // Logs the requested role before dispatching; roles other than 0 and 1 give null, which
        // callers must handle.
        Logger.Write(String.Format(ResourceStrings2.Get(-231500601), role));
        if (role == 0)
        {
            return BuildDeviceStatusV0(descriptor, includeKey);
        }
        if (role == 1)
        {
            return BuildDeviceStatusV1(descriptor, placement, includeKey);
        }
        return null;
    }

    public static byte[] BuildDeviceStatusV0(ComponentDescriptor descriptor, Boolean includeKey)
    {
        // The role 0 status layout is 80 bytes. Bytes 52, 54-60 and 63-64 are never written and
        // stay zero.
        byte[] data = new byte[80];
        byte[] buffer = ByteConverter.GetBytes(descriptor.GetAccount().GetId());
        buffer.CopyTo(data, 0);
        buffer = ByteConverter.GetBytes(descriptor.GetAccountNumber());
        buffer.CopyTo(data, 4);
        // The organization text has bytes 8-41 before the main host port at 42. A null result from
        // the conversion leaves that area zero.
        buffer = ByteConverter.GetTextBytes(descriptor.GetOrganizationAccount());
        if (buffer != null)
        {
            buffer.CopyTo(data, 8);
        }
        // Each port is cast to short and stored in 2 bytes, so a value such as 40000 keeps its low
        // 16 bits.
        buffer = ByteConverter.GetBytes((short)descriptor.GetMainHostPort());
        buffer.CopyTo(data, 42);
        buffer = ByteConverter.GetBytes((short)descriptor.GetPort());
        buffer.CopyTo(data, 44);
        buffer = ByteConverter.GetBytes((short)descriptor.GetVideoPort());
        buffer.CopyTo(data, 46);
        buffer = ByteConverter.GetBytes((short)descriptor.GetTrapPort());
        buffer.CopyTo(data, 48);
        data[50] = (byte)descriptor.GetTimestamp();
        data[51] = Convert.ToByte(descriptor.IsOnline());
        // Flag byte 53: bit 0 main host enabled, bit 1 trap enabled, bits 5 and 6 from the phone
        // device and provider values, bit 7 timestamp enabled. Bits 2-4 stay clear.
        BitArray bits = new BitArray(8, false);
        bits[0] = descriptor.IsMainHostEnabled();
        bits[1] = descriptor.IsTrapEnabled();
        bits[5] = Convert.ToBoolean(descriptor.GetMobilePhoneDevice());
        bits[6] = Convert.ToBoolean(descriptor.GetServerSupportProvider());
        bits[7] = descriptor.IsTimestampEnabled();
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 53);
        // The fraction is stored in tenths, so 2.5 becomes 25 and 2.56 truncates to 25. The
        // decimal-to-byte cast throws OverflowException once the scaled value leaves the byte
        // range, so fractions must stay within about 0 to 25.5.
        data[61] = (byte)(descriptor.GetFraction() * 10m);
        buffer = ByteConverter.GetBytes((short)descriptor.GetServerPort());
        buffer.CopyTo(data, 62);
        data[65] = Convert.ToByte(descriptor.IsLampOn());
        // Voice verification sits in bit 1, so this byte is 2 when verified and 0 otherwise.
        data[66] = (byte)((descriptor.IsVoiceVerified() ? 1 : 0) << 1);
        data[67] = Convert.ToByte(descriptor.GetAutoAnswer());
        buffer = ByteConverter.GetBytes((short)descriptor.GetVersionState());
        buffer.CopyTo(data, 68);
        buffer = ByteConverter.GetBytes((short)descriptor.GetEncryptState());
        buffer.CopyTo(data, 70);
        // The encryption key is recomputed and stored on the descriptor on every call, even when
        // includeKey is false. Only the copy into bytes 72-75 depends on the flag, and those bytes
        // stay zero when it is false.
        descriptor.SetEncryptKey(PackingUtils.ToUnixSeconds(descriptor.GetTimeZone(), descriptor.GetProgramAction()));
        if (includeKey)
        {
            buffer = ByteConverter.GetBytes(descriptor.GetEncryptKey());
            buffer.CopyTo(data, 72);
        }
        data[76] = (byte)descriptor.GetTimeZone();
        data[77] = Convert.ToByte(descriptor.GetProgramAction());
        data[78] = (byte)descriptor.GetClientSwapKey();
        data[79] = (byte)descriptor.GetServerSwapKey();
        return data;
    }

    public static byte[] BuildDeviceStatusV1(ComponentDescriptor descriptor, Placement placement, Boolean includeKey)
    {
        // The role 1 status layout is 100 bytes. It reorders the shared fields, drops the account
        // id, account number and trap port, and adds the trigger mode and placement bits.
        byte[] data = new byte[100];
        byte[] buffer = ByteConverter.GetTextBytes(descriptor.GetOrganizationAccount());
        if (buffer != null)
        {
            buffer.CopyTo(data, 0);
        }
        // The fraction uses the same tenths scaling as role 0, but here it sits at 43, right after
        // the organization text in 0-42.
        data[43] = (byte)(descriptor.GetFraction() * 10m);
        buffer = ByteConverter.GetBytes((short)descriptor.GetMainHostPort());
        buffer.CopyTo(data, 44);
        buffer = ByteConverter.GetBytes((short)descriptor.GetPort());
        buffer.CopyTo(data, 46);
        buffer = ByteConverter.GetBytes((short)descriptor.GetVideoPort());
        buffer.CopyTo(data, 48);
        buffer = ByteConverter.GetBytes((short)descriptor.GetVersionState());
        buffer.CopyTo(data, 52);
        buffer = ByteConverter.GetBytes((short)descriptor.GetEncryptState());
        buffer.CopyTo(data, 54);
        data[56] = (byte)descriptor.GetTimestamp();
        data[57] = Convert.ToByte(descriptor.IsOnline());
        // The trigger mode is logged after it is written, so the log reflects the value just
        // packed.
        data[58] = (byte)descriptor.GetTriggerMode();
        Logger.Write(String.Format(ResourceStrings2.Get(-231501040), descriptor.GetTriggerMode()));
        data[59] = Convert.ToByte(descriptor.IsMainHostEnabled());
        BitArray bits = new BitArray(8, false);
        // Only bit 2 of byte 60 is used, for the port-enabled flag.
        bits[2] = descriptor.IsPortEnabled();
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 60);
        data[61] = Convert.ToByte(descriptor.IsLampOn());
        // The auto answer value goes through ByteConverter here, unlike role 0, where it is a
        // single converted byte at 67.
        buffer = ByteConverter.GetBytes(descriptor.GetAutoAnswer());
        buffer.CopyTo(data, 70);
        // As in role 0, the descriptor's key is updated whether or not it is written to bytes
        // 72-75.
        descriptor.SetEncryptKey(PackingUtils.ToUnixSeconds(descriptor.GetTimeZone(), descriptor.GetProgramAction()));
        if (includeKey)
        {
            buffer = ByteConverter.GetBytes(descriptor.GetEncryptKey());
            buffer.CopyTo(data, 72);
        }
        // Byte 83 combines placement and descriptor data. Left and top go in through SetBits,
        // taken here as start bit and width like the byte 59 layout, so each fills one bit (3 and
        // 4). Bit 5 is visibility and bit 6 is timestamp enabled.
        bits = new BitArray(8, false);
        ByteConverter.SetBits(placement.GetLeft(), 3, 1, ref bits);
        ByteConverter.SetBits(placement.GetTop(), 4, 1, ref bits);
        bits[5] = placement.IsVisible();
        bits[6] = descriptor.IsTimestampEnabled();
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 83);
        data[94] = (byte)descriptor.GetTimeZone();
        data[95] = Convert.ToByte(descriptor.GetProgramAction());
        data[96] = (byte)descriptor.GetClientSwapKey();
        data[97] = (byte)descriptor.GetServerSwapKey();
        return data;
    }

    public static byte[] BuildItemList(byte role, ItemList list, ChannelHost host)
    {
        // Roles 0 and 1 produce the same 32-byte layout through separate methods. Any other role
        // gives null.
        Logger.Write(String.Format(ResourceStrings2.Get(-231500935), role));
        if (role == 0)
        {
            return BuildItemListV0(list, host);
        }
        if (role == 1)
        {
            return BuildItemListV1(list, host);
        }
        return null;
    }

    public static byte[] BuildItemListV0(ItemList list, ChannelHost host)
    {
        byte[] data = new byte[32];
        // The list count comes first as a short. The loop, however, runs to the item count from
        // the host's settings, and the list's slot array must hold at least that many entries.
        byte[] buffer = ByteConverter.GetBytes((short)list.GetCount());
        buffer.CopyTo(data, 0);
        for (int i = 0; i < host.GetSettings().GetItemCount(); i++)
        {
            // Sources start at byte 2 and targets at byte 6, so the two columns stay apart only
            // for up to 4 items. A fifth source would land on the first target's byte.
            data[i + 2] = (byte)list.GetSlots()[i].GetSource();
            data[i + 6] = (byte)list.GetSlots()[i].GetTarget();
        }
        return data;
    }

    public static byte[] BuildItemListV1(ItemList list, ChannelHost host)
    {
        byte[] data = new byte[32];
        byte[] buffer = ByteConverter.GetBytes((short)list.GetCount());
        buffer.CopyTo(data, 0);
        for (int i = 0; i < host.GetSettings().GetItemCount(); i++)
        {
            data[i + 2] = (byte)list.GetSlots()[i].GetSource();
            data[i + 6] = (byte)list.GetSlots()[i].GetTarget();
        }
        return data;
    }

    public static byte[] BuildEmptyBlock(byte role)
    {
        // Returns a zeroed block whose size depends on the role: 516 bytes for role 0, 288 for
        // role 1, and null for any other role.
        Logger.Write(String.Format(ResourceStrings2.Get(-231500975), role));
        if (role == 0)
        {
            return new byte[516];
        }
        if (role == 1)
        {
            return new byte[288];
        }
        return null;
    }

    public static byte[] BuildReading(byte role, ChannelSink sink)
    {
        Logger.Write(String.Format(ResourceStrings2.Get(-231500986), role));
        if (role == 0)
        {
            return BuildReadingV0(sink);
        }
        if (role == 1)
        {
            return BuildReadingV1(sink);
        }
        return null;
    }

    public static byte[] BuildReadingV0(ChannelSink sink)
    {
        // Role 0 puts the mode in byte 0 and the enabled flag in byte 2, leaving bytes 1 and 3
        // zero.
        byte[] data = new byte[4];
        data[0] = (byte)sink.GetMode();
        data[2] = Convert.ToByte(sink.IsEnabled());
        return data;
    }

    public static byte[] BuildReadingV1(ChannelSink sink)
    {
        // Role 1 reverses the order, with enabled in byte 0 and mode in byte 1, and adds the zone
        // in byte 3. Byte 2 stays zero.
        byte[] data = new byte[4];
        data[0] = Convert.ToByte(sink.IsEnabled());
        data[1] = (byte)sink.GetMode();
        data[3] = (byte)sink.GetZone();
        return data;
    }

    public static byte[] BuildPlacement(byte role, Placement placement)
    {
        Logger.Write(String.Format(ResourceStrings2.Get(-231500901), role));
        if (role == 0)
        {
            return BuildPlacementV0(placement);
        }
        if (role == 1)
        {
            return BuildPlacementV1(placement);
        }
        return null;
    }

    public static byte[] BuildPlacementV0(Placement placement)
    {
        // Left and top each take one byte, so only their low 8 bits are kept, and visibility goes
        // in byte 2 as 0 or 1.
        byte[] data = new byte[4];
        data[0] = (byte)placement.GetLeft();
        data[1] = (byte)placement.GetTop();
        data[2] = Convert.ToByte(placement.IsVisible());
        return data;
    }

    public static byte[] BuildPlacementV1(Placement placement)
    {
        return null;
    }

    public static byte[] BuildConfig(byte role, ConfigBlock config)
    {
        // Only role 0 has a config layout; every other role gets null.
        Logger.Write(String.Format(ResourceStrings2.Get(-231500807), role));
        if (role == 0)
        {
            return BuildConfigV0(config);
        }
        return null;
    }

    public static byte[] BuildConfigV0(ConfigBlock config)
    {
        // The layout is id at 0, number at 2, address at 4, name text from 8 up to 41, and the
        // enabled flag at 42. Byte 43 stays zero.
        byte[] data = new byte[44];
        byte[] buffer = ByteConverter.GetBytes((short)config.Id);
        buffer.CopyTo(data, 0);
        buffer = ByteConverter.GetBytes((short)config.Number);
        buffer.CopyTo(data, 2);
        // The address is cast to long, but only the first 4 bytes fit before the name at offset 8.
        buffer = ByteConverter.GetBytes((long)config.Address);
        buffer.CopyTo(data, 4);
        buffer = ByteConverter.GetTextBytes(config.Name);
        // This copy runs after the address write, so it decides the content of bytes 8 onward.
        buffer.CopyTo(data, 8);
        data[42] = Convert.ToByte(config.Enabled);
        return data;
    }

    public static byte[] BuildRange(byte role, ChannelRecord range)
    {
        // Only role 0 has a range layout; other roles get null.
        Logger.Write(String.Format(ResourceStrings2.Get(-231500830), role));
        if (role == 0)
        {
            return BuildRangeV0(range);
        }
        return null;
    }

    public static byte[] BuildRangeV0(ChannelRecord range)
    {
        // The log call receives the unmodified Start and Stop values, before their top bytes are
        // replaced below.
        Logger.Write(String.Format(ResourceStrings2.Get(-231500856), range.GetId(), range.Start, range.Stop));
        byte[] data = new byte[12];
        int index = 0;
        data[index] = range.GetId();
        index++;
        data[index] = range.Kind;
        index++;
        // Bytes 2-3 are skipped and stay zero, so start and end begin at 4 and 8.
        index += 2;
        // Both range bounds have their top byte replaced by 2 before packing, so only the lower
        // bytes of Start and Stop reach the block.
        uint start = PackingUtils.ReplaceTopByte(2, (int)range.Start);
        byte[] buffer = ByteConverter.GetBytes((int)start);
        buffer.CopyTo(data, index);
        index += 4;
        uint end = PackingUtils.ReplaceTopByte(2, (int)range.Stop);
        buffer = ByteConverter.GetBytes((int)end);
        buffer.CopyTo(data, index);
        index += 4;
        return data;
    }

    public static byte[] BuildExtended(byte role, DeviceNames names)
    {
        // Roles 0 and 1 give layouts of very different sizes (236 and 20 bytes). Any other role
        // gets null.
        Logger.Write(String.Format(ResourceStrings2.Get(-231501278), role));
        if (role == 0)
        {
            return BuildExtendedV0(names);
        }
        if (role == 1)
        {
            return BuildExtendedV1(names);
        }
        return null;
    }

    public static byte[] BuildExtendedV0(DeviceNames names)
    {
        byte[] data = new byte[236];
        data[0] = (byte)names.GetAccountType();
        byte[] bytes;
        // Text fields are copied only when non-empty, so an absent value leaves its area zero. The
        // account semantic has bytes 1-17 before the dial account type at 18.
        if (!String.IsNullOrEmpty(names.GetAccountSemantic()))
        {
            bytes = Encoding.ASCII.GetBytes(names.GetAccountSemantic());
            bytes.CopyTo(data, 1);
        }

        bytes = ByteConverter.GetBytes((short)names.GetDialAccountType());
        bytes.CopyTo(data, 18);
        // The dial account text area runs from 20 to 115, and the equipment model text from 120 to
        // 215.
        if (!String.IsNullOrEmpty(names.GetDialAccount()))
        {
            bytes = Encoding.ASCII.GetBytes(names.GetDialAccount());
            bytes.CopyTo(data, 20);
        }

        bytes = ByteConverter.GetBytes((short)names.GetIdentity());
        bytes.CopyTo(data, 116);

        bytes = ByteConverter.GetBytes((short)names.GetContactType());
        bytes.CopyTo(data, 118);

        if (!String.IsNullOrEmpty(names.GetEquipmentModel()))
        {
            bytes = Encoding.ASCII.GetBytes(names.GetEquipmentModel());
            bytes.CopyTo(data, 120);
        }

        // These four numbers sit 4 bytes apart. The writes run in rising offset order, so any
        // bytes a converted long puts past its 4-byte slot are overwritten by the next field. The
        // reserve and host type writes at 232 and 234 come last.
        bytes = ByteConverter.GetBytes((long)names.GetSoftwareNumber());
        bytes.CopyTo(data, 216);
        bytes = ByteConverter.GetBytes((long)names.GetHardwareNumber());
        bytes.CopyTo(data, 220);
        bytes = ByteConverter.GetBytes((long)names.GetSuiteNumber());
        bytes.CopyTo(data, 224);
        bytes = ByteConverter.GetBytes((long)names.GetExtensionNumber());
        bytes.CopyTo(data, 228);

        bytes = ByteConverter.GetBytes((short)names.GetReserve());
        bytes.CopyTo(data, 232);

        data[234] = ByteConverter.ToByte(names.GetHostType());
        return data;
    }

    public static byte[] BuildExtendedV1(DeviceNames names)
    {
        byte[] data = new byte[20];
        // In the 20-byte role 1 layout, the work status and host type each take one byte at 0 and
        // 1.
        data[0] = Convert.ToByte(names.GetWorkStatus());
        data[1] = ByteConverter.ToByte(names.GetHostType());
        byte[] bytes;
        bytes = ByteConverter.GetBytes((short)names.GetIdentity());
        bytes.CopyTo(data, 2);

        // Role 1 stores suite before hardware (offsets 8 and 12), the reverse of role 0's order at
        // 220 and 224.
        bytes = ByteConverter.GetBytes((long)names.GetSoftwareNumber());
        bytes.CopyTo(data, 4);
        bytes = ByteConverter.GetBytes((long)names.GetSuiteNumber());
        bytes.CopyTo(data, 8);
        bytes = ByteConverter.GetBytes((long)names.GetHardwareNumber());
        bytes.CopyTo(data, 12);
        bytes = ByteConverter.GetBytes((long)names.GetExtensionNumber());
        // Only the first 4 converted bytes are copied, because the extension number at offset 16
        // must end at the array's last index, 19.
        Array.Copy(bytes, 0, data, 16, 4);
        return data;
    }

    public static byte[] BuildName(byte role, NameFields fields)
    {
        // Roles 0 and 1 share the first 100 bytes; role 1 appends a server section. Other roles
        // get null.
        Logger.Write(String.Format(ResourceStrings2.Get(-231501309), role));
        if (role == 0)
        {
            return BuildNameV0(fields);
        }
        if (role == 1)
        {
            return BuildNameV1(fields);
        }
        return null;
    }

    public static byte[] BuildNameV0(NameFields fields)
    {
        byte[] data = new byte[100];
        byte[] buffer;
        // The name text has bytes 0-95 before the account number at 96, and it is skipped when
        // empty.
        if (!String.IsNullOrEmpty(fields.GetName()))
        {
            buffer = Encoding.ASCII.GetBytes(fields.GetName());
            buffer.CopyTo(data, 0);
        }
        buffer = ByteConverter.GetBytes((short)fields.GetAccountNumber());
        buffer.CopyTo(data, 96);
        buffer = ByteConverter.GetBytes((short)fields.GetDeviceType());
        buffer.CopyTo(data, 98);
        return data;
    }

    public static byte[] BuildNameV1(NameFields fields)
    {
        // The 200-byte role 1 layout repeats the role 0 fields and adds the server name at 100-195
        // and the server number at 196. Bytes 198-199 stay zero.
        byte[] data = new byte[200];
        byte[] buffer;
        if (!String.IsNullOrEmpty(fields.GetName()))
        {
            buffer = Encoding.ASCII.GetBytes(fields.GetName());
            buffer.CopyTo(data, 0);
        }
        buffer = ByteConverter.GetBytes((short)fields.GetAccountNumber());
        buffer.CopyTo(data, 96);
        buffer = ByteConverter.GetBytes((short)fields.GetDeviceType());
        buffer.CopyTo(data, 98);
        if (!String.IsNullOrEmpty(fields.GetServerName()))
        {
            buffer = Encoding.ASCII.GetBytes(fields.GetServerName());
            buffer.CopyTo(data, 100);
        }
        buffer = ByteConverter.GetBytes((short)fields.GetServerNumber());
        buffer.CopyTo(data, 196);
        return data;
    }

    public static byte[] BuildPair(byte role, MeterSink sink)
    {
        // The role value does not change this layout: total goes at 0, current at 8, and bytes
        // 16-19 stay zero.
        byte[] data = new byte[20];
        byte[] buffer = ByteConverter.GetBytes(sink.GetTotal());
        buffer.CopyTo(data, 0);
        buffer = ByteConverter.GetBytes(sink.GetCurrent());
        buffer.CopyTo(data, 8);
        return data;
    }

    public static byte[] BuildFlag(byte role, FlagData flag)
    {
        byte[] data = new byte[4];
        // Only byte 0 carries the flag; the remaining 3 bytes stay zero.
        data[0] = ByteConverter.ToByte(flag.GetFlag());
        Logger.Write(String.Format(ResourceStrings2.Get(-231501222), flag.GetFlag()));
        return data;
    }

    public static byte[] EncodeBase(byte role, EncryptData encryptData, int index)
    {
        Logger.Write(String.Format(ResourceStrings2.Get(-231501242), encryptData.ID, encryptData.Number));
        byte[] data;
        byte[] buffer;
        // The 52-byte layout is id, number, then ASCII key text from 2 (room up to 15) and the
        // converted name from 16. The role and index arguments do not affect the layout.
        data = new byte[52];
        data[0] = (byte)encryptData.ID;
        data[1] = (byte)encryptData.Number;
        if (!String.IsNullOrEmpty(encryptData.Key))
        {
            buffer = Encoding.ASCII.GetBytes(encryptData.Key);
            buffer.CopyTo(data, 2);
        }
        if (!String.IsNullOrEmpty(encryptData.Name))
        {
            buffer = ByteConverter.GetTextBytes(encryptData.Name);
            buffer.CopyTo(data, 16);
        }
        return data;
    }

    public static byte[] EncodeARC(byte role, EncryptData encryptData, int index)
    {
        Logger.Write(String.Format(ResourceStrings2.Get(-231501158), encryptData.ID, encryptData.Number));
        byte[] data;
        byte[] buffer;
        data = new byte[44];
        data[0] = (byte)encryptData.ID;
        data[1] = (byte)encryptData.Number;
        // Unlike the base layout, the key goes through TryGetBytes and is written only if
        // conversion succeeds. It has bytes 2-7 before the name at 8.
        if (!String.IsNullOrEmpty(encryptData.Key))
        {
            if (ByteConverter.TryGetBytes(encryptData.Key, out buffer))
            {
                buffer.CopyTo(data, 2);
            }
        }
        if (!String.IsNullOrEmpty(encryptData.Name))
        {
            buffer = ByteConverter.GetTextBytes(encryptData.Name);
            buffer.CopyTo(data, 8);
        }
        return data;
    }

    public static byte[] EncodeAES(byte role, EncryptData encryptData, int index)
    {
        Logger.Write(String.Format(ResourceStrings2.Get(-231501059), encryptData.ID, encryptData.Number));
        byte[] data;
        byte[] buffer;
        // The 72-byte layout gives the key bytes 2-35 and starts the name at 36. As before, a key
        // that fails conversion leaves its bytes zero.
        data = new byte[72];
        data[0] = (byte)encryptData.ID;
        data[1] = (byte)encryptData.Number;
        if (!String.IsNullOrEmpty(encryptData.Key))
        {
            if (ByteConverter.TryGetBytes(encryptData.Key, out buffer))
            {
                buffer.CopyTo(data, 2);
            }
        }
        if (!String.IsNullOrEmpty(encryptData.Name))
        {
            buffer = ByteConverter.GetTextBytes(encryptData.Name);
            buffer.CopyTo(data, 36);
        }
        return data;
    }

    public static byte[] BuildChannelConfig(byte role, ChannelSettings settings)
    {
        // The 24-byte layout is enabled flag at 0, key bytes from 1 up to 19, then poll seconds at
        // 20 and cache seconds at 22.
        byte[] data = new byte[24];
        data[0] = Convert.ToByte(settings.GetEnabled());
        byte[] buffer;
        if (!String.IsNullOrEmpty(settings.GetKey()))
        {
            ByteConverter.TryGetBytes(settings.GetKey(), out buffer);
            buffer.CopyTo(data, 1);
        }
        buffer = ByteConverter.GetBytes((short)settings.GetPollSeconds());
        buffer.CopyTo(data, 20);
        buffer = ByteConverter.GetBytes((short)settings.GetCacheSeconds());
        buffer.CopyTo(data, 22);
        return data;
    }

    public static byte[] BuildDeviceConfig(byte role, ComponentItem item, ChannelHost host)
    {
        // Roles 0 and 1 give 234- and 238-byte layouts with the id, name and channel list placed
        // differently. Other roles get null.
        Logger.Write(String.Format(ResourceStrings2.Get(-231501104), role));
        if (role == 0)
        {
            return BuildDeviceConfigV0(item, host);
        }
        if (role == 1)
        {
            return BuildDeviceConfigV1(item, host);
        }
        return null;
    }

    public static byte[] BuildDeviceConfigV0(ComponentItem item, ChannelHost host)
    {
        byte[] data = new byte[234];
        data[0] = (byte)item.GetId();
        byte[] buffer;
        int index;
        int count = item.GetChannels().Count;
        // The channel count is cast to a single byte, so it can express counts up to 255 only.
        data[1] = (byte)count;
        index = 0;
        // Bytes 2-199 are first filled with 0xFF, so each of the 99 two-byte channel slots that no
        // channel fills reads 0xFFFF.
        byte[] filler = Enumerable.Repeat((byte)0xFF, 198).ToArray();
        filler.CopyTo(data, 2);
        foreach (IdGenerator channel in item.GetChannels())
        {
            // Channel numbers are written in enumeration order into consecutive slots. More than
            // 99 channels would run into the name area at 200.
            buffer = ByteConverter.GetBytes((short)channel.GetChannelNumber());
            buffer.CopyTo(data, index * 2 + 2);
            index++;
        }
        // The name area runs from 200 to the end of the array, 34 bytes.
        buffer = ByteConverter.GetTextBytes(item.GetName());
        if (buffer != null)
        {
            buffer.CopyTo(data, 200);
        }
        return data;
    }

    public static byte[] BuildDeviceConfigV1(ComponentItem item, ChannelHost host)
    {
        byte[] buffer;
        byte[] data = new byte[238];
        // In role 1 the id comes first in bytes 0-1, the name follows in 2-35, and the count goes
        // through ByteConverter at 36.
        buffer = ByteConverter.GetBytes(item.GetId());
        buffer.CopyTo(data, 0);
        buffer = ByteConverter.GetTextBytes(item.GetName());
        if (buffer != null)
        {
            buffer.CopyTo(data, 2);
        }
        int index;
        int count = item.GetChannels().Count;
        buffer = ByteConverter.GetBytes(count);
        buffer.CopyTo(data, 36);
        index = 0;
        // The 0xFF fill covers bytes 40-237, the last 198 bytes, giving the same 99 channel slots
        // as role 0 at a different base offset.
        byte[] filler = Enumerable.Repeat((byte)0xFF, 198).ToArray();
        filler.CopyTo(data, 40);
        foreach (IdGenerator channel in item.GetChannels())
        {
            buffer = ByteConverter.GetBytes((short)channel.GetChannelNumber());
            buffer.CopyTo(data, index * 2 + 40);
            index++;
        }
        return data;
    }

    public static byte[] BuildDeviceConfigShort(ComponentItem item)
    {
        // Id at 0 and name from 2; the 36-byte and 40-byte variants differ only in how many
        // trailing zero bytes follow the name.
        byte[] data = new byte[36];
        byte[] buffer = ByteConverter.GetBytes((short)item.GetId());
        buffer.CopyTo(data, 0);
        buffer = ByteConverter.GetTextBytes(item.GetName());
        if (buffer != null)
        {
            buffer.CopyTo(data, 2);
        }
        return data;
    }

    public static byte[] BuildDeviceConfigLong(ComponentItem item)
    {
        byte[] data = new byte[40];
        byte[] buffer = ByteConverter.GetBytes((short)item.GetId());
        buffer.CopyTo(data, 0);
        buffer = ByteConverter.GetTextBytes(item.GetName());
        if (buffer != null)
        {
            buffer.CopyTo(data, 2);
        }
        return data;
    }

    public static byte[] BuildChannelRecord(byte role, IdGenerator channel)
    {
        // Roles 0 and 1 give 84- and 76-byte channel records. Other roles get null.
        Logger.Write(String.Format(ResourceStrings2.Get(-231501114), role));
        if (role == 0)
        {
            return BuildChannelRecordV0(channel);
        }
        if (role == 1)
        {
            return BuildChannelRecordV1(channel);
        }
        return null;
    }

    public static byte[] BuildChannelRecordV0(IdGenerator channel)
    {
        byte[] data = new byte[84];
        // A null channel still yields a full-size record, all zero, so the caller's block layout
        // keeps its length.
        if (channel == null)
        {
            return data;
        }
        byte[] buffer = ByteConverter.GetBytes(channel.GetChannelNumber());
        buffer.CopyTo(data, 0);
        data[2] = (byte)(int)channel.GetMode();
        data[3] = (byte)channel.GetPowerLevel();
        // Role 0 stores power level before color code (bytes 3 and 4); role 1 swaps them.
        data[4] = (byte)channel.GetColorCode();
        data[5] = (byte)channel.GetTimeSlot();
        data[6] = (byte)channel.GetSquelchLevel();
        // Byte 7: bandwidth in bits 0-1, wideband in bit 2, scan mode in bits 3-5, using SetBits
        // as start bit and width.
        BitArray bits = new BitArray(8, false);
        ByteConverter.SetBits(channel.GetBandwidth(), 0, 2, ref bits);
        bits[2] = channel.IsWideband();
        ByteConverter.SetBits(channel.GetScanMode(), 3, 3, ref bits);
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 7);
        Logger.Write(String.Format(ResourceStrings2.Get(-231501521), channel.GetBandwidth()));
        buffer = ByteConverter.GetBytes((short)channel.GetZoneNumber());
        buffer.CopyTo(data, 8);
        // The name text has bytes 10-43, ending where the receive frequency begins at 44.
        buffer = ByteConverter.GetTextBytes(channel.GetName());
        if (buffer != null)
        {
            buffer.CopyTo(data, 10);
        }
        // Frequencies are scaled by one million and truncated to int, so 446.00625 becomes
        // 446006250. The decimal-to-int cast throws OverflowException once the scaled value
        // exceeds int.MaxValue, which is about 2147.48 before scaling.
        buffer = ByteConverter.GetBytes((int)(channel.GetRxFrequency() * 1000000m));
        buffer.CopyTo(data, 44);
        buffer = ByteConverter.GetBytes((int)(channel.GetTxFrequency() * 1000000m));
        buffer.CopyTo(data, 48);
        // Digital channels get only the group at 52-61 and analog channels only the group at
        // 64-83. Any other mode gets both, and since the two ranges do not overlap, the order of
        // the two calls does not matter.
        if (channel.GetMode() == SignalMode.Digital)
        {
            WritePrimaryFields(channel, ref data);
        }
        else if (channel.GetMode() == SignalMode.Analog)
        {
            WriteSecondaryFields(channel, ref data);
        }
        else
        {
            WritePrimaryFields(channel, ref data);
            WriteSecondaryFields(channel, ref data);
        }
        return data;
    }

    private static void WritePrimaryFields(IdGenerator channel, ref byte[] data)
    {
        // Bytes 56, 60 and 62-63 are never written here and stay zero.
        byte[] buffer = ByteConverter.GetBytes((short)channel.GetContact());
        buffer.CopyTo(data, 52);
        data[54] = (byte)channel.GetGroupListNumber();
        BitArray bits = new BitArray(8, false);
        // Byte 55: receive tone type in the low four bits, transmit tone type in the high four.
        ByteConverter.SetBits(channel.GetRxToneType(), 0, 4, ref bits);
        ByteConverter.SetBits(channel.GetTxToneType(), 4, 4, ref bits);
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 55);
        // Adding 130 shifts the threshold into byte range, so -120 becomes 10 and the span -130 to
        // 125 maps onto 0 to 255.
        data[57] = (byte)(channel.GetRssiThreshold() + 130);
        data[58] = (byte)channel.GetTimeoutSeconds();
        // Byte 59: bit 0 transmit forbidden, bits 1-3 link type, bit 4 locked, bit 5
        // talkaround.
        bits = new BitArray(8, false);
        bits[0] = channel.IsTxForbidden();
        ByteConverter.SetBits(channel.GetLinkType(), 1, 3, ref bits);
        bits[4] = channel.IsLocked();
        bits[5] = channel.IsTalkaround();
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 59);
        data[61] = ByteConverter.ToByte(channel.IsHighPower());
    }

    private static void WriteSecondaryFields(IdGenerator channel, ref byte[] data)
    {
        // Analog fields fill 64-83 in the role 0 record, and byte 76 stays zero between the PTT id
        // and the transmit subtone kind.
        data[64] = (byte)channel.GetRxCode();
        data[65] = (byte)channel.GetTxCode();
        data[66] = (byte)channel.GetEmergencySystem();
        data[67] = ByteConverter.ToByte(channel.IsSquelchOpen());
        data[68] = Convert.ToByte(channel.IsUnitEnabled());
        // The receive subtone triple is logged before it is written, with the same values that go
        // into bytes 69-73.
        Logger.Write(String.Format(ResourceStrings2.Get(-231501560), channel.GetRxSubtoneKind(), channel.GetRxSubtoneValue(), channel.GetRxSubtoneSuffix()));
        data[69] = (byte)channel.GetRxSubtoneKind();
        byte[] buffer = ByteConverter.GetBytes((short)channel.GetRxSubtoneValue());
        buffer.CopyTo(data, 70);
        buffer = ByteConverter.GetBytes((short)channel.GetRxSubtoneSuffix());
        buffer.CopyTo(data, 72);
        data[74] = (byte)channel.GetSignalingMode();
        data[75] = (byte)channel.GetPttId();
        data[77] = (byte)channel.GetTxSubtoneKind();
        buffer = ByteConverter.GetBytes((short)channel.GetTxSubtoneValue());
        buffer.CopyTo(data, 78);
        buffer = ByteConverter.GetBytes((short)channel.GetTxSubtoneSuffix());
        buffer.CopyTo(data, 80);
        data[82] = ByteConverter.ToByte(channel.IsScanEnabled());
        data[83] = (byte)channel.GetCompandMode();
    }

    public static byte[] BuildChannelRecordV1(IdGenerator channel)
    {
        // The role 1 record is 76 bytes. It has no zone number, so bytes 7-9 stay zero, and byte 5
        // is also never written.
        byte[] data = new byte[76];
        if (channel == null)
        {
            return data;
        }
        byte[] buffer = ByteConverter.GetBytes(channel.GetChannelNumber());
        buffer.CopyTo(data, 0);
        data[2] = (byte)(int)channel.GetMode();
        data[3] = (byte)channel.GetColorCode();
        data[4] = (byte)channel.GetPowerLevel();
        // Byte 6 packs squelch level into bit 0, bandwidth into bits 1-2, wideband into bit 3 and
        // scan mode into bits 6-7. Bits 4-5 stay clear.
        BitArray bits = new BitArray(8, false);
        ByteConverter.SetBits(channel.GetSquelchLevel(), 0, 1, ref bits);
        ByteConverter.SetBits(channel.GetBandwidth(), 1, 2, ref bits);
        bits[3] = channel.IsWideband();
        ByteConverter.SetBits(channel.GetScanMode(), 6, 2, ref bits);
        buffer = ByteConverter.GetBytes(bits);
        Logger.Write(String.Format(ResourceStrings2.Get(-231501480), channel.GetBandwidth(), channel.GetScanMode(), channel.IsWideband()));
        buffer.CopyTo(data, 6);
        buffer = ByteConverter.GetTextBytes(channel.GetName());
        if (buffer != null)
        {
            buffer.CopyTo(data, 10);
        }
        buffer = ByteConverter.GetBytes((int)(channel.GetRxFrequency() * 1000000m));
        buffer.CopyTo(data, 44);
        buffer = ByteConverter.GetBytes((int)(channel.GetTxFrequency() * 1000000m));
        buffer.CopyTo(data, 48);
        // The role 1 record uses the same mode rule as role 0, with the digital group ending at 63
        // and the analog group starting at 64, so mixed mode writes both without overlap.
        if (channel.GetMode() == SignalMode.Digital)
        {
            WritePrimaryFieldsV1(channel, ref data);
        }
        else if (channel.GetMode() == SignalMode.Analog)
        {
            WriteSecondaryFieldsV1(channel, ref data);
        }
        else
        {
            WritePrimaryFieldsV1(channel, ref data);
            WriteSecondaryFieldsV1(channel, ref data);
        }
        return data;
    }

    private static void WritePrimaryFieldsV1(IdGenerator channel, ref byte[] data)
    {
        byte[] buffer = ByteConverter.GetBytes((short)channel.GetContact());
        buffer.CopyTo(data, 52);
        data[54] = (byte)channel.GetGroupListNumber();
        BitArray bits = new BitArray(8, false);
        // Byte 55 holds only the color-code lock in bit 0. Bytes 56 and 60-62 stay zero.
        bits[0] = channel.IsColorCodeLocked();
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 55);
        data[57] = (byte)(channel.GetRssiThreshold() + 130);
        // Byte 58: transmit forbidden in bit 0, link type in bits 1-3, high power in bit 4. Role 0
        // keeps high power in its own byte at 61.
        bits = new BitArray(8, false);
        bits[0] = channel.IsTxForbidden();
        ByteConverter.SetBits(channel.GetLinkType(), 1, 3, ref bits);
        bits[4] = channel.IsHighPower();
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 58);
        data[59] = (byte)channel.GetLinkTarget();
        // Byte 63 carries the lock, talkaround and dual-slot flags in bits 2, 3 and 4.
        bits = new BitArray(8, false);
        bits[2] = channel.IsLocked();
        bits[3] = channel.IsTalkaround();
        bits[4] = channel.IsDualSlot();
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 63);
    }

    private static void WriteSecondaryFieldsV1(IdGenerator channel, ref byte[] data)
    {
        // Byte 64: the receive code is reduced to bit 0 and the emergency system fills bits 4-7,
        // unlike role 0, where each takes a whole byte.
        BitArray bits = new BitArray(8, false);
        ByteConverter.SetBits(channel.GetRxCode(), 0, 1, ref bits);
        ByteConverter.SetBits(channel.GetEmergencySystem(), 4, 4, ref bits);
        byte[] buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 64);
        // Byte 65: squelch open in bit 0, signaling mode in bits 2-3, PTT id in bit 4, scan in bit
        // 5, receive subtone kind in bits 6-7.
        bits = new BitArray(8, false);
        bits[0] = channel.IsSquelchOpen();
        ByteConverter.SetBits(channel.GetSignalingMode(), 2, 2, ref bits);
        ByteConverter.SetBits(channel.GetPttId(), 4, 1, ref bits);
        bits[5] = channel.IsScanEnabled();
        ByteConverter.SetBits(channel.GetRxSubtoneKind(), 6, 2, ref bits);
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 65);
        // Byte 66: transmit subtone kind in bits 0-1 and compand mode in bit 2. Byte 67 stays zero
        // before the subtone values at 68.
        bits = new BitArray(8, false);
        ByteConverter.SetBits(channel.GetTxSubtoneKind(), 0, 2, ref bits);
        ByteConverter.SetBits(channel.GetCompandMode(), 2, 1, ref bits);
        buffer = ByteConverter.GetBytes(bits);
        buffer.CopyTo(data, 66);
        buffer = ByteConverter.GetBytes((short)channel.GetRxSubtoneValue());
        buffer.CopyTo(data, 68);
        buffer = ByteConverter.GetBytes((short)channel.GetRxSubtoneSuffix());
        buffer.CopyTo(data, 70);
        buffer = ByteConverter.GetBytes((short)channel.GetTxSubtoneValue());
        buffer.CopyTo(data, 72);
        buffer = ByteConverter.GetBytes((short)channel.GetTxSubtoneSuffix());
        buffer.CopyTo(data, 74);
    }

    public static byte[] BuildFlagEmpty(FlagData flag)
    {
        // Returns a zeroed block of the same 4-byte size as BuildFlag, whatever the flag holds.
        return new byte[4];
    }

    public static byte[] BuildEmpty52Block(EmptyPayload payload)
    {
        // Zeroed 52-byte block, the same size as the EncodeBase layout; the payload argument is
        // not read.
        return new byte[52];
    }

    public static byte[] BuildEmpty20Block(ReservedBlock block)
    {
        // Zeroed 20-byte block, matching the role 1 extended layout in size; the argument is not
        // read.
        return new byte[20];
    }

    public static byte[] BuildEmpty44Block(ItemGroup group)
    {
        // Zeroed 44-byte block, the same size as the ARC layout and the role 0 config layout; the
        // group argument is not read.
        return new byte[44];
    }
}
