using System;

/// <summary>
/// The extended names block (236 bytes in the first layout, 20 in the second). The writer
/// (PacketSerializer) and the reader (SignalParser) name the fields in their own words; every name
/// below reads or writes the one field it stands for, noted with its offsets (first / second).
/// </summary>
public sealed class DeviceNames
{
    private int deviceType;        // @0
    private string deviceName;     // @1
    private int groupId;           // u16 @18
    private string groupName;      // @20
    private int siteId;            // u16 @116 / @2
    private int zoneId;            // u16 @118
    private string siteName;       // @120
    private uint deviceSerial;     // @216 / @4
    private uint groupSerial;      // @220 / @12
    private uint siteSerial;       // @224 / @8
    private uint zoneSerial;       // @228 / @16
    private int revision;          // u16 @232
    private bool enabled;          // @234 / @1
    private bool deviceActive;     // @0 (second layout)

    /// <summary>
    /// The three strings start empty rather than null, so their getters return null only if a
    /// setter was given null.
    /// </summary>
    public DeviceNames()
    {
        this.deviceName = String.Empty;
        this.groupName = String.Empty;
        this.siteName = String.Empty;
    }

    /// <summary>
    /// Each getter pairs with the setter on its line by field, not by wording: GetAccountType reads
    /// what SetDeviceType wrote.
    /// </summary>
    public int GetAccountType() { return this.deviceType; }
    public void SetDeviceType(int value) { this.deviceType = value; }

    public string GetAccountSemantic() { return this.deviceName; }
    public void SetDeviceName(string value) { this.deviceName = value; }

    public int GetDialAccountType() { return this.groupId; }
    public void SetGroupId(int value) { this.groupId = value; }

    public string GetDialAccount() { return this.groupName; }
    public void SetGroupName(string value) { this.groupName = value; }

    public int GetIdentity() { return this.siteId; }
    public void SetSiteId(int value) { this.siteId = value; }

    public int GetContactType() { return this.zoneId; }
    public void SetZoneId(int value) { this.zoneId = value; }

    public string GetEquipmentModel() { return this.siteName; }
    public void SetSiteName(string value) { this.siteName = value; }

    public uint GetSoftwareNumber() { return this.deviceSerial; }
    public void SetDeviceSerial(uint value) { this.deviceSerial = value; }

    public uint GetHardwareNumber() { return this.groupSerial; }
    public void SetGroupSerial(uint value) { this.groupSerial = value; }

    public uint GetSuiteNumber() { return this.siteSerial; }
    public void SetSiteSerial(uint value) { this.siteSerial = value; }

    public uint GetExtensionNumber() { return this.zoneSerial; }
    public void SetZoneSerial(uint value) { this.zoneSerial = value; }

    public int GetReserve() { return this.revision; }
    public void SetRevision(int value) { this.revision = value; }

    public bool GetHostType() { return this.enabled; }
    public void SetEnabled(bool value) { this.enabled = value; }

    public bool GetWorkStatus() { return this.deviceActive; }
    public void SetDeviceActive(bool value) { this.deviceActive = value; }
}
