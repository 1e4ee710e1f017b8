/*
 * Turns raw reply payloads from a device into values on caller-supplied data objects, with one
 * group of methods per kind of payload. Each Dispatch method logs the payload type, then sends
 * type 0 to the V1 reader and type 1 to the V2 reader; the record and item dispatchers accept only
 * type 0. Any other type returns false without reading the bytes. Readers take values from fixed
 * byte offsets, find an existing object by id in a collection or create one, and write through
 * setters. Most of them log any exception and still return true, so a short buffer leaves every
 * field before the failing offset already set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 解析设备回传的数据包,并写入对应的数据对象.
/// </summary>
internal static class SignalParser
{
    #region 表头

    /// <summary>
    /// Has no try/catch, so a buffer shorter than the table throws to the caller. Byte 0 is used
    /// both as Type and as the number of 12-byte entries; byte 1 is the status.
    /// </summary>
    public static ReplyPacket ReadEntryTable(byte[] data)
    {
        ReplyPacket packet = new ReplyPacket();
        packet.Type = data[0];
        packet.Status = data[1];
        packet.Entries = new List<Record>();
        // Stride between entries. Entry i starts at i*12+4: for i=0 the timestamp is at 4, the
        // counter at 8 and the code at 12; for i=1 they are at 16, 20 and 24.
        int size = 12;
        for (int i = 0; i < packet.Type; i++)
        {
            Record record = new Record();
            record.Timestamp = (uint)ByteConverter.ToInt32(data, i * size + 4);
            record.Counter = (uint)ByteConverter.ToInt32(data, i * size + 8);
            record.Code = ByteConverter.ToUInt16(data, i * size + 12);
            packet.Entries.Add(record);
        }
        return packet;
    }

    /// <summary>
    /// Reads a 6-character ASCII model name and a 2-byte code, looks up the product, and fills in
    /// channel, band limits and version. Any exception resets header to null and returns false, so
    /// callers never get a partly built header.
    /// </summary>
    public static bool TryReadDeviceInfo(byte[] data, out DeviceHeader header)
    {
        try
        {
            string model = Encoding.ASCII.GetString(data, 0, 6);
            // Explicit big-endian read: bytes 0x01 then 0x02 give 258. The same code is used both
            // for the product lookup and for the channel lookup below.
            int code = (data[6] << 8) + data[7];
            ProductInfo product = DeviceRegistry.FindEntry(model, code);
            if (product == null)
            {
                header = null;
                return false;
            }
            header = new DeviceHeader(product);
            ChannelBase channel = DeviceRegistry.FindStatusCode(product.GetChannels(), code);
            header.SetChannel(channel);
            // Band limits are two 16-bit values at bytes 8-9 and 10-11, wrapped into BandLimits as
            // low then high.
            int low = ByteConverter.ToUInt16(data, 8);
            int high = ByteConverter.ToUInt16(data, 10);
            header.SetBandLimits(new BandLimits(low, high));
            // Bytes 12, 13 and 14 become major, minor and build, so 2, 1, 5 gives version 2.1.5.
            header.SetVersion(new Version((int)data[12], (int)data[13], (int)data[14]));
            return true;
        }
        catch
        {
            header = null;
            return false;
        }
    }

    #endregion

    #region 状态

    /// <summary>
    /// Only the V2 reader uses placement; a type 0 status leaves it untouched.
    /// </summary>
    public static bool DispatchStatus(byte type, byte[] data, ComponentDescriptor component, Placement placement)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500481), type));
        if (type == 0)
            return ReadStatusV1(data, component);
        return type == 1 && ReadStatusV2(data, component, placement);
    }

    /// <summary>
    /// Unlike most readers here, returns false after logging an exception. Setters before the
    /// failing offset have already run, so the component may be partly updated.
    /// </summary>
    public static bool ReadStatusV1(byte[] data, ComponentDescriptor component)
    {
        try
        {
            component.GetAccount().SetCode(ByteConverter.ToInt32(data, 0));
            component.SetSerialNumber(ByteConverter.ToInt32(data, 4));
            component.SetName(ByteConverter.ToText(data, 8, 34));
            component.SetReceivedBytes((int)ByteConverter.ToUInt16(data, 42));   //接收数据总数
            component.SetReceivedPackets((int)ByteConverter.ToUInt16(data, 44)); //接收包数
            component.SetSentBytes((int)ByteConverter.ToUInt16(data, 46));       //发送数据总数
            component.SetSentPackets((int)ByteConverter.ToUInt16(data, 48));     //发送包数
            component.SetLevel((int)data[50]);
            component.SetOnline(ByteConverter.ToBoolean(data[51]));
            #region 读取状态字
            // Only bits 0, 1, 5, 6 and 7 of byte 53 are read. Channel and scene mode become 0 or 1
            // from a single bit.
            BitArray bits = ByteConverter.GetBits(data, 53, 1);
            component.SetActive(bits[0]);
            component.SetLightOn(bits[1]);
            component.SetChannelMode(Convert.ToInt32(bits[5]));
            component.SetSceneMode(Convert.ToInt32(bits[6]));
            component.SetLocked(bits[7]);
            #endregion
            // One byte in tenths: 123 gives 12.3, and the range is 0.0 to 25.5.
            component.SetVoltage((decimal)data[61] / 10.0m);                   //电压
            component.SetProgramTime((int)ByteConverter.ToUInt16(data, 62));
            component.SetLampOn(ByteConverter.ToBoolean(data[65]));
            // The byte is shifted right by one first, so bit 0 of byte 66 has no effect on the
            // timer flag.
            component.SetTimerEnabled(ByteConverter.ToBoolean((byte)(data[66] >> 1)));
            component.SetRemainingMinutes((int)data[67]);
            component.SetTimerValue((int)ByteConverter.ToUInt16(data, 68));
            component.SetRemainingHours((int)ByteConverter.ToUInt16(data, 70));
            component.SetEncryptKey(ByteConverter.ToInt32(data, 72));
            // The cast to sbyte makes bytes 128-255 negative, so 255 gives -1. Day, hour and
            // minute stay 0-255.
            component.SetMonth((sbyte)data[76]);
            component.SetDay((int)data[77]);
            component.SetHour((int)data[78]);
            component.SetMinute((int)data[79]);
            return true;
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return false;
    }

    /// <summary>
    /// Returns false on an exception, like V1, with earlier setters already applied. The layout
    /// differs from V1: the name starts at byte 0 and the counters at 44, and placement bits come
    /// from byte 83.
    /// </summary>
    public static bool ReadStatusV2(byte[] data, ComponentDescriptor component, Placement placement)
    {
        try
        {
            component.SetName(ByteConverter.ToText(data, 0, 34));
            component.SetVoltage((decimal)data[43] / 10.0m);                   //电压
            component.SetReceivedBytes((int)ByteConverter.ToUInt16(data, 44));
            component.SetReceivedPackets((int)ByteConverter.ToUInt16(data, 46));
            component.SetSentBytes((int)ByteConverter.ToUInt16(data, 48));
            component.SetTimerValue((int)ByteConverter.ToUInt16(data, 52));
            component.SetRemainingHours((int)ByteConverter.ToUInt16(data, 54));
            component.SetLevel((int)data[56]);
            component.SetOnline(ByteConverter.ToBoolean(data[57]));
            component.SetTriggerMode((int)data[58]);
            // Logs the trigger mode just read, read back through the getter.
            Logger.Write(string.Format(ResourceStrings2.Get(-231500536), component.GetTriggerMode()));
            component.SetActive(ByteConverter.ToBoolean(data[59]));
            // Only bit 2 of byte 60 is used, as the alarm flag.
            BitArray bits = ByteConverter.GetBits(data, 60, 1);
            component.SetAlarm(bits[2]);
            component.SetLampOn(ByteConverter.ToBoolean(data[61]));
            component.SetRemainingMinutes((int)ByteConverter.ToUInt16(data, 70));
            component.SetEncryptKey(ByteConverter.ToInt32(data, 72));
            #region 读取状态字
            // Left and top each take one bit of byte 83, so a V2 status can only set them to 0 or
            // 1. This differs from the full bytes used by ReadPlacementV1.
            bits = ByteConverter.GetBits(data, 83, 1);
            placement.SetLeft(ByteConverter.ReadBits(bits, 3, 1));
            placement.SetTop(ByteConverter.ReadBits(bits, 4, 1));
            placement.SetVisible(bits[5]);
            component.SetLocked(bits[6]);
            #endregion
            component.SetMonth((sbyte)data[94]);
            component.SetDay((int)data[95]);
            component.SetHour((int)data[96]);
            component.SetMinute((int)data[97]);
            return true;
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return false;
    }

    #endregion

    #region 等级

    /// <summary>
    /// Dispatches level-slot payloads by type, as the other Dispatch methods do.
    /// </summary>
    public static bool DispatchLevels(byte type, byte[] data, ItemList list)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500431), type));
        if (type == 0)
            return ReadLevelsV1(data, list);
        return type == 1 && ReadLevelsV2(data, list);
    }

    /// <summary>
    /// Returns true even when an exception is logged. The first four slots take sources from bytes
    /// 2-5 and targets from bytes 6-9, so slot i reads bytes i+2 and i+6: slot 3 reads 5 and 9.
    /// GetSlots() must hold at least four entries, or the loop throws and is logged.
    /// </summary>
    public static bool ReadLevelsV1(byte[] data, ItemList list)
    {
        try
        {
            list.SetCount((int)ByteConverter.ToUInt16(data, 0));
            for (int i = 0; i < 4; i++)
            {
                list.GetSlots()[i].SetSource((int)data[i + 2]);
                list.GetSlots()[i].SetTarget((int)data[i + 6]);
            }
            // V1 also fills the default slot from bytes 10 and 11; V2 leaves it unchanged.
            list.DefaultSlot.SetSource((int)data[10]);
            list.DefaultSlot.SetTarget((int)data[11]);
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    public static bool ReadLevelsV2(byte[] data, ItemList list)
    {
        try
        {
            list.SetCount((int)ByteConverter.ToUInt16(data, 0));
            for (int i = 0; i < 4; i++)
            {
                list.GetSlots()[i].SetSource((int)data[i + 2]);
                list.GetSlots()[i].SetTarget((int)data[i + 6]);
            }
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    #endregion

    #region 通道

    public static bool DispatchChannels(byte type, byte[] data, ChannelSink sink)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500471), type));
        if (type == 0)
            return ReadChannelsV1(data, sink);
        return type == 1 && ReadChannelsV2(data, sink);
    }

    /// <summary>
    /// Mode is at byte 0 and the enabled flag at byte 2; byte 1 is not read. V1 does not set a
    /// zone.
    /// </summary>
    public static bool ReadChannelsV1(byte[] data, ChannelSink sink)
    {
        try
        {
            sink.SetMode((int)data[0]);
            sink.SetEnabled(ByteConverter.ToBoolean(data[2]));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// The order differs from V1: enabled is at byte 0, mode at byte 1 and zone at byte 3, with
    /// byte 2 skipped.
    /// </summary>
    public static bool ReadChannelsV2(byte[] data, ChannelSink sink)
    {
        try
        {
            sink.SetEnabled(ByteConverter.ToBoolean(data[0]));
            sink.SetMode((int)data[1]);
            sink.SetZone((int)data[3]);
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    #endregion

    #region 位置

    public static bool DispatchPlacement(byte type, byte[] data, Placement placement)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500370), type));
        if (type == 0)
            return ReadPlacementV1(data, placement);
        return type == 1 && AcceptPlacement(data, placement);
    }

    /// <summary>
    /// Left and top are full bytes (0-255) here, and visibility is byte 2.
    /// </summary>
    public static bool ReadPlacementV1(byte[] data, Placement placement)
    {
        try
        {
            placement.SetLeft((int)data[0]);
            placement.SetTop((int)data[1]);
            placement.SetVisible(ByteConverter.ToBoolean(data[2]));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    public static bool AcceptPlacement(byte[] data, Placement placement)
    {
        return true;
    }

    #endregion

    #region 配置记录

    public static bool DispatchRecords(byte type, byte[] data, EntryCollection entries)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500404), type));
        return type == 0 && ReadRecordList(data, entries);
    }

    /// <summary>
    /// Matches by the 16-bit id at bytes 0-1. The first block with that id is updated in place and
    /// the loop stops; with no match a new block is appended. Both paths read the same layout:
    /// number at 2, address at 4, name in bytes 8-39 and enabled at 42, with bytes 40-41 not read.
    /// </summary>
    public static bool ReadRecordList(byte[] data, EntryCollection entries)
    {
        try
        {
            bool found = false;
            ushort id = ByteConverter.ToUInt16(data, 0);
            foreach (ConfigBlock block in entries)
            {
                if (block.Id == id)
                {
                    found = true;
                    block.Number = ByteConverter.ToUInt16(data, 2);
                    block.Address = (uint)ByteConverter.ToInt32(data, 4);
                    block.Name = ByteConverter.ToText(data, 8, 32);
                    block.Enabled = ByteConverter.ToBoolean(data[42]);
                    break;
                }
            }
            if (!found)
            {
                ConfigBlock block = new ConfigBlock();
                block.Id = id;
                block.Number = ByteConverter.ToUInt16(data, 2);
                block.Address = (uint)ByteConverter.ToInt32(data, 4);
                block.Name = ByteConverter.ToText(data, 8, 32);
                block.Enabled = ByteConverter.ToBoolean(data[42]);
                // Added only after every field is read, so a buffer that throws before this point
                // adds nothing.
                entries.Add(block);
            }
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    #endregion

    #region 名称

    public static bool DispatchNames(byte type, byte[] data, DeviceNames names)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500299), type));
        if (type == 0)
            return ReadNamesV1(data, names);
        return type == 1 && ReadNamesV2(data, names);
    }

    /// <summary>
    /// Fixed layout of 235 bytes: type, a 17-byte device name, group id and 96-byte name, site and
    /// zone ids, a 96-byte site name, four 32-bit serials, revision and enabled flag at 234.
    /// </summary>
    public static bool ReadNamesV1(byte[] data, DeviceNames names)
    {
        try
        {
            names.SetDeviceType((int)data[0]);
            // Encoding.ASCII turns bytes above 127 into '?', and Trim('?') removes only leading
            // and trailing '?' characters, not ones inside the name.
            names.SetDeviceName(Encoding.ASCII.GetString(data, 1, 17).Trim('?'));
            names.SetGroupId((int)ByteConverter.ToUInt16(data, 18));
            names.SetGroupName(Encoding.ASCII.GetString(data, 20, 96).Trim('?'));
            names.SetSiteId((int)ByteConverter.ToUInt16(data, 116));
            names.SetZoneId((int)ByteConverter.ToUInt16(data, 118));
            names.SetSiteName(Encoding.ASCII.GetString(data, 120, 96).Trim('?'));
            names.SetDeviceSerial((uint)ByteConverter.ToInt32(data, 216));
            names.SetGroupSerial((uint)ByteConverter.ToInt32(data, 220));
            names.SetSiteSerial((uint)ByteConverter.ToInt32(data, 224));
            names.SetZoneSerial((uint)ByteConverter.ToInt32(data, 228));
            names.SetRevision((int)ByteConverter.ToUInt16(data, 232));
            names.SetEnabled(ByteConverter.ToBoolean(data[234]));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Sets only the flags, site id and four serials, so names, group id and zone id keep their
    /// earlier values. The order of the serials differs from V1: site comes before group.
    /// </summary>
    public static bool ReadNamesV2(byte[] data, DeviceNames names)
    {
        try
        {
            names.SetDeviceActive(ByteConverter.ToBoolean(data[0]));
            names.SetEnabled(ByteConverter.ToBoolean(data[1]));
            names.SetSiteId((int)ByteConverter.ToUInt16(data, 2));
            names.SetDeviceSerial((uint)ByteConverter.ToInt32(data, 4));
            names.SetSiteSerial((uint)ByteConverter.ToInt32(data, 8));
            names.SetGroupSerial((uint)ByteConverter.ToInt32(data, 12));
            names.SetZoneSerial((uint)ByteConverter.ToInt32(data, 16));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    #endregion

    #region 字段

    public static bool DispatchFields(byte type, byte[] data, NameFields fields)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500330), type));
        if (type == 0)
            return ReadFieldsV1(data, fields);
        return type == 1 && ReadFieldsV2(data, fields);
    }

    /// <summary>
    /// The title is not trimmed, so any padding in the 96 bytes stays in the string. The two ids
    /// follow at 96 and 98.
    /// </summary>
    public static bool ReadFieldsV1(byte[] data, NameFields fields)
    {
        try
        {
            fields.SetTitle(Encoding.ASCII.GetString(data, 0, 96));
            fields.SetTitleId((int)ByteConverter.ToUInt16(data, 96));
            fields.SetSubtitleId((int)ByteConverter.ToUInt16(data, 98));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Same first 100 bytes as V1, plus a 96-byte subtitle at 100 and a style value at 196.
    /// </summary>
    public static bool ReadFieldsV2(byte[] data, NameFields fields)
    {
        try
        {
            fields.SetTitle(Encoding.ASCII.GetString(data, 0, 96));
            fields.SetTitleId((int)ByteConverter.ToUInt16(data, 96));
            fields.SetSubtitleId((int)ByteConverter.ToUInt16(data, 98));
            fields.SetSubtitle(Encoding.ASCII.GetString(data, 100, 96));
            fields.SetStyle((int)ByteConverter.ToUInt16(data, 196));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    #endregion

    #region 计量

    /// <summary>
    /// Total is a 32-bit value at bytes 0-3 and current at 8-11; bytes 4-7 are not read.
    /// </summary>
    public static bool ReadMeter(byte type, byte[] data, MeterSink sink)
    {
        try
        {
            sink.SetTotal(ByteConverter.ToInt32(data, 0));
            sink.SetCurrent(ByteConverter.ToInt32(data, 8));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    #endregion

    #region 节点

    public static bool DispatchNodes(byte type, byte[] data, NodeList nodes, List<IdGenerator> sensors)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500755), type));
        if (type == 0)
            return ReadNodesV1(data, nodes, sensors);
        return type == 1 && ReadNodesV2(data, nodes, sensors);
    }

    /// <summary>
    /// The node id is one byte at 0 and the sensor count is byte 1. Sensor ids are at even offsets
    /// 2, 4, 6 and so on, one byte each: a count of 3 reads bytes 2, 4 and 6. The name comes last,
    /// from byte 200.
    /// </summary>
    public static bool ReadNodesV1(byte[] data, NodeList nodes, List<IdGenerator> sensors)
    {
        try
        {
            int id = data[0];
            ComponentItem item = nodes.Find(id);
            if (item == null)
            {
                item = new ComponentItem();
                item.SetId(id);
                nodes.Add(item);
            }
            int count = data[1];
            // Channels are appended to the node's list and not cleared first, so reading the same
            // node again adds its sensors again.
            for (int i = 0; i < count; i++)
            {
                IdGenerator sensor = null;
                id = data[i * 2 + 2];
                foreach (IdGenerator candidate in sensors)
                {
                    if (candidate.GetId() == id)
                    {
                        sensor = candidate;
                        break;
                    }
                }
                // A sensor found in the list is attached by reference. A new one gets its position
                // in the payload as its order (1-based) and is attached to the node, but it is not
                // added to the sensor list.
                if (sensor == null)
                {
                    sensor = new IdGenerator();
                    sensor.SetId(id);
                    sensor.SetOrder(i + 1);
                    item.GetChannels().Add(sensor);
                }
                else
                {
                    item.GetChannels().Add(sensor);
                }
            }
            // Read after the loop, so a count large enough to run past the buffer throws before
            // the name is set.
            item.SetName(ByteConverter.ToText(data, 200, 32));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// The V2 layout uses a 16-bit node id, puts the name at 2-33 and the 16-bit count at 36-37,
    /// and reads sensor ids from byte 40 at every second byte. The name is set before the loop, so
    /// it survives a failing loop.
    /// </summary>
    public static bool ReadNodesV2(byte[] data, NodeList nodes, List<IdGenerator> sensors)
    {
        try
        {
            int id = ByteConverter.ToUInt16(data, 0);
            ComponentItem item = nodes.Find(id);
            if (item == null)
            {
                item = new ComponentItem();
                item.SetId(id);
                nodes.Add(item);
            }
            item.SetName(ByteConverter.ToText(data, 2, 32));
            int count = ByteConverter.ToUInt16(data, 36);
            for (int i = 0; i < count; i++)
            {
                IdGenerator sensor = null;
                id = data[i * 2 + 40];
                foreach (IdGenerator candidate in sensors)
                {
                    if (candidate.GetId() == id)
                    {
                        sensor = candidate;
                        break;
                    }
                }
                if (sensor == null)
                {
                    sensor = new IdGenerator();
                    sensor.SetId(id);
                    sensor.SetOrder(i + 1);
                    item.GetChannels().Add(sensor);
                }
                else
                {
                    item.GetChannels().Add(sensor);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Find-or-create by the 16-bit id, then set the name from bytes 2-33. There is no try/catch,
    /// so a short buffer throws to the caller.
    /// </summary>
    public static bool ReadNodeIndex(byte[] data, NodeList nodes)
    {
        int id = ByteConverter.ToUInt16(data, 0);
        ComponentItem item = nodes.Find(id);
        if (item == null)
        {
            item = new ComponentItem();
            item.SetId(id);
            nodes.Add(item);
        }
        item.SetName(ByteConverter.ToText(data, 2, 32));
        return true;
    }

    public static bool ReadNodeIndexV2(byte[] data, NodeList nodes)
    {
        int id = ByteConverter.ToUInt16(data, 0);
        ComponentItem item = nodes.Find(id);
        if (item == null)
        {
            item = new ComponentItem();
            item.SetId(id);
            nodes.Add(item);
        }
        item.SetName(ByteConverter.ToText(data, 2, 32));
        return true;
    }

    #endregion

    #region 传感器

    public static bool DispatchSensors(byte type, byte[] data, List<IdGenerator> sensors)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500791), type));
        if (type == 0)
            return ReadSensorsV1(data, sensors);
        return type == 1 && ReadSensorsV2(data, sensors);
    }

    /// <summary>
    /// Finds the sensor by the 16-bit id at bytes 0-1 or creates one. A new sensor joins the list
    /// only after every field has parsed, so a failing read drops it, while an existing sensor may
    /// be left partly updated.
    /// </summary>
    public static bool ReadSensorsV1(byte[] data, List<IdGenerator> sensors)
    {
        try
        {
            IdGenerator sensor = null;
            int id = ByteConverter.ToUInt16(data, 0);
            foreach (IdGenerator candidate in sensors)
            {
                if (candidate.GetId() == id)
                {
                    sensor = candidate;
                    break;
                }
            }
            bool isNew = sensor == null;
            if (isNew)
            {
                sensor = new IdGenerator();
                sensor.SetId(id);
            }
            // Mode is set before the branch below, which decides which sub-layout is read.
            sensor.SetMode((SignalMode)data[2]);
            sensor.SetPowerLevel((int)data[3]);
            sensor.SetColorCode((int)data[4]);
            sensor.SetTimeSlot((int)data[5]);
            sensor.SetSquelchLevel((int)data[6]);
            BitArray bits = ByteConverter.GetBits(data, 7, 1);
            // Bandwidth is the 2-bit field at bits 0-1 and the scan mode the 3-bit field at bits
            // 3-5 of byte 7.
            sensor.SetBandwidth(ByteConverter.ReadBits(bits, 0, 2));
            Logger.Write(string.Format(ResourceStrings2.Get(-231500696), sensor.GetBandwidth()));
            sensor.SetWideband(bits[2]);
            sensor.SetScanMode(ByteConverter.ReadBits(bits, 3, 3));
            sensor.SetZoneNumber((int)ByteConverter.ToUInt16(data, 8));
            sensor.SetName(ByteConverter.ToText(data, 10, 32));
            // The frequencies are in millionths: 1500000 gives 1.5, and -250000 gives -0.25.
            sensor.SetRxFrequency((decimal)ByteConverter.ToInt32(data, 44) / 1000000m);
            sensor.SetTxFrequency((decimal)ByteConverter.ToInt32(data, 48) / 1000000m);
            // Digital reads only the digital block and Analog only the analog block; any other
            // mode value reads both.
            if (sensor.GetMode() == SignalMode.Digital)
            {
                ReadDigitalPart(sensor, data);
            }
            else if (sensor.GetMode() == SignalMode.Analog)
            {
                ReadAnalogPart(sensor, data);
            }
            else
            {
                ReadDigitalPart(sensor, data);
                ReadAnalogPart(sensor, data);
            }
            if (isNew)
                sensors.Add(sensor);
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Digital block for V1, bytes 52-61. Byte 56 is not read, nor are bits 6-7 of byte 59.
    /// </summary>
    private static void ReadDigitalPart(IdGenerator sensor, byte[] data)
    {
        sensor.SetContact((int)ByteConverter.ToUInt16(data, 52));
        sensor.SetGroupListNumber((int)data[54]);
        BitArray bits = ByteConverter.GetBits(data, 55, 1);
        // The low four bits and high four bits of byte 55 give the receive and transmit tone
        // types, each 0-15.
        sensor.SetRxToneType(ByteConverter.ReadBits(bits, 0, 4));
        sensor.SetTxToneType(ByteConverter.ReadBits(bits, 4, 4));
        // Offset by 130: a byte of 40 gives -90, and the full range is -130 to 125.
        sensor.SetRssiThreshold(data[57] - 130);
        sensor.SetTimeoutSeconds((int)data[58]);
        bits = ByteConverter.GetBits(data, 59, 1);
        sensor.SetTxForbidden(bits[0]);
        sensor.SetLinkType(ByteConverter.ReadBits(bits, 1, 3));
        // Maps the 3-bit link type to a source: 0 or 1 gives 0, 5 gives 1, and 2, 3, 4, 6 and 7
        // give 2.
        if (sensor.GetLinkType() == 0 || sensor.GetLinkType() == 1)
        {
            sensor.SetLinkSource(0);
        }
        else if (sensor.GetLinkType() == 5)
        {
            sensor.SetLinkSource(1);
        }
        else
        {
            sensor.SetLinkSource(2);
        }
        sensor.SetLocked(bits[4]);
        sensor.SetTalkaround(bits[5]);
        sensor.SetLinkTarget((int)data[60]);
        sensor.SetHighPower(ByteConverter.ToBoolean(data[61]));
    }

    /// <summary>
    /// Analog block for V1, bytes 64-83, each setting mostly a whole byte or a 16-bit value. Byte
    /// 76 is not read.
    /// </summary>
    private static void ReadAnalogPart(IdGenerator sensor, byte[] data)
    {
        sensor.SetRxCode((int)data[64]);
        sensor.SetTxCode((int)data[65]);
        sensor.SetEmergencySystem((int)data[66]);
        sensor.SetSquelchOpen(ByteConverter.ToBoolean(data[67]));
        sensor.SetUnitEnabled(ByteConverter.ToBoolean(data[68]));
        sensor.SetRxSubtoneKind((int)data[69]);
        sensor.SetRxSubtoneValue((int)ByteConverter.ToUInt16(data, 70));
        sensor.SetRxSubtoneSuffix((int)ByteConverter.ToUInt16(data, 72));
        // The receive subtone is derived from its kind, value and suffix, so these three setters
        // must run first.
        sensor.SetRxSubtone(Converter.ToDecimal(new IntTriplet(sensor.GetRxSubtoneKind(), sensor.GetRxSubtoneValue(), sensor.GetRxSubtoneSuffix())));
        sensor.SetSignalingMode((int)data[74]);
        sensor.SetPttId((int)data[75]);
        sensor.SetTxSubtoneKind((int)data[77]);
        sensor.SetTxSubtoneValue((int)ByteConverter.ToUInt16(data, 78));
        sensor.SetTxSubtoneSuffix((int)ByteConverter.ToUInt16(data, 80));
        // The transmit subtone is derived from its three parts in the same way, after they are
        // set.
        sensor.SetTxSubtone(Converter.ToDecimal(new IntTriplet(sensor.GetTxSubtoneKind(), sensor.GetTxSubtoneValue(), sensor.GetTxSubtoneSuffix())));
        sensor.SetScanEnabled(ByteConverter.ToBoolean(data[82]));
        sensor.SetCompandMode((int)data[83]);
    }

    /// <summary>
    /// Same lookup and add-at-end rule as V1, but colour code and power level swap bytes, and the
    /// flags are packed into byte 6.
    /// </summary>
    public static bool ReadSensorsV2(byte[] data, List<IdGenerator> sensors)
    {
        try
        {
            IdGenerator sensor = null;
            int id = ByteConverter.ToUInt16(data, 0);
            foreach (IdGenerator candidate in sensors)
            {
                if (candidate.GetId() == id)
                {
                    sensor = candidate;
                    break;
                }
            }
            bool isNew = sensor == null;
            if (isNew)
            {
                sensor = new IdGenerator();
                sensor.SetId(id);
            }
            sensor.SetMode((SignalMode)data[2]);
            sensor.SetColorCode((int)data[3]);
            sensor.SetPowerLevel((int)data[4]);
            BitArray bits = ByteConverter.GetBits(data, 6, 1);
            sensor.SetSquelchLevel(ByteConverter.ReadBits(bits, 0, 1));
            sensor.SetBandwidth(ByteConverter.ReadBits(bits, 1, 2));
            sensor.SetWideband(bits[3]);
            // The scan mode is a 2-bit field here (bits 6-7), against 3 bits in V1, so its range is
            // 0-3.
            sensor.SetScanMode(ByteConverter.ReadBits(bits, 6, 2));
            Logger.Write(string.Format(ResourceStrings2.Get(-231500719), sensor.GetBandwidth(), sensor.GetScanMode()));
            sensor.SetName(ByteConverter.ToText(data, 10, 32));
            sensor.SetRxFrequency((decimal)ByteConverter.ToInt32(data, 44) / 1000000m);
            sensor.SetTxFrequency((decimal)ByteConverter.ToInt32(data, 48) / 1000000m);
            if (sensor.GetMode() == SignalMode.Digital)
            {
                ReadDigitalPartV2(sensor, data);
            }
            else if (sensor.GetMode() == SignalMode.Analog)
            {
                ReadAnalogPartV2(sensor, data);
            }
            else
            {
                ReadDigitalPartV2(sensor, data);
                ReadAnalogPartV2(sensor, data);
            }
            if (isNew)
                sensors.Add(sensor);
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Digital block for V2. The layout differs from V1: byte 55 bit 0 is the colour-code lock, the
    /// flags move to byte 58, high power is bit 4 of byte 58 rather than byte 61, and lock,
    /// talkaround and dual slot are bits 2-4 of byte 63. Tone types and timeout are not set.
    /// </summary>
    private static void ReadDigitalPartV2(IdGenerator sensor, byte[] data)
    {
        sensor.SetContact((int)ByteConverter.ToUInt16(data, 52));
        sensor.SetGroupListNumber((int)data[54]);
        BitArray bits = ByteConverter.GetBits(data, 55, 1);
        sensor.SetColorCodeLocked(bits[0]);
        sensor.SetRssiThreshold(data[57] - 130);
        bits = ByteConverter.GetBits(data, 58, 1);
        sensor.SetTxForbidden(bits[0]);
        sensor.SetLinkType(ByteConverter.ReadBits(bits, 1, 3));
        sensor.SetHighPower(bits[4]);
        sensor.SetLinkTarget((int)data[59]);
        // Same link-type to source mapping as V1: 0 or 1 gives 0, 5 gives 1, and anything else
        // gives 2.
        if (sensor.GetLinkType() == 0 || sensor.GetLinkType() == 1)
        {
            sensor.SetLinkSource(0);
        }
        else if (sensor.GetLinkType() == 5)
        {
            sensor.SetLinkSource(1);
        }
        else
        {
            sensor.SetLinkSource(2);
        }
        bits = ByteConverter.GetBits(data, 63, 1);
        sensor.SetLocked(bits[2]);
        sensor.SetTalkaround(bits[3]);
        sensor.SetDualSlot(bits[4]);
    }

    /// <summary>
    /// Analog block for V2, packed into bits of bytes 64-66, with the 16-bit subtone values and
    /// suffixes at 68-75. Receive code is a single bit (0 or 1), and the emergency system is the
    /// high nibble of byte 64 (0-15). Transmit code is not set here, so it keeps its earlier value.
    /// </summary>
    private static void ReadAnalogPartV2(IdGenerator sensor, byte[] data)
    {
        BitArray bits = ByteConverter.GetBits(data, 64, 1);
        sensor.SetRxCode(ByteConverter.ReadBits(bits, 0, 1));
        sensor.SetEmergencySystem(ByteConverter.ReadBits(bits, 4, 4));
        bits = ByteConverter.GetBits(data, 65, 1);
        sensor.SetSquelchOpen(bits[0]);
        sensor.SetSignalingMode(ByteConverter.ReadBits(bits, 2, 2));
        sensor.SetPttId(ByteConverter.ReadBits(bits, 4, 1));
        sensor.SetScanEnabled(bits[5]);
        // The two subtone kinds are 2-bit fields. They must be set before the subtones are derived
        // from them.
        sensor.SetRxSubtoneKind(ByteConverter.ReadBits(bits, 6, 2));
        bits = ByteConverter.GetBits(data, 66, 1);
        sensor.SetTxSubtoneKind(ByteConverter.ReadBits(bits, 0, 2));
        // Compand mode is a single bit here (0 or 1), where V1 uses the whole byte 83.
        sensor.SetCompandMode(ByteConverter.ReadBits(bits, 2, 1));
        sensor.SetRxSubtoneValue((int)ByteConverter.ToUInt16(data, 68));
        sensor.SetRxSubtoneSuffix((int)ByteConverter.ToUInt16(data, 70));
        sensor.SetRxSubtone(Converter.ToDecimal(new IntTriplet(sensor.GetRxSubtoneKind(), sensor.GetRxSubtoneValue(), sensor.GetRxSubtoneSuffix())));
        sensor.SetTxSubtoneValue((int)ByteConverter.ToUInt16(data, 72));
        sensor.SetTxSubtoneSuffix((int)ByteConverter.ToUInt16(data, 74));
        sensor.SetTxSubtone(Converter.ToDecimal(new IntTriplet(sensor.GetTxSubtoneKind(), sensor.GetTxSubtoneValue(), sensor.GetTxSubtoneSuffix())));
    }

    #endregion

    #region 通道设置

    /// <summary>
    /// Enabled is any non-zero byte 0. The key is the 16 bytes at 1-16 turned into hex; bytes 17-19
    /// are skipped, and poll and cache times are 16-bit values at 20 and 22.
    /// </summary>
    public static bool ReadChannelSettings(byte type, byte[] data, ChannelSettings settings)
    {
        try
        {
            settings.SetEnabled(Convert.ToBoolean(data[0]));
            byte[] key = new byte[16];
            Buffer.BlockCopy(data, 1, key, 0, key.Length);
            settings.SetKey(ByteConverter.ToHex(key));
            settings.SetPollSeconds((int)ByteConverter.ToUInt16(data, 20));
            settings.SetCacheSeconds((int)ByteConverter.ToUInt16(data, 22));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// A single flag from byte 0, logged after it is set.
    /// </summary>
    public static bool ReadFlag(byte type, byte[] data, FlagData flags)
    {
        try
        {
            flags.SetFlag(ByteConverter.ToBoolean(data[0]));
            Logger.Write(string.Format(ResourceStrings2.Get(-231500631), flags.GetFlag()));
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    #endregion

    #region 加密记录

    /// <summary>
    /// Find-or-create by the one-byte id, so a new record is in the collection even if a later read
    /// throws. IsMask is cleared on every read. The key is 10 raw bytes at 2-11 decoded as ASCII,
    /// and the name starts at 16.
    /// </summary>
    public static bool ReadEncryptRecordsA(byte type, byte[] data, EncryptRecords records)
    {
        try
        {
            int id = data[0];
            JALBETIX.TR8500.BaseClass.Datas.EncryptData record = records.Find(id);
            if (record == null)
            {
                record = new JALBETIX.TR8500.BaseClass.Datas.EncryptData();
                record.ID = id;
                records.Add(record);
            }
            record.IsMask = false;
            record.Number = data[1];
            byte[] key = new byte[10];
            Buffer.BlockCopy(data, 2, key, 0, 10);
            // Bytes above 127 decode as '?', and the key is not trimmed, so its string length
            // stays 10.
            record.Key = Encoding.ASCII.GetString(key);
            record.Name = ByteConverter.ToText(data, 16, 32);
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Same find-or-create and IsMask rule as variant A, but the key is 5 bytes at 2-6 in hex, and
    /// the name starts at 8.
    /// </summary>
    public static bool ReadEncryptRecordsB(byte type, byte[] data, EncryptRecords records)
    {
        try
        {
            int id = data[0];
            JALBETIX.TR8500.BaseClass.Datas.EncryptData record = records.Find(id);
            if (record == null)
            {
                record = new JALBETIX.TR8500.BaseClass.Datas.EncryptData();
                record.ID = id;
                records.Add(record);
            }
            record.IsMask = false;
            record.Number = data[1];
            byte[] key = new byte[5];
            Buffer.BlockCopy(data, 2, key, 0, 5);
            record.Key = ByteConverter.ToHex(key);
            record.Name = ByteConverter.ToText(data, 8, 32);
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Same rule again, with a 32-byte key at 2-33 in hex and the name at 36.
    /// </summary>
    public static bool ReadEncryptRecordsC(byte type, byte[] data, EncryptRecords records)
    {
        try
        {
            int id = data[0];
            JALBETIX.TR8500.BaseClass.Datas.EncryptData record = records.Find(id);
            if (record == null)
            {
                record = new JALBETIX.TR8500.BaseClass.Datas.EncryptData();
                record.ID = id;
                records.Add(record);
            }
            record.IsMask = false;
            record.Number = data[1];
            byte[] key = new byte[32];
            Buffer.BlockCopy(data, 2, key, 0, 32);
            record.Key = ByteConverter.ToHex(key);
            record.Name = ByteConverter.ToText(data, 36, 32);
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    #endregion

    public static bool AcceptSensorKind(byte[] data, SignalMode mode, LabelBase label, DisplayData display)
    {
        return true;
    }

    #region 通道记录

    public static bool DispatchItems(byte type, byte[] data, ItemCollection items)
    {
        Logger.Write(string.Format(ResourceStrings2.Get(-231500567), type));
        return type == 0 && ReadItems(data, items);
    }

    /// <summary>
    /// Matches on the one-byte id at byte 0 against GetId(). On a match, only Kind, Start and Stop
    /// are copied from a freshly parsed record into the first matching one; otherwise the parsed
    /// record itself is appended.
    /// </summary>
    public static bool ReadItems(byte[] data, ItemCollection items)
    {
        try
        {
            bool found = false;
            byte id = data[0];
            Logger.Write(string.Format(ResourceStrings2.Get(-231500577), id));
            foreach (ChannelRecord record in items)
            {
                if (record.GetId() == id)
                {
                    found = true;
                    ChannelRecord parsed = ParseRecord(data);
                    record.Kind = parsed.Kind;
                    record.Start = parsed.Start;
                    record.Stop = parsed.Stop;
                    break;
                }
            }
            if (!found)
            {
                ChannelRecord record = ParseRecord(data);
                items.Add(record);
            }
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Id is byte 0 and kind is byte 1; bytes 2-3 are skipped. Start and stop come from the 32-bit
    /// values at 4 and 8, each split by SplitBytes. Only the second output is kept, and the first
    /// goes into a scratch variable that is overwritten on the second split.
    /// </summary>
    private static ChannelRecord ParseRecord(byte[] data)
    {
        ChannelRecord record = new ChannelRecord();
        record.SetId(data[0]);
        record.Kind = data[1];
        int high = 0;
        int start = 0;
        int stop = 0;
        uint raw = (uint)ByteConverter.ToInt32(data, 4);
        PackingUtils.SplitBytes(raw, ref high, ref start);
        record.Start = (uint)start;
        raw = (uint)ByteConverter.ToInt32(data, 8);
        PackingUtils.SplitBytes(raw, ref high, ref stop);
        record.Stop = (uint)stop;
        return record;
    }

    #endregion
}
