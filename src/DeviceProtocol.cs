/*
 * Drives a USB-attached device through a command and reply protocol. It finds and opens the
 * device, switches it between operating modes and reads its numbered configuration blocks into
 * host objects. It also writes those blocks back and pushes files to the device. Most exchanges go
 * through SendAndReceive, which uses AppSession's send/receive pair or, on one thread, the
 * LocalRadio substitute; lower-level helpers talk to a ProUSB directly. One static AES instance,
 * keyed by SetAesKey from an MD5 of a password, serves every encrypt and decrypt, so the key set
 * last applies to all later traffic. High-level flows enter a mode with EnterMode, transfer data,
 * then return the device to idle with TryIdle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using JALBETIX.Cryptography;
using JALBETIX.IO.USB;
using JALBETIX.TR8500.BaseClass.Datas;
using EncryptType = EncryptionKind;


/// <summary>
/// Holds only static state, so every caller in the process shares the one-byte frames, the AES key
/// and the error message table below.
/// </summary>
internal static class DeviceProtocol
{
    /// <summary>
    /// Single-byte control frames are built once from Constants and sent whole by Transmit, Send or
    /// ReceiveBlock's acknowledgement step.
    /// </summary>
    private static readonly byte[] ackFrame;
    private static readonly byte[] readyFrame;
    private static readonly byte[] statusFrame;

    /// <summary>
    /// One AES instance for the whole process: SetAesKey replaces its Key, and that key then
    /// governs every later EncryptData, DecryptData, PrepareData and encrypted receive until it is
    /// set again.
    /// </summary>
    private static AESsvr aes;
    private static MD5CryptoServiceProvider aesMd5Prd;
    /// <summary>
    /// Size of the device header copied out of replies; ConnectDevice needs at least blockLength +
    /// 8 data bytes, which is 24 with the value of 16 set in the constructor.
    /// </summary>
    public static int blockLength;
    /// <summary>
    /// Indexed directly by the device's error byte in SendWithRetry and SendChecked; entry 0 is
    /// empty and entries 1 to 9 use the same resource ids that getErrCode maps codes 1 to 9 to.
    /// </summary>
    private static string[] errorMessages;

    /// <summary>
    /// Runs once before the first member is used, so the frames, the message table and the AES
    /// instance all exist before any exchange.
    /// </summary>
    static DeviceProtocol()
    {
        ackFrame = new byte[] { Constants.Ack() };
        readyFrame = new byte[] { Constants.Ready() };
        statusFrame = new byte[] { Constants.Status() };
        blockLength = 16;
        // Order matters: position n must hold the message for device error code n, because callers
        // index the array with the raw code byte.
        errorMessages = new string[]
        {
            string.Empty,
            ResourceStrings.Get(6199),
            ResourceStrings.Get(6200),
            ResourceStrings.Get(6201),
            ResourceStrings.Get(6202),
            ResourceStrings.Get(6203),
            ResourceStrings.Get(6204),
            ResourceStrings.Get(6205),
            ResourceStrings.Get(6206),
            ResourceStrings.Get(6224)
        };
        aes = new AESsvr();
        // The IV stays fixed for the life of the process; only the key changes, through SetAesKey.
        aes.IV = Convert.FromBase64String(ResourceStrings2.Get(-231482995));
        aesMd5Prd = new MD5CryptoServiceProvider();
    }

    /// <summary>
    /// 查找设备
    /// </summary>
    /// <param name="hwnd"></param>
    /// <param name="currentUsb"></param>
    /// <returns></returns>
    internal static bool TryOpenDevice(IntPtr hwnd, out ProUSB currentUsb)
    {
        // Tries the registered entries in the registry's sorted order and stops at the first whose
        // ProUSB passes validation; GetSortedEntries is called again on every pass and for every
        // index.
        for (int i = 0; i < DeviceRegistry.GetSortedEntries().Length; i++)
        {
            DeviceInfo dev = DeviceRegistry.GetSortedEntries()[i].GetUsbDevice();
            // Each candidate is opened with the fast USB timeout, so entries with no attached
            // device are skipped quickly.
            currentUsb = new ProUSB(hwnd, dev, TimeOuts.fastUSBTimeOut, 0, false);
            if (ProUSB.Validation(currentUsb))
            {
                return true;
            }
        }
        // An empty registry or no validating entry leaves currentUsb null and reports false.
        currentUsb = null;
        return false;
    }
    /// <summary>
    /// 查找设备
    /// </summary>
    /// <returns></returns>
    internal static ProductInfo FindDevice(IntPtr hwnd, out ProUSB currentUsb)
    {
        // Same search as TryOpenDevice, but it returns the matching registry entry, or null with
        // currentUsb null when none validates.
        for (int i = 0; i < DeviceRegistry.GetSortedEntries().Length; i++)
        {
            DeviceInfo dev = DeviceRegistry.GetSortedEntries()[i].GetUsbDevice();
            currentUsb = new ProUSB(hwnd, dev, TimeOuts.fastUSBTimeOut, 0, false);
            if (ProUSB.Validation(currentUsb))
            {
                return DeviceRegistry.GetSortedEntries()[i];
            }
        }
        currentUsb = null;
        return null;
    }

    internal static bool TryEnterIdle(ProUSB usb, ProtocolMode mode, out int errid)
    {
        // The entry helpers all end in EnterMode; these fixed ones always use stype 10, while
        // TryExchange lets the caller choose it.
        return EnterMode(OperationMode.Idle, mode, out errid, 10);
    }

    internal static bool TryEnterBackup(ProtocolMode mode, out int errid)
    {
        return EnterMode(OperationMode.Backup, mode, out errid, 10);
    }

    internal static bool TryEnterUpdate(ProtocolMode mode, out int errid)
    {
        return EnterMode(OperationMode.Update, mode, out errid, 10);
    }

    internal static bool TryExchange(OperationMode operation, ProtocolMode mode, byte stype, out int errid)
    {
        return EnterMode(operation, mode, out errid, stype);
    }

    internal static bool TryExchangeRetry(OperationMode operation, ProtocolMode mode, byte stype, out int errid)
    {
        // Makes one EnterMode call, exactly as TryExchange does.
        return EnterMode(operation, mode, out errid, stype);
    }

    internal static bool SendCommand(ProtocolMode mode, byte stype)
    {
        // Sends a Heartbeat command with a zeroed 4-byte body under ProtocolMode.None; success
        // means only that some reply parsed, and its status byte is not inspected.
        byte[] cmd = Response.Create(CommandType.Heartbeat, ProtocolMode.None, new byte[4], stype, 14);
        Response response = SendAndReceive(cmd);
        if (response != null)
        {
            return true;
        }
        return false;
    }

    internal static bool SendCommandWith(CommandType type, ProtocolMode mode, byte stype)
    {
        // Same as SendCommand but with the caller's command type; again any parsed reply counts as
        // success.
        byte[] cmd = Response.Create(type, ProtocolMode.None, new byte[4], stype, 14);
        Response response = SendAndReceive(cmd);
        if (response != null)
        {
            return true;
        }
        return false;
    }

    internal static bool TryEnterWriteFile(ProUSB usb, ProtocolMode mode, out int errid)
    {
        return EnterMode(OperationMode.WriteFile, mode, out errid, 10);
    }

    internal static bool TryReadName(ProtocolMode mode, out string name)
    {
        // Preset so the out value is defined even when no reply arrives.
        name = ResourceStrings.Get(6239);
        byte[] data = new byte[4];
        byte[] cmd = Response.Create(CommandType.Name, mode, data, 10, 14);
        Response response = SendAndReceive(cmd);
        if (response != null)
        {
            // Byte 1 of the reply data carries the result: 0 gives the success text and true; 10
            // selects its own message; any other value keeps the default text, and both of these
            // return false.
            if (response.Data()[1] == 0)
            {
                Logger.Success();
                name = ResourceStrings.Get(6238);
                return true;
            }
            if (response.Data()[1] == 10)
            {
                name = ResourceStrings.Get(7717);
            }
            else
            {
                name = ResourceStrings.Get(6239);
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Core mode switch behind every Try* helper: sends a Connect command whose first data byte is
    /// the target OperationMode and checks byte 1 of the reply. 0 means accepted; any other value
    /// goes through getErrCode into errId as a resource id. A null reply or any exception leaves
    /// errId at 0 and logs failure, so callers show a dialog only when the device actually returned
    /// an error code.
    /// </summary>
    private static bool EnterMode(OperationMode operation, ProtocolMode mode, out int errId, byte stype)
    {
        errId = 0;
        try
        {
            Logger.Write(ResourceStrings2.Get(-231482900) + operation);
            byte[] data = new byte[4];
            // The remaining three body bytes stay zero; only the operation byte distinguishes one
            // mode request from another.
            data[0] = (byte)operation;
            byte[] cmd = Response.Create(CommandType.Connect, mode, data, stype, 14);
            Response response = SendAndReceive(cmd);
            if (response != null)
            {
                if (response.Data()[1] == 0)
                {
                    Logger.Success();
                    return true;
                }
                // For example reply byte 3 yields errId 6201, which callers pass to
                // ResourceStrings.Get for the dialog text.
                errId = getErrCode(response.Data()[1]);
                return false;
            }
        }
        catch
        {
        }
        Logger.Failure();
        return false;
    }

    /// <summary>
    /// 获取错误码
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    internal static int getErrCode(byte code)
    {
        // Codes 1 to 9 map to message resource ids; 0 and anything above 9 give 0, which callers
        // treat as no message to show.
        int errIndex = 0;
        switch (code)
        {
            case 1:
                errIndex = 6199;
                break;
            case 2:
                errIndex = 6200;
                break;
            case 3:
                errIndex = 6201;
                break;
            case 4:
                errIndex = 6202;
                break;
            case 5:
                errIndex = 6203;
                break;
            case 6:
                errIndex = 6204;
                break;
            case 7:
                errIndex = 6205;
                break;
            case 8:
                errIndex = 6206;
                break;
            case 9:
                errIndex = 6224;
                break;
        }
        return errIndex;
    }

    /// <summary>
    /// Idle overload that picks the stype and uses ProtocolMode.None; exceptions are swallowed and
    /// only success is reported.
    /// </summary>
    internal static bool TryIdle(byte stype)
    {
        try
        {
            int errIndex = 0;
            if (EnterMode(OperationMode.Idle, ProtocolMode.None, out errIndex, stype))
            {
                return true;
            }
        }
        catch
        { }
        return false;
    }

    /// <summary>
    /// Idle overload that picks the protocol mode and always uses stype 10.
    /// </summary>
    internal static bool TryIdle(ProtocolMode mode)
    {
        try
        {
            int errIndex = 0;
            if (EnterMode(OperationMode.Idle, mode, out errIndex, 10))
            {
                return true;
            }
        }
        catch
        { }
        return false;
    }

    /// <summary>
    /// Reads the device's code string: sends a Version command, then formats the first six reply
    /// data bytes with a shared format string and joins them.
    /// </summary>
    internal static string ReadCode(bool known, string version)
    {
        try
        {
            byte stype = 10;
            // stype switches from 10 to 9 only for registered devices whose version string
            // compares at or above a threshold; the comparison is textual, using string.CompareTo.
            if (known && version.CompareTo(ResourceStrings2.Get(-231482916)) >= 0)
            {
                stype = 9;
            }
            byte[] data = new byte[4];
            byte[] cmd = Response.Create(CommandType.Version, ProtocolMode.None, data, stype, 14);
            // This exchange calls AppSession directly, so a LocalRadio substitute set on the
            // current thread does not answer it.
            AppSession.Send(cmd);
            AppSession.Receive();
            byte[] received = AppSession.ReceivedData;
            Response response = Response.Parse(received);
            if (response != null)
            {
                string code = string.Empty;
                for (int i = 0; i < 6; i++)
                {
                    code += string.Format(ResourceStrings2.Get(-231482936), response.Data()[i]);
                }
                // Trailing '-' characters are trimmed from the joined text; any exception,
                // including a reply shorter than six data bytes, ends in string.Empty.
                code = code.TrimEnd('-');
                return code;
            }
        }
        catch
        {
        }
        return string.Empty;
    }

    internal static bool IsAllowed(int value)
    {
        return true;
    }

    /// <summary>
    /// Asks how many records a multi-record block holds: byte 0 is the block id and byte 1 is 6,
    /// the count request.
    /// </summary>
    internal static int ReadRecordCount(int id, ProtocolMode mode)
    {
        byte[] data = new byte[12];
        // The id is cast to a byte, so only the low 8 bits of the id reach the device.
        data[0] = (byte)id;
        data[1] = 6;
        byte[] cmd = Response.Create(CommandType.Data, mode, data, 10, 14);
        Response response = SendAndReceive(cmd);
        // A valid reply needs command code 131 and byte 1 equal to 3; the count is one byte (0 to
        // 255). The -1 failure value makes SyncDeviceData's per-record loop run zero times.
        if (response != null && response.CommandCode() == 131 && response.Data()[1] == 3)
        {
            return response.Data()[2];
        }
        return -1;
    }

    /// <summary>
    /// While set, answers this thread's frames in place of the radio (ProfileFile records the write
    /// path through it).
    /// </summary>
    [ThreadStatic]
    internal static Func<byte[], byte[]> LocalRadio;

    /// <summary>
    /// Single send-and-parse path used by most higher-level calls; returns null when nothing was
    /// received and otherwise whatever Response.Parse returns, which callers treat as failure when
    /// null.
    /// </summary>
    internal static Response SendAndReceive(byte[] cmd)
    {
        // The field is thread-static, so a substitute installed on one thread answers only that
        // thread's calls; other threads still use AppSession.
        if (LocalRadio != null)
        {
            return Response.Parse(LocalRadio(cmd));
        }
        AppSession.Send(cmd);
        AppSession.Receive();
        byte[] received = AppSession.ReceivedData;
        if (received != null)
        {
            return Response.Parse(received);
        }
        return null;
    }

    /// <summary>
    /// Sends the one-byte status frame over USB, then waits for a reply whose status is 0; any
    /// exception reports false.
    /// </summary>
    internal static bool TransmitStatus(ProUSB usb)
    {
        try
        {
            if (usb.Transmit(statusFrame) && ReceiveAck())
            {
                return true;
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Accepts the frame only when its last byte equals ComputeChecksum over it, then passes it
    /// through PrepareData and reads an acknowledging status; an empty array throws and is reported
    /// as false.
    /// </summary>
    internal static bool VerifyChecksumFrame(ref byte[] data, ProUSB usb)
    {
        try
        {
            int length = data.Length;
            if (data[length - 1] == ComputeChecksum(data)
                && PrepareData(data, true)
                && ReceiveAck())
            {
                return true;
            }
        }
        catch
        {
        }
        return false;
    }

    internal static bool SendFrame(ref byte[] data, int mode, ProUSB usb)
    {
        return SendPayloadFrames(ref data, mode, 0, usb);
    }

    /// <summary>
    /// Requests a payload of data.Length bytes: a 4-byte key command is prepared, then length + 5
    /// bytes are received and decrypted. The payload is copied from offset 4 into data only when
    /// the trailing checksum matches. The caller's array is overwritten in place, so its length
    /// fixes the request size.
    /// </summary>
    internal static bool SendPayloadFrames(ref byte[] data, int mode, int keyLength, ProUSB usb)
    {
        try
        {
            int length = data.Length;
            byte[] keyCmd = new byte[4];
            keyCmd[0] = 82;
            // The mode is split across two bytes: mode 0x123 gives byte 1 = 0x12 and byte 2 = 0x30
            // + keyLength. keyLength shares byte 2 with mode's low nibble, so only 0 to 15 leaves
            // that nibble intact.
            keyCmd[1] = (byte)(mode >> 4 & 255);
            keyCmd[2] = (byte)((mode << 4 & 255) + keyLength);
            // The length is cast to a byte, so a request above 255 bytes is announced modulo 256
            // while length + 5 bytes are still expected.
            keyCmd[3] = (byte)length;
            if (ProUSB.Validation(usb))
            {
                byte[] result;
                if (PrepareData(keyCmd, true)
                    && ReceiveData(usb, length + 5, true, out result)
                    && result[result.Length - 1] == ComputeChecksum(result))
                {
                    // Reply bytes 0 to 3 are header; the payload occupies the next length bytes
                    // and the last byte is the checksum.
                    Array.Copy(result, 4, data, 0, length);
                    return true;
                }
            }
        }
        catch
        {
        }
        return false;
    }

    internal static bool TransmitFrame(byte[] data, ProUSB usb)
    {
        try
        {
            if (ProUSB.Validation(usb) && usb.Transmit(data) && ReceiveAck())
            {
                return true;
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Fetches one 8-byte block by number, acknowledges it, and accepts either of two single-byte
    /// answers from the device.
    /// </summary>
    internal static bool ReceiveBlock(byte[] buffer, int index, ProUSB usb)
    {
        try
        {
            byte[] cmd = new byte[2];
            cmd[0] = 16;
            // Block numbers on the wire start at 1: index 0 requests block 1, and the cast wraps
            // index 255 to 0.
            cmd[1] = (byte)(index + 1);
            byte[] result = null;
            if (ProUSB.Validation(usb)
                && usb.Transmit(cmd)
                && usb.Receive(ref result, 8))
            {
                // Only the first 8 bytes are copied, so buffer must hold at least 8 bytes.
                Array.Copy(result, buffer, 8);
                if (usb.Transmit(ackFrame) && usb.Receive(ref result, 1))
                {
                    if (result[0] == 6 || result[0] == 21)
                    {
                        return true;
                    }
                }
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Same send-and-acknowledge sequence as TransmitFrame: validate, transmit, then require reply
    /// status 0.
    /// </summary>
    internal static bool TransmitChecked(byte[] data, ProUSB usb)
    {
        try
        {
            if (ProUSB.Validation(usb) && usb.Transmit(data) && ReceiveAck())
            {
                return true;
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Returns the single received byte (0 to 255) after acknowledging it and reading back a zero
    /// status, or -1 on any failure, so callers can tell failure from a zero byte.
    /// </summary>
    internal static int TransmitAndReadByte(byte[] data, ProUSB usb)
    {
        try
        {
            byte[] result = null;
            if (ProUSB.Validation(usb) && usb.Transmit(data) && usb.Receive(ref result, 1))
            {
                int value = result[0];
                if (usb.Transmit(ackFrame) && ReceiveAck())
                {
                    return value;
                }
            }
        }
        catch
        {
        }
        return -1;
    }

    /// <summary>
    /// Reads the next reply through AppSession and reports true only when its status is 0.
    /// </summary>
    private static bool ReceiveAck()
    {
        try
        {
            AppSession.Receive();
            byte[] received = AppSession.ReceivedData;
            Response response = Response.Parse(received);
            // When Parse returns null, the Status call throws; the catch turns that into false
            // rather than an exception.
            return response.Status() == 0;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// 阻塞检查电台是否存在
    /// </summary>
    /// <param name="usb"></param>
    /// <param name="timeOut"></param>
    /// <param name="worker"></param>
    /// <returns></returns>
    private static bool blockCheckDevice(ProUSB usb, int timeOut, BackgroundWorker worker)
    {
        byte[] result = null;
        try
        {
            // The timeout is counted in half-second polls: timeOut 8 becomes 16. The loop runs
            // while the value before decrement exceeds 1, giving 15 polls of 500 ms, about 7.5 s.
            // worker must be non-null; otherwise the first non-ack byte throws and the method
            // returns false.
            timeOut = timeOut * 2;
            while (timeOut-- > 1)
            {
                if (ProUSB.Validation(usb) && usb.Receive(ref result, 1))
                {
                    if (result[0] == Constants.Ack())
                    {
                        return true;
                    }
                    // Progress is reported with the remaining poll count only when a byte arrived
                    // that was not an ack; silent polls report nothing.
                    worker.ReportProgress(timeOut, ResourceStrings2.Get(-231482938));
                }
                Thread.Sleep(500);
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Reads one byte and reports whether it equals the ready constant; a failed receive or an
    /// exception gives false.
    /// </summary>
    private static bool ReceiveReady(ProUSB usb)
    {
        try
        {
            byte[] result = null;
            if (ProUSB.Validation(usb) && usb.Receive(ref result, 1))
            {
                return result[0] == Constants.Ready();
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Goes through AppSession rather than a ProUSB; returns false only if Send throws.
    /// </summary>
    public static bool SendReady()
    {
        try
        {
            AppSession.Send(readyFrame);
            return true;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// 计算校验值
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    internal static byte ComputeChecksum(byte[] data)
    {
        // Sums every byte from four positions after the first 0x57 up to, but not including, the
        // last byte, modulo 256. For data {0x57, a, b, c, 10, 20, X} the scan stops at 0 and
        // starts at 4, so the result is 10 + 20 = 30. With no 0x57 the start passes the end and
        // the result is 0.
        int sum = 0;
        byte datacheck = 0x00;
        int length = data.Length - 1;
        int i = 0;
        for (i = 0; i < length; ++i)
        {
            if (data[i] == 0x57)
            {
                break;
            }
        }
        i += 4;
        for (; i < length; ++i)
        {
            sum += data[i];
        }
        datacheck = Convert.ToByte(sum % 256);
        return datacheck;
    }

    /// <summary>
    /// 设置AES key
    /// </summary>
    /// <param name="password"></param>
    internal static void SetAesKey(string password)
    {
        // Changes the key for every later AES call in the process, not just the caller's next
        // exchange.
        aes.Key = HashKey(password);
    }
    internal static byte[] HashKey(string password)
    {
        // Null and empty both hash the empty string, so they produce the same key.
        if (string.IsNullOrEmpty(password))
            password = "";
        // ASCII encoding replaces each non-ASCII character with '?', so passwords that differ only
        // in such characters yield the same key.
        byte[] key = System.Text.Encoding.ASCII.GetBytes(password);
        // MD5 always yields 16 bytes, so the AES key is 128-bit whatever the password length.
        key = aesMd5Prd.ComputeHash(key);
        return key;
    }

    /// <summary>
    /// AES生产加密的字符
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    internal static byte[] EncryptData(byte[] data)
    {
        // Uses the shared key and fixed IV, so output depends on the last SetAesKey call.
        return aes.Encrypt(data);
    }
    /// <summary>
    /// AES解密
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    internal static byte[] DecryptData(byte[] data)
    {
        return aes.Decrypt(data);
    }

    /// <summary>
    /// Sends a command through AppSession with stype 10 and returns true unless Send throws; the
    /// reply must be read separately, as ConnectDevice does.
    /// </summary>
    private static bool SendRequest(CommandType type, ProtocolMode mode, byte[] data)
    {
        byte[] cmd = Response.Create(type, mode, data, 10, 14);
        AppSession.Send(cmd);
        return true;
    }

    /// <summary>
    /// Always returns true; with encrypt set, it runs the bytes through the shared AES instance.
    /// </summary>
    private static bool PrepareData(byte[] data, bool encrypt)
    {
        if (encrypt)
        {
            data = aes.Encrypt(data);
        }
        return true;
    }

    /// <summary>
    /// For encrypted reads, the size requested from USB is rounded up to whole 16-byte blocks,
    /// always adding a block: length 5 reads 16, 21 reads 32, 32 reads 48. The decrypted result
    /// must be exactly length bytes, or data becomes null and false is returned.
    /// </summary>
    private static bool ReceiveData(ProUSB usb, int length, bool encrypted, out byte[] data)
    {
        data = null;
        if (encrypted)
        {
            int size;
            if (length < 16)
            {
                size = 16;
            }
            else
            {
                size = (length / 16 + 1) * 16;
            }
            if (usb.Receive(ref data, size))
            {
                data = aes.Decrypt(data);
                if (data.Length == length)
                {
                    return true;
                }
                data = null;
                return false;
            }
            data = null;
            return false;
        }
        if (usb.Receive(ref data, length))
        {
            return true;
        }
        data = null;
        return false;
    }

    /// <summary>
    /// Reads a reply of whatever length the device sends. Unencrypted replies pass through
    /// unchanged. An encrypted single-byte reply is a control code and passes only if it is one of
    /// the four allowed constants. Anything longer is decrypted with the shared key.
    /// </summary>
    private static bool ReceiveReply(ProUSB usb, bool encrypted, out byte[] data)
    {
        data = null;
        if (!usb.Receive(ref data))
        {
            data = null;
            return false;
        }
        if (!encrypted)
        {
            return true;
        }
        if (data.Length == 1)
        {
            if (data[0] == Constants.Ack() || data[0] == Constants.Ready() || data[0] == Constants.Continue() || data[0] == Constants.Complete())
            {
                return true;
            }
            return false;
        }
        data = aes.Decrypt(data);
        if (data != null)
        {
            return true;
        }
        data = null;
        return false;
    }

    /// <summary>
    /// Requests the serial block: byte 0 is block id 2 and byte 1 is 4, the same read request
    /// SyncDeviceData uses.
    /// </summary>
    internal static bool TryReadSerial(out string serial, bool quiet)
    {
        byte[] data = new byte[10];
        data[0] = 2;
        data[1] = 4;
        byte[] cmd = Response.Create(CommandType.Data, ProtocolMode.None, data, 10, 14);
        Response response = SendAndReceive(cmd);
        if (response != null)
        {
            byte[] raw = new byte[16];
            // The serial is the 16 bytes after the 8-byte reply header; a reply shorter than 24
            // data bytes makes Array.Copy throw, and that is not caught here.
            Array.Copy(response.Data(), 8, raw, 0, 16);
            serial = Encoding.ASCII.GetString(raw);
            // Whitespace is trimmed first and NUL padding second, so "AB12\0\0" becomes "AB12".
            serial = serial.Trim().Trim('\0');
            return true;
        }
        serial = string.Empty;
        // When no reply arrives, a ready frame is sent through AppSession before false is
        // returned.
        SendReady();
        return false;
    }

    /// <summary>
    /// Resets the AES key to the hash of the empty string before the connection check, so the
    /// handshake uses the default key whatever key was set earlier.
    /// </summary>
    internal static DeviceHeader ConnectSession(Form form, OperationMode operation, ProtocolMode mode, out int errId)
    {
        errId = 0;
        try
        {
            SetAesKey(string.Empty);
            if (DeviceCheck.EnsureConnected(form, true))
            {
                Logger.Write(ResourceStrings2.Get(-231483343));
                return ConnectDevice(operation, mode, out errId);
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Enters the requested mode, then reads block 1 (body byte 0 = 1, byte 1 = 4) and turns its
    /// first blockLength bytes into a DeviceHeader. On a short reply errId is set to 5637; on an
    /// unreadable header it is 6172; both are resource ids for Dialogs.
    /// </summary>
    internal static DeviceHeader ConnectDevice(OperationMode operation, ProtocolMode mode, out int errId)
    {
        errId = 0;
        if (EnterMode(operation, mode, out errId, 10))
        {
            byte[] data = new byte[12];
            data[0] = 1;
            data[1] = 4;
            // A one-millisecond pause separates the mode switch from the block request.
            Thread.Sleep(1);
            if (SendRequest(CommandType.Data, mode, data))
            {
                // The request was sent with SendRequest, so the reply is collected here through
                // AppSession, not through SendAndReceive.
                AppSession.Receive();
                byte[] received = AppSession.ReceivedData;
                if (received != null)
                {
                    Logger.Success();
                    Response response = Response.Parse(received);
                    if (response != null)
                    {
                        // The header sits after the 8-byte block prefix, so 16 + 8 = 24 bytes are
                        // the minimum.
                        if (response.Data().Length < blockLength + 8)
                        {
                            errId = 5637;
                            return null;
                        }
                        byte[] header = new byte[blockLength];
                        Array.Copy(response.Data(), 8, header, 0, blockLength);
                        DeviceHeader info;
                        if (SignalParser.TryReadDeviceInfo(header, out info))
                        {
                            return info;
                        }
                        errId = 6172;
                        return null;
                    }
                }
                else
                {
                    // Only a missing reply returns the device to idle; a null parse falls through
                    // and returns null with errId still 0.
                    TryIdle(10);
                }
            }
        }
        else
        {
            Logger.Write(ResourceStrings2.Get(-231483374));
        }
        return null;
    }

    /// <summary>
    /// Reads the profile header over encrypted USB. When SignalParser cannot decode it, a generic
    /// ProductInfo is built around the model text instead, so a readable reply always produces a
    /// header object.
    /// </summary>
    internal static DeviceHeader ReadProfile(ProUSB usb)
    {
        try
        {
            byte[] data = new byte[2];
            data[0] = 1;
            data = FrameBuilder.Build(Constants.ProfileRequest(), data);
            Logger.Write(ResourceStrings2.Get(-231483270));
            if (PrepareData(data, true))
            {
                byte[] reply;
                if (ReceiveReply(usb, true, out reply))
                {
                    Logger.Success();
                    byte[] header = new byte[blockLength];
                    Array.Copy(reply, 8, header, 0, blockLength);
                    DeviceHeader info;
                    if (SignalParser.TryReadDeviceInfo(header, out info))
                    {
                        return info;
                    }
                    // The fallback model name is the first 8 header bytes read as ASCII.
                    string model = Encoding.ASCII.GetString(header, 0, 8);
                    ProductInfo product = new ProductInfo(
                        DeviceRegistry.CreateDeviceInfo(),
                        ResourceStrings2.Get(-231483281),
                        model,
                        ResourceStrings2.Get(-231483281),
                        new BandLimits[] { PropertyKeys.DefaultBand() },
                        true,
                        new ChannelBase[] { StatusCodes.Primary, StatusCodes.Secondary, StatusCodes.Tertiary },
                        null, false, true, true, false, false, string.Empty);
                    info = new DeviceHeader(product);
                    return info;
                }
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Same request and fallback as ReadProfile, written with early returns: each failed step
    /// returns null straight away.
    /// </summary>
    internal static DeviceHeader ReadBackupProfile(ProUSB usb)
    {
        try
        {
            byte[] data = new byte[2];
            data[0] = 1;
            data = FrameBuilder.Build(Constants.ProfileRequest(), data);
            Logger.Write(ResourceStrings2.Get(-231483270));
            if (!PrepareData(data, true))
            {
                return null;
            }
            byte[] reply;
            if (!ReceiveReply(usb, true, out reply))
            {
                return null;
            }
            Logger.Success();
            byte[] header = new byte[blockLength];
            Array.Copy(reply, 8, header, 0, blockLength);
            DeviceHeader info;
            if (SignalParser.TryReadDeviceInfo(header, out info))
            {
                return info;
            }
            string model = Encoding.ASCII.GetString(header, 0, 8);
            BandLimits[] bands = new BandLimits[] { PropertyKeys.DefaultBand() };
            ChannelBase[] codes = new ChannelBase[] { StatusCodes.Primary, StatusCodes.Secondary, StatusCodes.Tertiary };
            ProductInfo product = new ProductInfo(DeviceRegistry.CreateDeviceInfo(), ResourceStrings2.Get(-231483281), model, ResourceStrings2.Get(-231483281), bands, true, codes, null, false, true, true, false, false, string.Empty);
            return new DeviceHeader(product);
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Decides which numbered blocks a device carries, from the context's feature flags. The
    /// device-info and serial ids are always supported. Flag, the three encrypt-record ids and the
    /// reset id all follow HasExtendedData. Nodes and NodesV2 follow their own feature sets. An id
    /// that matches nothing is supported only if it is the extra id and that feature is on.
    /// </summary>
    private static bool IsBlockSupported(ChannelHost host, int id)
    {
        ContextHolder context = host.Context();
        if (id == context.DeviceInfoId() || id == context.SerialId())
        {
            return true;
        }
        if (id == context.StatusId())
        {
            return context.Features().HasStatus();
        }
        if (id == context.ItemListId())
        {
            return context.Features().HasItemList();
        }
        if (id == context.AuxId())
        {
            return context.Features().HasAux();
        }
        if (id == context.PlacementId())
        {
            return context.Features().HasPlacement();
        }
        if (id == context.EntriesId())
        {
            return context.Features().HasEntries();
        }
        if (id == context.ReservedId())
        {
            return context.Features().HasReserved();
        }
        if (id == context.ChannelsId())
        {
            return context.Features().HasChannels();
        }
        if (id == context.ResetId())
        {
            return context.Features().HasExtendedData();
        }
        if (id == context.Block52Id())
        {
            return context.Features().HasBlock52();
        }
        if (id == context.Block56Id())
        {
            return context.Features().HasBlock56();
        }
        if (id == context.Block44Id())
        {
            return context.Features().HasBlock44();
        }
        if (id == context.NamesId())
        {
            return context.Features().HasNames();
        }
        if (id == context.FieldsId())
        {
            return context.Features().HasFields();
        }
        if (id == context.SettingsId())
        {
            return context.Features().HasSettings();
        }
        if (id == context.MeterId())
        {
            return context.Features().HasMeter();
        }
        if (id == context.FlagId())
        {
            return context.Features().HasExtendedData();
        }
        if (id == context.EncryptAId())
        {
            return context.Features().HasExtendedData();
        }
        if (id == context.EncryptCId())
        {
            return context.Features().HasExtendedData();
        }
        if (id == context.EncryptBId())
        {
            return context.Features().HasExtendedData();
        }
        if (id == context.Block236Id())
        {
            return context.Features().HasBlock236();
        }
        if (id == context.Block44BId())
        {
            return context.Features().HasBlock44B();
        }
        if (id == context.RecordsId())
        {
            return context.Features().HasRecords();
        }
        if (id == context.NodesId())
        {
            return context.NodeFeatures().IsEnabled();
        }
        if (id == context.NodesV2Id())
        {
            return context.NodeV2Features().IsEnabled();
        }
        if (id == context.ConfigId())
        {
            return context.Features().IsEnabled();
        }
        if (id == context.ChannelRecordsId())
        {
            return context.Features().IsEnabled();
        }
        return id == context.ExtraId() && context.Features().HasExtra();
    }

    /// <summary>
    /// Reads every supported block in Backup/Read mode and applies each reply to componentHost.
    /// Afterwards it reads the device code and attaches componentHost to the context. It finishes
    /// by idling, and the result is the result of that final idle.
    /// </summary>
    public static bool SyncDeviceData(Form form, ChannelHost host, ComponentHost componentHost)
    {
        Logger.Write(ResourceStrings2.Get(-231483240));
        int errId = 0;
        if (TryEnterBackup(ProtocolMode.Read, out errId))
        {
            // Ids run from 1 up to LastBlockId inclusive; ids the device does not support are
            // skipped without any traffic.
            for (int id = 1; id <= host.Context().LastBlockId(); id++)
            {
                if (IsBlockSupported(host, id))
                {
                    ContextHolder context = host.Context();
                    int count = 1;
                    // Multi-record blocks ask for their record count first; every other block is
                    // read as a single record at index 0.
                    if (id == context.EntriesId()
                        || id == context.ReservedId()
                        || id == context.EncryptAId()
                        || id == context.EncryptCId()
                        || id == context.EncryptBId()
                        || id == context.Block44BId()
                        || id == context.Block236Id()
                        || id == context.Block52Id()
                        || id == context.ConfigId()
                        || id == context.ChannelRecordsId()
                        || id == context.NodesId()
                        || id == context.NodesV2Id()
                        || id == context.RecordsId())
                    {
                        count = ReadRecordCount(id, ProtocolMode.Read);
                    }
                    for (int index = 0; index < count; index++)
                    {
                        // The record index goes as a short into body bytes 6 and 7; byte 0 is the
                        // block id and byte 1 is 4, the read request.
                        byte[] indexBytes = ByteConverter.GetBytes((short)index);
                        byte[] data = new byte[12];
                        data[0] = (byte)id;
                        data[1] = 4;
                        indexBytes.CopyTo(data, 6);
                        byte[] cmd = Response.Create(CommandType.Data, ProtocolMode.Read, data, 10, 14);
                        Response response = SendAndReceive(cmd);
                        if (response != null)
                        {
                            // Byte 1 equal to 1 marks a data reply; only replies longer than the
                            // 8-byte prefix are applied, and other replies are skipped without
                            // error.
                            if (response.Data()[1] == 1)
                            {
                                Logger.Write(string.Format(ResourceStrings2.Get(-231483254), id, response.Data().Length));
                                if (response.Data().Length > 8)
                                {
                                    ApplyResponse(response, componentHost);
                                }
                            }
                        }
                        else
                        {
                            // A missing reply shows a message box and abandons the remaining
                            // records of this block only; the outer loop goes on to the next id.
                            MessageBox.Show(ResourceStrings2.Get(-231483150));
                            break;
                        }
                    }
                }
            }
            // The code is read with stype 9 or 10 depending on whether the product is registered
            // and on its firmware version, as ReadCode decides.
            bool known = DeviceRegistry.ContainsDeviceId(componentHost.Device().Product().DeviceId());
            string code = ReadCode(known, componentHost.Device().FirmwareVersion().ToString());
            componentHost.Device().SetCode(code);
            host.Context().SetHost(componentHost);
        }
        else
        {
            if (errId != 0)
            {
                Dialogs.Show(form, ResourceStrings.Get(errId));
            }
            // When entering backup fails, the device is still sent to idle before false is
            // returned.
            TryIdle(10);
            return false;
        }
        if (TryIdle(10))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Routes one block reply to the matching SignalParser reader and host object, keyed by the
    /// block id in data byte 0. Returns false only when a reader rejects the data; ids that match
    /// no branch change nothing and return true.
    /// </summary>
    public static bool ApplyResponse(Response response, ComponentHost host)
    {
        ContextHolder context = host.Owner.Context();
        byte id = response.Data()[0];
        // The payload length is the short at bytes 4 and 5; a length larger than the bytes after
        // offset 8 makes Array.Copy throw.
        ushort length = ByteConverter.ToUInt16(response.Data(), 4);
        byte[] data = new byte[length];
        Array.Copy(response.Data(), 8, data, 0, length);
        Logger.Write(string.Format(ResourceStrings2.Get(-231483165), id));
        // Ids 1 and 2 are fixed numbers here, while every other block id comes from the context.
        if (id == 1)
        {
            DeviceHeader header;
            if (SignalParser.TryReadDeviceInfo(data, out header))
            {
                host.SetHeader(header);
                return true;
            }
            return false;
        }
        if (id == 2)
        {
            byte[] raw = new byte[16];
            Array.Copy(data, 0, raw, 0, 16);
            // The name is 16 ASCII bytes with '?' and NUL trimmed from both ends; a name that
            // fails NameValidator is stored as empty rather than rejected.
            string name = Encoding.ASCII.GetString(raw).Trim('?').Trim('\0');
            if (!NameValidator.IsValid(name))
            {
                name = string.Empty;
            }
            host.Device().SetName(name);
            return true;
        }
        if (id == context.StatusId())
        {
            if (!SignalParser.DispatchStatus(context.StatusVersion(), data, host.Descriptor(), host.Placement()))
            {
                return false;
            }
        }
        else if (id == context.ItemListId())
        {
            if (!SignalParser.DispatchLevels(context.ItemListVersion(), data, host.ItemList()))
            {
                return false;
            }
        }
        else if (id == context.PlacementId())
        {
            if (!SignalParser.DispatchPlacement(context.PlacementVersion(), data, host.Placement()))
            {
                return false;
            }
        }
        else if (id == context.EntriesId())
        {
            if (!SignalParser.DispatchRecords(context.EntriesVersion(), data, host.GetEntries()))
            {
                return false;
            }
        }
        else if (id == context.ChannelsId())
        {
            if (!SignalParser.DispatchChannels(context.ChannelsVersion(), data, host.Channels()))
            {
                return false;
            }
        }
        else if (id == context.NamesId())
        {
            if (!SignalParser.DispatchNames(context.NamesVersion(), data, host.Names()))
            {
                return false;
            }
        }
        else if (id == context.FieldsId())
        {
            if (!SignalParser.DispatchFields(context.FieldsVersion(), data, host.Fields()))
            {
                return false;
            }
        }
        else if (id == context.MeterId())
        {
            if (!SignalParser.ReadMeter(context.MeterVersion(), data, host.Meter()))
            {
                return false;
            }
        }
        else if (id == context.FlagId())
        {
            Logger.Write(string.Format(ResourceStrings2.Get(-231483178), id));
            if (!SignalParser.ReadFlag(context.FlagVersion(), data, host.Flag()))
            {
                return false;
            }
        }
        else if (id == context.EncryptAId())
        {
            Logger.Write(ResourceStrings2.Get(-231483608));
            if (!SignalParser.ReadEncryptRecordsA(context.EncryptAVersion(), data, host.EncryptRecordsA()))
            {
                return false;
            }
        }
        else if (id == context.EncryptBId())
        {
            Logger.Write(ResourceStrings2.Get(-231483619));
            if (!SignalParser.ReadEncryptRecordsB(context.EncryptBVersion(), data, host.EncryptRecordsB()))
            {
                return false;
            }
        }
        else if (id == context.EncryptCId())
        {
            Logger.Write(ResourceStrings2.Get(-231483647));
            if (!SignalParser.ReadEncryptRecordsC(context.EncryptCVersion(), data, host.EncryptRecordsC()))
            {
                return false;
            }
        }
        else if (id == context.Block44BId())
        {
            // Block44B replies are parsed with the entries version and stored into the same entry
            // collection as EntriesId replies.
            if (!SignalParser.DispatchRecords(context.EntriesVersion(), data, host.GetEntries()))
            {
                return false;
            }
        }
        else if (id != context.Block236Id())
        {
            // Block236 replies skip this whole chain, so they are accepted without being parsed.
            if (id == context.NodesId())
            {
                if (!SignalParser.ReadNodeIndex(data, host.NodeIndex()))
                {
                    return false;
                }
            }
            else if (id == context.NodesV2Id())
            {
                if (!SignalParser.ReadNodeIndexV2(data, host.NodeIndexV2()))
                {
                    return false;
                }
            }
            else if (id == context.ConfigId())
            {
                if (!SignalParser.DispatchNodes(context.ConfigVersion(), data, host.ConfigNodes(), host.ChannelRecords()))
                {
                    return false;
                }
            }
            else if (id == context.ChannelRecordsId())
            {
                if (!SignalParser.DispatchSensors(context.ChannelRecordsVersion(), data, host.ChannelRecords()))
                {
                    return false;
                }
            }
            else if (id == context.SettingsId())
            {
                if (!SignalParser.ReadChannelSettings(context.SettingsVersion(), data, host.Settings()))
                {
                    return false;
                }
            }
            else if (id == context.RecordsId() && !SignalParser.DispatchItems(context.RecordsVersion(), data, host.Records()))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Sends one file in Exchange mode with the default AES key: a header with name and size, then
    /// 128-byte chunks, each retried by SendWithRetry. Any failed send returns false without
    /// idling; after the last chunk the device is sent to idle and true is returned.
    /// </summary>
    public static bool UploadFile(Form form, byte stype, OperationMode operation, FileInfo file)
    {
        SetAesKey(string.Empty);
        int errId;
        if (TryExchange(operation, ProtocolMode.None, stype, out errId))
        {
            using (FileStream stream = new FileStream(file.FullName, FileMode.OpenOrCreate, FileAccess.Read))
            {
                // The stream length is cast to int, so the size in the header is limited to int
                // range.
                int size = (int)stream.Length;
                Logger.Write(string.Format(ResourceStrings2.Get(-231483531), file.FullName, size));
                if (!SendFileHeader(form, file.Name, size, stype))
                {
                    return false;
                }
                byte[] buffer = new byte[128];
                int offset = 0;
                // A do-while loop, so a zero-length file still sends one chunk with length 0.
                do
                {
                    int read = stream.Read(buffer, 0, 128);
                    if (!SendFileChunk(form, read, offset, buffer, stype))
                    {
                        return false;
                    }
                    offset += read;
                    Logger.Write(string.Format(ResourceStrings2.Get(-231483567), offset));
                } while (offset < size);
            }
            TryIdle(stype);
            return true;
        }
        if (errId != 0)
        {
            Dialogs.Show(form, ResourceStrings.Get(errId));
        }
        return false;
    }

    /// <summary>
    /// Tries the command up to five times. A reply with status 0 succeeds; a non-zero status shows
    /// a dialog and tries again, and a missing reply is only logged. Data byte 1 indexes
    /// errorMessages, so a value above 9 throws here.
    /// </summary>
    private static bool SendWithRetry(Form form, byte[] cmd)
    {
        for (int attempt = 0; attempt < 5; attempt++)
        {
            Response response = SendAndReceive(cmd);
            if (response != null)
            {
                if (response.Status() == 0)
                {
                    return true;
                }
                Dialogs.Show(form, string.Format(ResourceStrings2.Get(-231483583), ResourceStrings.Get(6210), errorMessages[response.Data()[1]]));
            }
            else
            {
                Logger.Write(ResourceStrings2.Get(-231483457));
            }
        }
        return false;
    }

    /// <summary>
    /// Single attempt; success is read from data byte 2, while the error message is still chosen by
    /// byte 1.
    /// </summary>
    private static bool SendChecked(Form form, byte[] cmd)
    {
        Response response = SendAndReceive(cmd);
        if (response != null)
        {
            if (response.Data()[2] == 0)
            {
                return true;
            }
            Dialogs.Show(form, string.Format(ResourceStrings2.Get(-231483583), ResourceStrings.Get(6210), errorMessages[response.Data()[1]]));
        }
        return false;
    }

    /// <summary>
    /// Header body of 36 bytes: the name's bytes start at offset 0 and the size at offset 32, so
    /// the encoded name must fit in 32 bytes or the size overwrites its end.
    /// </summary>
    private static bool SendFileHeader(Form form, string name, int size, byte stype)
    {
        byte[] data = new byte[36];
        byte[] bytes = ByteConverter.GetStringBytes(name);
        bytes.CopyTo(data, 0);
        bytes = ByteConverter.GetBytes(size);
        bytes.CopyTo(data, 32);
        byte[] cmd = Response.Create(CommandType.FileHeader, ProtocolMode.Write, data, stype, 14);
        if (SendWithRetry(form, cmd))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chunk body: length as a short at bytes 0 and 1, file offset at bytes 4 to 7, then the chunk
    /// data from byte 8. The buffer is copied for length bytes only, so a short last read sends no
    /// stale bytes.
    /// </summary>
    private static bool SendFileChunk(Form form, int length, int offset, byte[] buffer, byte stype)
    {
        byte[] data = new byte[length + 8];
        byte[] bytes = ByteConverter.GetBytes((short)length);
        bytes.CopyTo(data, 0);
        bytes = ByteConverter.GetBytes(offset);
        bytes.CopyTo(data, 4);
        Array.Copy(buffer, 0, data, 8, length);
        byte[] cmd = Response.Create(CommandType.FileData, ProtocolMode.None, data, stype, 14);
        if (SendWithRetry(form, cmd))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Downloads a profile to a file. It connects with the default key to read the header, switches
    /// to the password key, and enters Backup mode. It then syncs all blocks into fresh hosts,
    /// builds the item packets, idles and saves. The key order matters: the header read uses the
    /// empty-password key and everything after it uses the given password.
    /// </summary>
    public static bool DownloadProfile(Form form, BackgroundWorker worker, string password, string path, ProductInfo product)
    {
        ProtocolMode mode = ProtocolMode.Read;
        byte stype = 10;
        int errId;
        SetAesKey(string.Empty);
        DeviceHeader header = ConnectSession(form, OperationMode.ReadParam, ProtocolMode.None, out errId);
        if (header != null)
        {
            Logger.Write(string.Format(ResourceStrings2.Get(-231483515), header.Product().ProductName));
            SetAesKey(password);
            if (EnterMode(OperationMode.Backup, mode, out errId, 10))
            {
                // Fresh hosts are built from the header just read, so the saved profile matches
                // the connected device's product, hardware version, band and firmware.
                ChannelHost host = ChannelHost.Create(header.Product(), header.HardwareVersion(), header.Band(), true, header.FirmwareVersion());
                ComponentHost componentHost = host.Context().CreateHost(header.Product(), header.HardwareVersion(), header.Band());
                if (!SyncDeviceData(form, host, componentHost))
                {
                    return false;
                }
                // Built after SyncDeviceData has already idled the device; BuildProfileItems sends
                // its own Entry commands, and a null result from it is passed to Save as is.
                List<Packet> items = BuildProfileItems();
                TryIdle(stype);
                ProfileFile.Save(path, host, items);
                return true;
            }
            if (errId != 0)
            {
                Dialogs.Show(form, ResourceStrings.Get(errId));
            }
        }
        else if (errId != 0)
        {
            Dialogs.Show(form, ResourceStrings.Get(errId));
        }
        return false;
    }

    /// <summary>
    /// Uploads a saved profile. The file is loaded first, the password key is set, and Update mode
    /// is entered. All blocks are written without the final idle, the saved item packets are sent
    /// one by one, and only then does the device idle. Any failure returns false without idling.
    /// </summary>
    public static bool UploadProfile(Form form, BackgroundWorker worker, string password, string path, ProductInfo product)
    {
        byte stype = 10;
        int errId;
        IList<Packet> items;
        ChannelHost host = ProfileFile.Load(path, out items);
        SetAesKey(password);
        if (TryExchangeRetry(OperationMode.Update, ProtocolMode.Write, stype, out errId))
        {
            // finish is false so the device stays in update mode for the item packets sent next.
            if (!ApplyDeviceState(form, host, host.Context().Device(), out errId, false))
            {
                Logger.Write(ResourceStrings2.Get(-231483401));
                return false;
            }
            foreach (Packet item in items)
            {
                if (!SendItem(form, item, stype))
                {
                    Logger.Write(ResourceStrings2.Get(-231483429));
                    return false;
                }
            }
        }
        else
        {
            if (errId != 0)
            {
                Dialogs.Show(form, ResourceStrings.Get(errId));
            }
            return false;
        }
        if (!TryIdle(stype))
        {
            Logger.Write(ResourceStrings2.Get(-231483441));
            return false;
        }
        Logger.Write(ResourceStrings2.Get(-231483854));
        return true;
    }

    /// <summary>
    /// Builds one packet for each item of each catalog set, asks the device about it through
    /// ParseItem, and adopts the reply's entries when the reply type is non-zero. A null reply for
    /// any item discards everything built so far and returns null.
    /// </summary>
    public static List<Packet> BuildProfileItems()
    {
        List<Packet> items = new List<Packet>();
        IList<NamedItemSet> sets = Catalog.GetItemSets(null);
        for (int s = 0; s < sets.Count; s++)
        {
            for (int i = 0; i < sets[s].Items.Count; i++)
            {
                Packet packet = default(Packet);
                // Packet type is 1 for single-level items and NumberOfLevel + 1 otherwise, so
                // NumberOfLevel 3 gives type 4.
                if (sets[s].Items[i].NumberOfLevel == 1)
                {
                    packet.Type = 1;
                }
                else
                {
                    packet.Type = (byte)(sets[s].Items[i].NumberOfLevel + 1);
                }
                for (int level = 0; level < sets[s].Items[i].NumberOfLevel + 1; level++)
                {
                    if (sets[s].Items[i].NumberOfLevel != 1 || level <= 0)
                    {
                        packet.Subtype = 4;
                        packet.Sequence = 2;
                        packet.Flags = (byte)sets[s].Items[i].RfItemId;
                        packet.Data = new byte[8];
                        // The 8 data bytes start with 254; for multi-level items, positions 1 to
                        // NumberOfLevel hold 0, 1, 2, ... and the rest 255. NumberOfLevel 3 gives
                        // 254,0,1,2,255,255,255,255, and a single-level item gives 254 followed by
                        // seven 255s.
                        for (int k = 0; k < 8; k++)
                        {
                            if (k == 0)
                            {
                                packet.Data[k] = 254;
                            }
                            else if (sets[s].Items[i].NumberOfLevel == 1)
                            {
                                if (k < sets[s].Items[i].NumberOfLevel)
                                {
                                    packet.Data[k] = (byte)(k - 1);
                                }
                                else
                                {
                                    packet.Data[k] = 255;
                                }
                            }
                            else if (k < sets[s].Items[i].NumberOfLevel + 1)
                            {
                                packet.Data[k] = (byte)(k - 1);
                            }
                            else
                            {
                                packet.Data[k] = 255;
                            }
                        }
                    }
                }
                packet.Records = new List<Record>();
                // Each request carries one all-zero record; when the device answers with a
                // non-zero type, its entries replace that record and the subtype becomes 3.
                Record record = new Record();
                record.Timestamp = 0u;
                record.Counter = 0u;
                record.Code = 0;
                packet.Records.Add(record);
                // The form is null here, so a failed exchange produces no dialog.
                ReplyPacket? reply = ParseItem(null, packet, 10);
                if (!reply.HasValue)
                {
                    return null;
                }
                ReplyPacket value = reply.Value;
                if (value.Type != 0)
                {
                    packet.Subtype = 3;
                    packet.Records = value.Entries;
                }
                items.Add(packet);
            }
        }
        return items;
    }

    /// <summary>
    /// Serializes the packet, sends it as an Entry command and reports the result of SendChecked,
    /// which shows a dialog when the device reports an error.
    /// </summary>
    public static bool SendItem(Form form, Packet item, byte stype)
    {
        byte[] data = PacketSerializer.BuildFrame(item);
        byte[] cmd = Response.Create(CommandType.Entry, ProtocolMode.None, data, 10, 14);
        if (SendChecked(form, cmd))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same Entry command as SendItem, but the reply is decoded with ReadEntryTable instead of
    /// being checked for status; null means no reply.
    /// </summary>
    public static ReplyPacket? ParseItem(Form form, Packet item, byte stype)
    {
        byte[] data = PacketSerializer.BuildFrame(item);
        byte[] cmd = Response.Create(CommandType.Entry, ProtocolMode.None, data, 10, 14);
        Response response = SendAndReceive(cmd);
        if (response != null)
        {
            return SignalParser.ReadEntryTable(response.Data());
        }
        return null;
    }

    /// <summary>
    /// Block layout: byte 0 is the id, byte 1 the opcode, bytes 2 and 3 the record count, bytes 4
    /// and 5 the per-record size, bytes 6 and 7 zero, then the payload. A 52-byte payload with
    /// count 1 gives a 60-byte packet with size 52. count must be non-zero, or the division throws.
    /// </summary>
    public static byte[] BuildPacket(byte id, Opcode opcode, byte[] payload, int count, int reserved)
    {
        byte[] packet = new byte[payload.Length + 8];
        packet[0] = id;
        packet[1] = (byte)opcode;
        byte[] bytes = ByteConverter.GetBytes((short)count);
        bytes.CopyTo(packet, 2);
        // The record size is payload length divided by count, so a payload that does not divide
        // evenly reports a truncated size.
        bytes = ByteConverter.GetBytes((short)(payload.Length / count));
        bytes.CopyTo(packet, 4);
        payload.CopyTo(packet, 8);
        return packet;
    }

    /// <summary>
    /// An erase packet carries 4 zero bytes and count 1; the append-style writers below send it
    /// first so appended records replace the old contents.
    /// </summary>
    private static bool EraseBlock(byte id)
    {
        byte[] packet = BuildPacket(id, Opcode.Erase, new byte[4], 1, 0);
        return SendBlock(packet, false);
    }

    private static bool WriteStatus(ChannelHost host, ComponentDescriptor descriptor)
    {
        // Status is serialized with the context's status version and placement, then written as a
        // single record.
        byte[] payload = PacketSerializer.BuildDeviceStatus(host.Context().StatusVersion(), descriptor, host.Context().Placement(), true);
        byte[] packet = BuildPacket(host.Context().StatusId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    private static bool WriteItemList(ChannelHost host, ItemList list)
    {
        byte[] payload = PacketSerializer.BuildItemList(host.Context().ItemListVersion(), list, host);
        byte[] packet = BuildPacket(host.Context().ItemListId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    /// <summary>
    /// Writes 4 zero bytes under the reset id as one record; the result is just SendBlock's result.
    /// </summary>
    private static bool WriteReset(ChannelHost host)
    {
        byte[] payload = new byte[4];
        byte[] packet = BuildPacket(host.Context().ResetId(), Opcode.Write, payload, 1, 0);
        if (!SendBlock(packet, false))
        {
            return false;
        }
        return true;
    }

    private static bool WriteBlock52(ChannelHost host)
    {
        // Block52 and Block44 are written as zero-filled payloads appended after an erase; if the
        // erase fails, the append is not sent.
        byte[] payload = new byte[52];
        byte[] packet = BuildPacket(host.Context().Block52Id(), Opcode.Append, payload, 1, 0);
        if (EraseBlock(host.Context().Block52Id()) && SendBlock(packet, false))
        {
            return true;
        }
        return false;
    }

    private static bool WriteReserved(ChannelHost host)
    {
        // The reserved block's payload comes from BuildEmpty20Block and, like Block52, is appended
        // only after a successful erase.
        byte[] payload = PacketSerializer.BuildEmpty20Block(host.Context().Reserved20());
        byte[] packet = BuildPacket(host.Context().ReservedId(), Opcode.Append, payload, 1, 0);
        if (EraseBlock(host.Context().ReservedId()))
        {
            if (SendBlock(packet, false))
            {
                return true;
            }
        }
        return false;
    }

    private static bool WriteBlock56(ChannelHost host)
    {
        // Block56 uses a Write of 56 zero bytes with no erase first.
        byte[] payload = new byte[56];
        byte[] packet = BuildPacket(host.Context().Block56Id(), Opcode.Write, payload, 1, 0);
        if (SendBlock(packet, false))
        {
            return true;
        }
        return false;
    }

    private static bool WriteBlock44(ChannelHost host)
    {
        byte[] payload = new byte[44];
        byte[] packet = BuildPacket(host.Context().Block44Id(), Opcode.Append, payload, 1, 0);
        if (EraseBlock(host.Context().Block44Id()) && SendBlock(packet, false))
        {
            return true;
        }
        return false;
    }

    private static bool WritePlacement(ChannelHost host, Placement placement)
    {
        byte[] payload = PacketSerializer.BuildPlacement(host.Context().PlacementVersion(), placement);
        byte[] packet = BuildPacket(host.Context().PlacementId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    /// <summary>
    /// Erases the entries block, then appends entries in batches that fit a 516-byte buffer. With a
    /// 40-byte entry size, 12 entries fit per packet (480 bytes), so 30 entries go as 12, 12 and 6.
    /// An empty collection erases the block and sends nothing else.
    /// </summary>
    private static bool WriteEntries(ChannelHost host, EntryCollection entries)
    {
        if (EraseBlock(host.Context().EntriesId()))
        {
            ConfigBlock sample = entries.CreateEntry(ComponentIndex.First);
            byte[] sampleBytes = PacketSerializer.BuildConfig(host.Context().EntriesVersion(), sample);
            int size = sampleBytes.Length;
            int total = entries.Count;
            // The batch size comes from one sample entry, so every entry must serialize to that
            // same length or the buffer offsets shift.
            int perPacket = 516 / size;
            byte[] buffer = new byte[516];
            int count = 0;
            int sent = 0;
            foreach (ConfigBlock entry in entries)
            {
                byte[] bytes = PacketSerializer.BuildConfig(host.Context().EntriesVersion(), entry);
                bytes.CopyTo(buffer, count * size);
                count++;
                sent++;
                // The batch is flushed when it is full or when the last entry has been added, so
                // the final short batch is not lost.
                if (count >= perPacket || sent >= total)
                {
                    byte[] payload = new byte[count * size];
                    Array.Copy(buffer, 0, payload, 0, payload.Length);
                    byte[] packet = BuildPacket(host.Context().EntriesId(), Opcode.Append, payload, count, 0);
                    if (!SendBlock(packet, false))
                    {
                        return false;
                    }
                    count = 0;
                    buffer = new byte[516];
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same batching as WriteEntries, sized from a default ChannelRecord serialized with the
    /// records version.
    /// </summary>
    private static bool WriteRecords(ChannelHost host, ItemCollection records)
    {
        if (EraseBlock(host.Context().RecordsId()))
        {
            ChannelRecord sample = new ChannelRecord();
            byte[] sampleBytes = PacketSerializer.BuildRange(host.Context().RecordsVersion(), sample);
            int size = sampleBytes.Length;
            int total = records.Count;
            int perPacket = 516 / size;
            byte[] buffer = new byte[516];
            int count = 0;
            int sent = 0;
            foreach (ChannelRecord record in records)
            {
                byte[] bytes = PacketSerializer.BuildRange(host.Context().RecordsVersion(), record);
                bytes.CopyTo(buffer, count * size);
                count++;
                sent++;
                if (count >= perPacket || sent >= total)
                {
                    byte[] payload = new byte[count * size];
                    Array.Copy(buffer, 0, payload, 0, payload.Length);
                    byte[] packet = BuildPacket(host.Context().RecordsId(), Opcode.Append, payload, count, 0);
                    if (!SendBlock(packet, false))
                    {
                        return false;
                    }
                    count = 0;
                    buffer = new byte[516];
                }
            }
            return true;
        }
        return false;
    }

    private static bool WriteNames(ChannelHost host, DeviceNames names)
    {
        // Names use BuildExtended, fields use BuildName, settings use BuildChannelConfig with the
        // separate SettingsWriteVersion; each is a single-record Write.
        byte[] payload = PacketSerializer.BuildExtended(host.Context().NamesVersion(), names);
        byte[] packet = BuildPacket(host.Context().NamesId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    private static bool WriteFields(ChannelHost host, NameFields fields)
    {
        byte[] payload = PacketSerializer.BuildName(host.Context().FieldsVersion(), fields);
        byte[] packet = BuildPacket(host.Context().FieldsId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    private static bool WriteSettings(ChannelHost host, ChannelSettings settings)
    {
        byte[] payload = PacketSerializer.BuildChannelConfig(host.Context().SettingsWriteVersion(), settings);
        byte[] packet = BuildPacket(host.Context().SettingsId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    private static bool WriteMeter(ChannelHost host, MeterSink meter)
    {
        byte[] payload = PacketSerializer.BuildPair(host.Context().MeterVersion(), meter);
        byte[] packet = BuildPacket(host.Context().MeterId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    private static bool WriteFlag(ChannelHost host, FlagData flag)
    {
        byte[] payload = PacketSerializer.BuildFlag(host.Context().FlagVersion(), flag);
        byte[] packet = BuildPacket(host.Context().FlagId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    /// <summary>
    /// Writes one of three encrypt-record blocks. The kind selects the block id, the version and
    /// the name of a PacketSerializer method. That method is found by reflection with the signature
    /// (byte, EncryptData, int), and records are batched into 516-byte appends as in WriteEntries.
    /// </summary>
    private static bool WriteEncryptRecords(ChannelHost host, EncryptRecords records)
    {
        byte id;
        byte version;
        string builderName;
        if (records.Kind() == EncryptType.Basic)
        {
            id = host.Context().EncryptAId();
            version = host.Context().EncryptAVersion();
            builderName = ResourceStrings2.Get(-231483859);
        }
        else if (records.Kind() == EncryptType.Enhanced)
        {
            id = host.Context().EncryptBId();
            version = host.Context().EncryptBVersion();
            builderName = ResourceStrings2.Get(-231483874);
        }
        else
        {
            id = host.Context().EncryptCId();
            version = host.Context().EncryptCVersion();
            builderName = ResourceStrings2.Get(-231483890);
        }
        // Lookup is by name and exact parameter types; a mismatch leaves builder null, which is
        // detected only after the erase below has already run.
        MethodInfo builder = typeof(PacketSerializer).GetMethod(
            builderName,
            BindingFlags.Static | BindingFlags.Public,
            null,
            CallingConventions.Any,
            new Type[] { typeof(byte), typeof(EncryptData), typeof(int) },
            null);
        Logger.Write(string.Format(ResourceStrings2.Get(-231483778), builder, id, version));
        if (EraseBlock(id))
        {
            EncryptData sample = new EncryptData();
            if (builder == null)
            {
                return false;
            }
            // The sample record is serialized with index 0 to learn the fixed record size.
            object result = builder.Invoke(null, new object[] { version, sample, 0 });
            if (result == null)
            {
                return false;
            }
            byte[] sampleBytes = result as byte[];
            int size = sampleBytes.Length;
            int total = records.Count;
            int perPacket = 516 / size;
            byte[] buffer = new byte[516];
            int count = 0;
            int sent = 0;
            foreach (EncryptData entry in records)
            {
                // The third argument is the record's position within the current batch, which
                // restarts at 0 after each flush.
                byte[] bytes = builder.Invoke(null, new object[] { version, entry, count }) as byte[];
                bytes.CopyTo(buffer, count * size);
                count++;
                sent++;
                if (count >= perPacket || sent >= total)
                {
                    byte[] payload = new byte[count * size];
                    Array.Copy(buffer, 0, payload, 0, payload.Length);
                    byte[] packet = BuildPacket(id, Opcode.Append, payload, count, 0);
                    if (!SendBlock(packet, false))
                    {
                        Logger.Write(ResourceStrings2.Get(-231483838));
                        return false;
                    }
                    count = 0;
                    buffer = new byte[516];
                }
            }
            Logger.Write(ResourceStrings2.Get(-231483737));
            return true;
        }
        Logger.Write(ResourceStrings2.Get(-231483737));
        return false;
    }

    private static bool WriteChannels(ChannelHost host, ChannelSink channels)
    {
        byte[] payload = PacketSerializer.BuildReading(host.Context().ChannelsVersion(), channels);
        byte[] packet = BuildPacket(host.Context().ChannelsId(), Opcode.Write, payload, 1, 0);
        return SendBlock(packet, false);
    }

    /// <summary>
    /// Erases the block, then appends each node as its own single-record packet. Once ok becomes
    /// false, the &amp;&amp; short-circuit skips SendBlock for the remaining nodes, and the loop
    /// ends without further traffic.
    /// </summary>
    private static bool WriteNodes(ChannelHost host, NodeList nodes)
    {
        bool ok = EraseBlock(host.Context().NodesId());
        foreach (ComponentItem item in nodes)
        {
            byte[] payload = PacketSerializer.BuildDeviceConfigShort(item);
            byte[] packet = BuildPacket(host.Context().NodesId(), Opcode.Append, payload, 1, 0);
            ok = ok && SendBlock(packet, false);
        }
        return ok;
    }

    private static bool WriteNodesV2(ChannelHost host, NodeList nodes)
    {
        bool ok = EraseBlock(host.Context().NodesV2Id());
        foreach (ComponentItem item in nodes)
        {
            // Same as WriteNodes, but each node is serialized with BuildDeviceConfigLong under the
            // NodesV2 id.
            byte[] payload = PacketSerializer.BuildDeviceConfigLong(item);
            byte[] packet = BuildPacket(host.Context().NodesV2Id(), Opcode.Append, payload, 1, 0);
            ok = ok && SendBlock(packet, false);
        }
        return ok;
    }

    private static bool WriteConfig(ChannelHost host, NodeList nodes)
    {
        try
        {
            // When the device does not support the config block, this reports success without
            // erasing or sending anything.
            if (!IsBlockSupported(host, host.Context().ConfigId()))
            {
                return true;
            }
            if (EraseBlock(host.Context().ConfigId()))
            {
                foreach (ComponentItem item in nodes)
                {
                    Logger.Write(ResourceStrings2.Get(-231483653) + item.GetName());
                    byte[] payload = PacketSerializer.BuildDeviceConfig(host.Context().ConfigVersion(), item, host);
                    byte[] packet = BuildPacket(host.Context().ConfigId(), Opcode.Append, payload, 1, 0);
                    if (!SendBlock(packet, false))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        catch (Exception ex)
        {
            // Exceptions from serialization or sending are logged with their full text and
            // reported as false.
            Logger.Write(ex.ToString());
        }
        return false;
    }

    private static bool WriteChannelRecords(ChannelHost host, List<IdGenerator> channels)
    {
        // Erases the channel-records block, then appends one record per generator; the first
        // failed send stops the loop and returns false.
        if (!EraseBlock(host.Context().ChannelRecordsId()))
        {
            return false;
        }
        foreach (IdGenerator channel in channels)
        {
            byte[] payload = PacketSerializer.BuildChannelRecord(host.Context().ChannelRecordsVersion(), channel);
            if (!SendBlock(BuildPacket(host.Context().ChannelRecordsId(), Opcode.Append, payload, 1, 0), false))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Hashes the text with PacketSerializer.ComputeMd5 and writes the hash as a single record
    /// under the given block id; true only for a reply with status 0.
    /// </summary>
    internal static bool SendStringCommand(string text, ProtocolMode mode, byte id)
    {
        try
        {
            byte[] payload = PacketSerializer.ComputeMd5(text);
            payload = BuildPacket(id, Opcode.Write, payload, 1, 0);
            byte[] cmd = Response.Create(CommandType.Data, mode, payload, 10, 14);
            Response response = SendAndReceive(cmd);
            if (response != null && response.Status() == 0)
            {
                return true;
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Wraps a block packet in a Write-mode Data command and sends it; success needs a reply with
    /// status 0. retry allows 10 attempts instead of 1; every caller here passes false. A null
    /// packet returns false.
    /// </summary>
    private static bool SendBlock(byte[] packet, bool retry)
    {
        try
        {
            if (packet != null)
            {
                byte[] cmd = Response.Create(CommandType.Data, ProtocolMode.Write, packet, 10, 14);
                int attempts = 1;
                if (retry)
                {
                    attempts = 10;
                }
                while (attempts-- > 0)
                {
                    Response response = SendAndReceive(cmd);
                    if (response != null && response.Status() == 0)
                    {
                        Logger.Write(string.Format(ResourceStrings2.Get(-231483667), response.Data().Length));
                        return true;
                    }
                }
                return false;
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Enters Update mode and walks every id from StatusId up to LastBlockId, writing each block
    /// the device's features allow. Ids with no matching writer, or with the feature off, count as
    /// success. The first failed write logs failure and returns false, leaving the device in update
    /// mode. With finish set, the device is idled and Logger.Finish is called at the end.
    /// </summary>
    public static bool ApplyDeviceState(Form form, ChannelHost host, DeviceHeader header, out int errId, bool finish)
    {
        if (TryEnterUpdate(ProtocolMode.Write, out errId))
        {
            ContextHolder context = host.Context();
            for (int id = context.StatusId(); id <= context.LastBlockId(); id++)
            {
                bool ok = true;
                if (id == context.StatusId())
                {
                    Logger.Write(ResourceStrings2.Get(-231483681));
                    ok = WriteStatus(host, context.Descriptor());
                }
                else if (id == context.ItemListId())
                {
                    Logger.Write(ResourceStrings2.Get(-231484098));
                    ok = WriteItemList(host, context.ItemList());
                }
                else if (id == context.PlacementId())
                {
                    Logger.Write(ResourceStrings2.Get(-231484132));
                    // Placement is skipped entirely when the features lock it, and the id still
                    // counts as written.
                    if (!context.Features().IsPlacementLocked())
                    {
                        ok = WritePlacement(host, context.Placement());
                    }
                }
                else if (id == context.EntriesId())
                {
                    Logger.Write(ResourceStrings2.Get(-231484160));
                    ok = WriteEntries(host, context.Entries());
                }
                else if (id == context.ResetId())
                {
                    if (context.Features().CanWriteReset())
                    {
                        Logger.Write(ResourceStrings2.Get(-231484041));
                        ok = WriteReset(host);
                    }
                }
                else if (id == context.Block52Id())
                {
                    if (context.Features().CanWriteBlock52())
                    {
                        Logger.Write(ResourceStrings2.Get(-231484079));
                        ok = WriteBlock52(host);
                    }
                }
                else if (id == context.ReservedId())
                {
                    if (context.Features().CanWriteReserved())
                    {
                        Logger.Write(ResourceStrings2.Get(-231483976));
                        ok = WriteReserved(host);
                    }
                }
                else if (id == context.Block56Id())
                {
                    if (context.Features().CanWriteBlock56())
                    {
                        Logger.Write(ResourceStrings2.Get(-231483987));
                        ok = WriteBlock56(host);
                    }
                }
                else if (id == context.Block44Id())
                {
                    if (context.Features().CanWriteBlock44())
                    {
                        Logger.Write(ResourceStrings2.Get(-231484010));
                        ok = WriteBlock44(host);
                    }
                }
                else if (id != context.Block236Id() && id != context.Block44BId())
                {
                    if (id == context.FieldsId())
                    {
                        if (context.Features().HasFields())
                        {
                            Logger.Write(ResourceStrings2.Get(-231483905));
                            ok = WriteFields(host, context.Fields());
                        }
                    }
                    else if (id == context.MeterId())
                    {
                        if (context.Features().HasMeter())
                        {
                            Logger.Write(ResourceStrings2.Get(-231483940));
                            ok = WriteMeter(host, context.Meter());
                        }
                    }
                    else if (id == context.FlagId())
                    {
                        if (context.Features().HasExtendedData())
                        {
                            Logger.Write(string.Format(ResourceStrings2.Get(-231484358), id));
                            ok = WriteFlag(host, context.Flag());
                        }
                    }
                    else if (id == context.EncryptAId())
                    {
                        if (context.Features().HasExtendedData())
                        {
                            Logger.Write(ResourceStrings2.Get(-231484392));
                            ok = WriteEncryptRecords(host, context.EncryptRecordsA());
                        }
                    }
                    else if (id == context.EncryptBId())
                    {
                        if (context.Features().HasExtendedData())
                        {
                            Logger.Write(ResourceStrings2.Get(-231484410));
                            ok = WriteEncryptRecords(host, context.EncryptRecordsB());
                        }
                    }
                    else if (id == context.EncryptCId())
                    {
                        if (context.Features().HasExtendedData())
                        {
                            Logger.Write(ResourceStrings2.Get(-231484317));
                            ok = WriteEncryptRecords(host, context.EncryptRecordsC());
                        }
                    }
                    else if (id == context.NodesId())
                    {
                        Logger.Write(ResourceStrings2.Get(-231484352));
                        if (context.NodeFeatures().IsEnabled())
                        {
                            ok = WriteNodes(host, context.NodeIndex());
                        }
                    }
                    else if (id == context.NodesV2Id())
                    {
                        if (context.NodeV2Features().IsEnabled())
                        {
                            Logger.Write(ResourceStrings2.Get(-231484246));
                            ok = WriteNodesV2(host, context.NodeIndexV2());
                        }
                    }
                    else if (id == context.ConfigId())
                    {
                        Logger.Write(ResourceStrings2.Get(-231484267));
                        // Config has no feature check at this level; WriteConfig itself returns
                        // true when the block is unsupported.
                        ok = WriteConfig(host, context.ConfigNodes());
                    }
                    else if (id == context.ChannelRecordsId())
                    {
                        if (context.Features().IsEnabled())
                        {
                            // Channel records come from host.GetComponents() rather than from the
                            // context like the other blocks.
                            ok = WriteChannelRecords(host, host.GetComponents().ChannelRecords());
                        }
                    }
                    else if (id == context.ChannelsId())
                    {
                        if (context.Features().HasChannels())
                        {
                            Logger.Write(ResourceStrings2.Get(-231484167));
                            ok = WriteChannels(host, context.Channels());
                        }
                    }
                    else if (id == context.NamesId())
                    {
                        if (context.Features().HasNames())
                        {
                            Logger.Write(ResourceStrings2.Get(-231484180));
                            ok = WriteNames(host, context.Names());
                        }
                    }
                    else if (id == context.SettingsId())
                    {
                        if (context.Features().HasSettings())
                        {
                            Logger.Write(ResourceStrings2.Get(-231484205));
                            ok = WriteSettings(host, context.Settings());
                        }
                    }
                    else if (id == context.RecordsId() && context.Features().HasRecords())
                    {
                        Logger.Write(ResourceStrings2.Get(-231484623));
                        ok = WriteRecords(host, context.Records());
                    }
                }
                if (ok)
                {
                    Logger.Success();
                }
                else
                {
                    Logger.Failure();
                    return false;
                }
            }
            if (finish)
            {
                if (!TryIdle(10))
                {
                    return false;
                }
                Logger.Finish();
            }
            return true;
        }
        if (errId != 0)
        {
            Dialogs.Show(form, ResourceStrings.Get(errId));
        }
        return false;
    }

    /// <summary>
    /// Sends data in 256-byte chunks after announcing its total length, each chunk prefixed by its
    /// length as a short. Progress is reported as a percentage after each acknowledged chunk: 600
    /// bytes go as 256, 256 and 88, reporting 42, 85 and 100. A failed chunk returns false without
    /// idling.
    /// </summary>
    internal static bool SendBlocks(Form form, byte[] data, ProUSB usb, BackgroundWorker worker)
    {
        byte[] cmd = new byte[4];
        byte[] bytes = ByteConverter.GetBytes(data.Length);
        bytes.CopyTo(cmd, 0);
        if (PrepareData(cmd, true) && ReceiveAck())
        {
            int offset = 0;
            while (offset < data.Length)
            {
                int length;
                if (data.Length - offset < 256)
                {
                    length = data.Length - offset;
                }
                else
                {
                    length = 256;
                }
                cmd = new byte[length + 2];
                bytes = ByteConverter.GetBytes((short)length);
                bytes.CopyTo(cmd, 0);
                Array.Copy(data, offset, cmd, 2, length);
                if (PrepareData(cmd, true) && ReceiveAck())
                {
                    offset += length;
                    worker.ReportProgress(offset * 100 / data.Length);
                }
                else
                {
                    return false;
                }
            }
            TryIdle(10);
            Dialogs.Show(form, ResourceStrings.Get(5632));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Like SendBlocks with 1008-byte chunks. The first chunk waits for an ack byte over USB via
    /// blockCheckDevice; later chunks use ReceiveAck. Progress is scaled by done and total so
    /// several calls can share one progress bar.
    /// </summary>
    internal static bool SendChunks(byte[] data, int timeOut, ProUSB usb, BackgroundWorker worker, long done, long total, bool longWait)
    {
        bool first = true;
        // The wait for the first ack is estimated as 30 ms per full 4096 bytes, rounded up to
        // whole seconds. 200000 bytes gives 48 × 30 = 1440 ms, so 2 s. Under 4096 bytes gives 1 s,
        // and longWait forces 8.
        int estimate = data.Length / 4096 * 30;
        int waitTime;
        if (longWait)
        {
            waitTime = 8;
        }
        else if (estimate == 0)
        {
            waitTime = 1;
        }
        else
        {
            waitTime = estimate / 1000;
            if (estimate % 1000 != 0)
            {
                waitTime++;
            }
        }
        byte[] cmd = new byte[4];
        byte[] bytes = ByteConverter.GetBytes(data.Length);
        bytes.CopyTo(cmd, 0);
        bool prepared = PrepareData(cmd, true);
        if (prepared && ReceiveAck())
        {
            int offset = 0;
            while (offset < data.Length)
            {
                bool ok = false;
                int length;
                if (data.Length - offset < 1008)
                {
                    length = data.Length - offset;
                }
                else
                {
                    length = 1008;
                }
                cmd = new byte[length + 2];
                bytes = ByteConverter.GetBytes((short)length);
                bytes.CopyTo(cmd, 0);
                Array.Copy(data, offset, cmd, 2, length);
                prepared = PrepareData(cmd, true);
                if (prepared)
                {
                    if (first)
                    {
                        first = false;
                        // The value 255 is passed as the progress percentage while this message is
                        // shown.
                        worker.ReportProgress(255, ResourceStrings2.Get(-231482938));
                        ok = blockCheckDevice(usb, waitTime, worker);
                    }
                    else
                    {
                        ok = ReceiveAck();
                    }
                }
                worker.ReportProgress(255, ResourceStrings2.Get(-231484635));
                if (ok)
                {
                    offset += length;
                    int percent;
                    // When done equals total, progress is this call's offset over total; otherwise
                    // the share already done is added, so done 500 of total 1000 plus offset 250
                    // reports 75.
                    if (done == total)
                    {
                        percent = (int)(100 * offset / total);
                    }
                    else
                    {
                        percent = (int)(100 * offset / total + 100L * done / total);
                    }
                    worker.ReportProgress(percent, ResourceStrings2.Get(-231484635));
                }
                else
                {
                    TryIdle(10);
                    return false;
                }
            }
            int finalPercent;
            if (done == total)
            {
                finalPercent = 100;
            }
            else
            {
                // After the last chunk, progress is set from data.Length + done over total, or 100
                // when done equals total.
                finalPercent = (int)(100L * (data.Length + done) / total);
            }
            worker.ReportProgress(finalPercent, ResourceStrings2.Get(-231484635));
            return true;
        }
        // When the length announcement is not acknowledged but the device answers with ready, it
        // is idled before false is returned.
        if (prepared && ReceiveReady(usb))
        {
            TryIdle(10);
            return false;
        }
        return false;
    }

    /// <summary>
    /// Uploads several files in WriteFile mode with the password key. Files whose upper-cased
    /// extension contains a certain resource string are skipped. Each other file must exist, and is
    /// sent as a header and 128-byte chunks. Any failure shows a dialog and returns false without
    /// idling. The stype passed in is used for the final idle.
    /// </summary>
    internal static bool UploadFiles(Form form, BackgroundWorker worker, FileInfo[] files, string password, byte stype)
    {
        byte currentType = stype;
        worker.ReportProgress(1);
        SetAesKey(password);
        int errId;
        if (EnterMode(OperationMode.WriteFile, ProtocolMode.Write, out errId, 10))
        {
            Logger.Write(ResourceStrings2.Get(-231484656) + files.Length);
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].Extension.ToUpper().IndexOf(ResourceStrings2.Get(-231484550)) < 0)
                {
                    Logger.Write(string.Format(ResourceStrings2.Get(-231484555), i, files[i].Name));
                    if (!File.Exists(files[i].FullName))
                    {
                        Dialogs.Show(form, ResourceStrings.Get(6212));
                        return false;
                    }
                    // Files whose full path contains a certain resource string keep the caller's
                    // stype; all other files are sent with type 12.
                    if (files[i].FullName.IndexOf(ResourceStrings2.Get(-231484571)) >= 0)
                    {
                        currentType = stype;
                    }
                    else
                    {
                        currentType = 12;
                    }
                    using (FileStream stream = new FileStream(files[i].FullName, FileMode.OpenOrCreate, FileAccess.Read))
                    {
                        int size = (int)stream.Length;
                        int offset = 0;
                        if (!SendFileHeader(form, files[i].Name, size, currentType))
                        {
                            Dialogs.Show(form, ResourceStrings.Get(6210));
                            return false;
                        }
                        byte[] buffer = new byte[128];
                        do
                        {
                            int length = stream.Read(buffer, 0, 128);
                            if (!SendFileChunk(form, length, offset, buffer, currentType))
                            {
                                Dialogs.Show(form, ResourceStrings.Get(6210));
                                return false;
                            }
                            offset += length;
                        } while (offset < size);
                    }
                }
                // Progress is reported after each file as i / n × 100, so 4 files report 0, 25, 50
                // and 75; completion is shown by the dialog after idling.
                worker.ReportProgress((int)((double)i / (double)files.Length * 100d));
            }
            if (TryIdle(stype))
            {
                Dialogs.Show(form, ResourceStrings.Get(6211));
                return true;
            }
        }
        else if (errId != 0)
        {
            Dialogs.Show(form, ResourceStrings.Get(errId));
        }
        return false;
    }
}
