using System;

/// <summary>
/// The general-settings (status) block of a codeplug: 80 bytes in the first layout, 100 in the
/// second. The writer (PacketSerializer) and the reader (SignalParser) name the fields in their
/// own words; every name below reads or writes the one field it stands for, noted with its
/// offsets (first layout / second layout). The model families derive from it and set the product's
/// display name as its name.
/// </summary>
public class ComponentDescriptor
{
    private readonly DescriptorAccount account = new DescriptorAccount();   // @0
    private int serialNumber;       // i32 @4
    private string name = String.Empty;   // @8 / @0
    private int mainHostPort;       // u16 @42 / @44
    private int port;               // u16 @44 / @46
    private int videoPort;          // u16 @46 / @48
    private int trapPort;           // u16 @48
    private int timestamp;          // @50 / @56
    private bool online;            // @51 / @57
    private int triggerMode;        // @58 (second layout)
    private bool mainHostEnabled;   // 53.b0 / @59
    private bool trapEnabled;       // 53.b1
    private int mobilePhoneDevice;  // 53.b5
    private int serverSupport;      // 53.b6
    private bool timestampEnabled;  // 53.b7 / 83.b6
    private bool portEnabled;       // 60.b2 (second layout)
    private decimal fraction;       // tenths @61 / @43
    private int serverPort;         // u16 @62
    private bool lampOn;            // @65 / @61
    private bool voiceVerified;     // 66.b1
    private int autoAnswer;         // @67 / u16 @70
    private int versionState;       // u16 @68 / @52
    private int encryptState;       // u16 @70 / @54
    private int encryptKey;         // i32 @72: the clock, seconds since 1970 in the time zone below
    private sbyte timeZoneHours;    // @76 / @94
    private byte timeZoneMinutes;   // @77 / @95
    private int clientSwapKey;      // @78 / @96
    private int serverSwapKey;      // @79 / @97

    public DescriptorAccount GetAccount() { return this.account; }

    public int GetAccountNumber() { return this.serialNumber; }
    public void SetSerialNumber(int value) { this.serialNumber = value; }

    public string GetOrganizationAccount() { return this.name; }
    public void SetName(string value) { this.name = value; }

    public int GetMainHostPort() { return this.mainHostPort; }
    public void SetReceivedBytes(int value) { this.mainHostPort = value; }

    public int GetPort() { return this.port; }
    public void SetReceivedPackets(int value) { this.port = value; }

    public int GetVideoPort() { return this.videoPort; }
    public void SetSentBytes(int value) { this.videoPort = value; }

    public int GetTrapPort() { return this.trapPort; }
    public void SetSentPackets(int value) { this.trapPort = value; }

    public int GetTimestamp() { return this.timestamp; }
    public void SetLevel(int value) { this.timestamp = value; }

    public bool IsOnline() { return this.online; }
    public void SetOnline(bool value) { this.online = value; }

    public int GetTriggerMode() { return this.triggerMode; }
    public void SetTriggerMode(int value) { this.triggerMode = value; }

    public bool IsMainHostEnabled() { return this.mainHostEnabled; }
    public void SetActive(bool value) { this.mainHostEnabled = value; }

    public bool IsTrapEnabled() { return this.trapEnabled; }
    public void SetLightOn(bool value) { this.trapEnabled = value; }

    public int GetMobilePhoneDevice() { return this.mobilePhoneDevice; }
    public void SetChannelMode(int value) { this.mobilePhoneDevice = value; }

    public int GetServerSupportProvider() { return this.serverSupport; }
    public void SetSceneMode(int value) { this.serverSupport = value; }

    public bool IsTimestampEnabled() { return this.timestampEnabled; }
    public void SetLocked(bool value) { this.timestampEnabled = value; }

    public bool IsPortEnabled() { return this.portEnabled; }
    public void SetAlarm(bool value) { this.portEnabled = value; }

    public decimal GetFraction() { return this.fraction; }
    public void SetVoltage(decimal value) { this.fraction = value; }

    public int GetServerPort() { return this.serverPort; }
    public void SetProgramTime(int value) { this.serverPort = value; }

    public bool IsLampOn() { return this.lampOn; }
    public void SetLampOn(bool value) { this.lampOn = value; }

    public bool IsVoiceVerified() { return this.voiceVerified; }
    public void SetTimerEnabled(bool value) { this.voiceVerified = value; }

    public short GetAutoAnswer() { return (short)this.autoAnswer; }
    public void SetRemainingMinutes(int value) { this.autoAnswer = value; }

    public int GetVersionState() { return this.versionState; }
    public void SetTimerValue(int value) { this.versionState = value; }

    public int GetEncryptState() { return this.encryptState; }
    public void SetRemainingHours(int value) { this.encryptState = value; }

    public int GetEncryptKey() { return this.encryptKey; }
    public void SetEncryptKey(int value) { this.encryptKey = value; }

    public sbyte GetTimeZone() { return this.timeZoneHours; }
    public void SetMonth(sbyte value) { this.timeZoneHours = value; }

    public byte GetProgramAction() { return this.timeZoneMinutes; }
    public void SetDay(int value) { this.timeZoneMinutes = (byte)value; }

    public int GetClientSwapKey() { return this.clientSwapKey; }
    public void SetHour(int value) { this.clientSwapKey = value; }

    public int GetServerSwapKey() { return this.serverSwapKey; }
    public void SetMinute(int value) { this.serverSwapKey = value; }
}

/// <summary>
/// The id at the head of the first status layout (i32 at 0), kept as a part of its own.
/// </summary>
public sealed class DescriptorAccount
{
    private int id;

    public int GetId() { return this.id; }
    public void SetCode(int value) { this.id = value; }
}
