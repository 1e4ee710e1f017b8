using System;
using System.Threading;

/// <summary>
/// One radio channel: the channel record of the channel block (84 bytes in the first layout, 76 in
/// the second). The writer (PacketSerializer), the reader (SignalParser) and the channel editor
/// (ChannelSettingsPanel) reach each field by the names below, noted with its offsets (first
/// layout / second layout).
/// The static NextId() hands out new ids.
/// </summary>
public sealed class IdGenerator
{
    /// <summary>
    /// Shared by every instance and starting at 0, so the first NextId returns 1. Interlocked gives
    /// concurrent callers distinct ids; after int.MaxValue it wraps to int.MinValue.
    /// </summary>
    private static int lastId;

    private int id;                  // u16 @0
    private int order;               // 1-based position in the zone that created it
    private SignalMode mode;         // @2
    private int powerLevel;          // @3 / @4
    private int colorCode;           // @4 / @3
    private int timeSlot;            // @5
    /// <summary>
    /// A whole byte in the first layout but a single bit in the second, which holds only 0 or 1.
    /// </summary>
    private int squelchLevel;        // @6 / 6.b0
    /// <summary>
    /// Two bits hold 0 to 3. scanMode has three bits (0-7) in the first layout and two (0-3) in the
    /// second.
    /// </summary>
    private int bandwidth;           // 7.b0-1 / 6.b1-2
    private bool wideband;           // 7.b2 / 6.b3
    private int scanMode;            // 7.b3-5 / 6.b6-7
    private int zoneNumber;          // u16 @8
    private string name;             // @10
    /// <summary>
    /// Stored in millionths of a MHz: 438.5 MHz is 438500000. A signed 32-bit value tops out at
    /// 2147.483647 MHz.
    /// </summary>
    private decimal rxFrequency;     // MHz, i32 x 1e6 @44
    private decimal txFrequency;     // MHz, i32 x 1e6 @48
    /// <summary>
    /// A u16, so 0 to 65535.
    /// </summary>
    private int contact;             // u16 @52, a contact id or 65535
    private int groupListNumber;     // @54
    /// <summary>
    /// The two tone types share byte 55, four bits each (0-15). In the second layout bit 0 of that
    /// byte is colorCodeLocked instead.
    /// </summary>
    private int rxToneType;          // 55.b0-3
    private int txToneType;          // 55.b4-7
    private bool colorCodeLocked;    // 55.b0 (second layout)
    /// <summary>
    /// -130 dBm is stored as 0 and -80 dBm as 50, so one byte covers -130 to 125 dBm.
    /// </summary>
    private int rssiThreshold;       // dBm, stored +130 @57
    private int timeoutSeconds;      // @58
    private bool txForbidden;        // 59.b0 / 58.b0
    /// <summary>
    /// Three bits hold 0 to 7, room for all four types.
    /// </summary>
    private int linkType;            // privacy type 0, 1, 5, 6: 59.b1-3 / 58.b1-3
    private int linkSource;          // privacy group derived from the type: 0 basic, 1 enhanced, 2 advanced
    private int linkTarget;          // privacy key number @60 / @59
    /// <summary>
    /// A whole byte in the first layout, bit 4 of byte 58 in the second.
    /// </summary>
    private bool highPower;          // @61 / 58.b4
    /// <summary>
    /// Locked and talkaround sit at byte 59 bits 4-5 in the first layout, and at byte 63 bits 2-3
    /// in the second, next to dualSlot at bit 4.
    /// </summary>
    private bool locked;             // 59.b4 / 63.b2
    private bool talkaround;         // 59.b5 / 63.b3
    private bool dualSlot;           // 63.b4 (second layout)
    private int rxCode;              // @64 / 64.b0
    private int txCode;              // @65
    /// <summary>
    /// A byte in the first layout, four bits (0-15) in the second.
    /// </summary>
    private int emergencySystem;     // @66 / 64.b4-7
    /// <summary>
    /// From here the second layout packs flags into byte 65: squelch open, signaling mode, PTT id,
    /// scan and the receive subtone kind.
    /// </summary>
    private bool squelchOpen;        // @67 / 65.b0
    private bool unitEnabled;        // @68
    /// <summary>
    /// The text and the kind, value and suffix fields below are kept apart. Setting one never
    /// updates the others, so the caller keeps them in step.
    /// </summary>
    private string rxSubtone;        // text of the receive subtone
    /// <summary>
    /// Two bits in the second layout, 0 to 3. txSubtoneKind at 66.b0-1 has the same range.
    /// </summary>
    private int rxSubtoneKind;       // @69 / 65.b6-7
    private int rxSubtoneValue;      // u16 @70 / @68
    private int rxSubtoneSuffix;     // u16 @72 / @70
    private int signalingMode;       // @74 / 65.b2-3
    private int pttId;               // @75 / 65.b4
    private string txSubtone;        // text of the transmit subtone
    private int txSubtoneKind;       // @77 / 66.b0-1
    private int txSubtoneValue;      // u16 @78 / @72
    private int txSubtoneSuffix;     // u16 @80 / @74
    private bool scanEnabled;        // @82 / 65.b5
    private int compandMode;         // @83 / 66.b2
    private int customMode;
    private int customValue;
    private int txMode;
    private bool commonOption;
    private int preferredMode;
    private int primaryLink;
    private int secondaryLink;
    private bool digitalOption;
    private bool systemOption;
    private bool digitalExtraOption;
    private bool linkEnabled;
    private bool linkOptionA;
    private bool linkOptionB;
    private int analogMode;
    private int analogChoice;
    private int analogLevel;
    private bool analogOption;
    private int toneAction;
    private bool txSubtoneOption;
    private int rxSubtoneMode;
    private int txSubtoneMode;

    /// <summary>
    /// A new channel is digital, unnamed, without subtones, with the lowest RSSI threshold (the
    /// value an all-zero record reads as) and a custom value of 1 (the editor's lowest).
    /// </summary>
    public IdGenerator()
    {
        // Every field not set here starts at 0 or false, so contact starts at 0 rather than 65535
        // and both frequencies at 0 MHz.
        this.mode = SignalMode.Digital;
        this.name = String.Empty;
        this.rxSubtone = String.Empty;
        this.txSubtone = String.Empty;
        this.rssiThreshold = -130;
        this.customValue = 1;
    }

    /// <summary>
    /// Each call returns a new id, one above the last.
    /// </summary>
    public static int NextId() { return Interlocked.Increment(ref lastId); }

    /// <summary>
    /// NextId does not touch id; a channel gets its id only through SetId.
    /// </summary>
    public int GetId() { return this.id; }
    public void SetId(int value) { this.id = value; }
    /// <summary>
    /// The record holds the id as u16, but this casts it to short, so ids above 32767 turn
    /// negative: 40000 comes back as -25536.
    /// </summary>
    public short GetChannelNumber() { return (short)this.id; }
    public void SetOrder(int value) { this.order = value; }

    public SignalMode GetMode() { return this.mode; }
    public void SetMode(SignalMode value) { this.mode = value; }

    public int GetPowerLevel() { return this.powerLevel; }
    public void SetPowerLevel(int value) { this.powerLevel = value; }

    public int GetColorCode() { return this.colorCode; }
    public void SetColorCode(int value) { this.colorCode = value; }

    public int GetTimeSlot() { return this.timeSlot; }
    public void SetTimeSlot(int value) { this.timeSlot = value; }

    public int GetSquelchLevel() { return this.squelchLevel; }
    public void SetSquelchLevel(int value) { this.squelchLevel = value; }

    public int GetBandwidth() { return this.bandwidth; }
    public void SetBandwidth(int value) { this.bandwidth = value; }

    public bool IsWideband() { return this.wideband; }
    public void SetWideband(bool value) { this.wideband = value; }

    public int GetScanMode() { return this.scanMode; }
    public void SetScanMode(int value) { this.scanMode = value; }

    public int GetZoneNumber() { return this.zoneNumber; }
    public void SetZoneNumber(int value) { this.zoneNumber = value; }

    public string GetName() { return this.name; }
    public void SetName(string value) { this.name = value; }

    public decimal GetRxFrequency() { return this.rxFrequency; }
    public void SetRxFrequency(decimal value) { this.rxFrequency = value; }

    public decimal GetTxFrequency() { return this.txFrequency; }
    public void SetTxFrequency(decimal value) { this.txFrequency = value; }

    public int GetContact() { return this.contact; }
    public void SetContact(int value) { this.contact = value; }

    public int GetGroupListNumber() { return this.groupListNumber; }
    public void SetGroupListNumber(int value) { this.groupListNumber = value; }

    public int GetRxToneType() { return this.rxToneType; }
    public void SetRxToneType(int value) { this.rxToneType = value; }
    public int GetTxToneType() { return this.txToneType; }
    public void SetTxToneType(int value) { this.txToneType = value; }

    public bool IsColorCodeLocked() { return this.colorCodeLocked; }
    public void SetColorCodeLocked(bool value) { this.colorCodeLocked = value; }

    public int GetRssiThreshold() { return this.rssiThreshold; }
    public void SetRssiThreshold(int value) { this.rssiThreshold = value; }

    public int GetTimeoutSeconds() { return this.timeoutSeconds; }
    public void SetTimeoutSeconds(int value) { this.timeoutSeconds = value; }

    public bool IsTxForbidden() { return this.txForbidden; }
    public void SetTxForbidden(bool value) { this.txForbidden = value; }

    public int GetLinkType() { return this.linkType; }
    public void SetLinkType(int value) { this.linkType = value; }

    public void SetLinkSource(int value) { this.linkSource = value; }

    public int GetLinkTarget() { return this.linkTarget; }
    public void SetLinkTarget(int value) { this.linkTarget = value; }

    public bool IsHighPower() { return this.highPower; }
    public void SetHighPower(bool value) { this.highPower = value; }

    public bool IsLocked() { return this.locked; }
    public void SetLocked(bool value) { this.locked = value; }

    public bool IsTalkaround() { return this.talkaround; }
    public void SetTalkaround(bool value) { this.talkaround = value; }

    public bool IsDualSlot() { return this.dualSlot; }
    public void SetDualSlot(bool value) { this.dualSlot = value; }

    public int GetRxCode() { return this.rxCode; }
    public void SetRxCode(int value) { this.rxCode = value; }

    public int GetTxCode() { return this.txCode; }
    public void SetTxCode(int value) { this.txCode = value; }

    public int GetEmergencySystem() { return this.emergencySystem; }
    public void SetEmergencySystem(int value) { this.emergencySystem = value; }

    public bool IsSquelchOpen() { return this.squelchOpen; }
    public void SetSquelchOpen(bool value) { this.squelchOpen = value; }

    public bool IsUnitEnabled() { return this.unitEnabled; }
    public void SetUnitEnabled(bool value) { this.unitEnabled = value; }

    public string GetRxSubtone() { return this.rxSubtone; }
    public void SetRxSubtone(string value) { this.rxSubtone = value; }

    public void SetRxSubtoneKind(int value) { this.rxSubtoneKind = value; }
    public int GetRxSubtoneKind() { return this.rxSubtoneKind; }

    public void SetRxSubtoneValue(int value) { this.rxSubtoneValue = value; }
    public int GetRxSubtoneValue() { return this.rxSubtoneValue; }

    public void SetRxSubtoneSuffix(int value) { this.rxSubtoneSuffix = value; }
    public int GetRxSubtoneSuffix() { return this.rxSubtoneSuffix; }

    public int GetSignalingMode() { return this.signalingMode; }
    public void SetSignalingMode(int value) { this.signalingMode = value; }

    public int GetPttId() { return this.pttId; }
    public void SetPttId(int value) { this.pttId = value; }

    public string GetTxSubtone() { return this.txSubtone; }
    public void SetTxSubtone(string value) { this.txSubtone = value; }

    public void SetTxSubtoneKind(int value) { this.txSubtoneKind = value; }
    public int GetTxSubtoneKind() { return this.txSubtoneKind; }

    public void SetTxSubtoneValue(int value) { this.txSubtoneValue = value; }
    public int GetTxSubtoneValue() { return this.txSubtoneValue; }

    public void SetTxSubtoneSuffix(int value) { this.txSubtoneSuffix = value; }
    public int GetTxSubtoneSuffix() { return this.txSubtoneSuffix; }

    public bool IsScanEnabled() { return this.scanEnabled; }
    public void SetScanEnabled(bool value) { this.scanEnabled = value; }

    public int GetCompandMode() { return this.compandMode; }
    public void SetCompandMode(int value) { this.compandMode = value; }

    public int GetCustomMode() { return this.customMode; }
    public void SetCustomMode(int value) { this.customMode = value; }
    public int GetCustomValue() { return this.customValue; }
    public void SetCustomValue(int value) { this.customValue = value; }
    public int GetTxMode() { return this.txMode; }
    public void SetTxMode(int value) { this.txMode = value; }
    public bool GetCommonOption() { return this.commonOption; }
    public void SetCommonOption(bool value) { this.commonOption = value; }
    public int GetPreferredMode() { return this.preferredMode; }
    public void SetPreferredMode(int value) { this.preferredMode = value; }
    public int GetPrimaryLink() { return this.primaryLink; }
    public void SetPrimaryLink(int value) { this.primaryLink = value; }
    public int GetSecondaryLink() { return this.secondaryLink; }
    public void SetSecondaryLink(int value) { this.secondaryLink = value; }
    public bool GetDigitalOption() { return this.digitalOption; }
    public void SetDigitalOption(bool value) { this.digitalOption = value; }
    public bool GetSystemOption() { return this.systemOption; }
    public void SetSystemOption(bool value) { this.systemOption = value; }
    public bool GetDigitalExtraOption() { return this.digitalExtraOption; }
    public void SetDigitalExtraOption(bool value) { this.digitalExtraOption = value; }
    public bool GetLinkEnabled() { return this.linkEnabled; }
    public void SetLinkEnabled(bool value) { this.linkEnabled = value; }
    public bool GetLinkOptionA() { return this.linkOptionA; }
    public void SetLinkOptionA(bool value) { this.linkOptionA = value; }
    public bool GetLinkOptionB() { return this.linkOptionB; }
    public void SetLinkOptionB(bool value) { this.linkOptionB = value; }
    public int GetAnalogMode() { return this.analogMode; }
    public void SetAnalogMode(int value) { this.analogMode = value; }
    public int GetAnalogChoice() { return this.analogChoice; }
    public void SetAnalogChoice(int value) { this.analogChoice = value; }
    public int GetAnalogLevel() { return this.analogLevel; }
    public void SetAnalogLevel(int value) { this.analogLevel = value; }
    public bool GetAnalogOption() { return this.analogOption; }
    public void SetAnalogOption(bool value) { this.analogOption = value; }
    public int GetToneAction() { return this.toneAction; }
    public void SetToneAction(int value) { this.toneAction = value; }
    public bool GetTxSubtoneOption() { return this.txSubtoneOption; }
    public void SetTxSubtoneOption(bool value) { this.txSubtoneOption = value; }
    public int GetRxSubtoneMode() { return this.rxSubtoneMode; }
    public void SetRxSubtoneMode(int value) { this.rxSubtoneMode = value; }
    public int GetTxSubtoneMode() { return this.txSubtoneMode; }
    public void SetTxSubtoneMode(int value) { this.txSubtoneMode = value; }
}
