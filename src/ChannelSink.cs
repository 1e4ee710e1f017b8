using System;

/// <summary>
/// The small option block (4 bytes): an enabled flag, a mode (0-2) and a zone (0-2, second layout
/// only). The writer (GetStatusFlag, GetStatusCode, GetExtCode), the reader (SetEnabled,
/// SetChannel, SetPower) and the option page (IsEnabled, GetMode, SetMode, GetZone, SetZone) reach
/// these same fields.
/// </summary>
public sealed class ChannelSink
{
    private bool enabled;   // @2 / @0
    private int mode;       // @0 / @1
    private int zone;       // @3 (second layout)

    public bool GetStatusFlag() { return this.enabled; }
    public bool IsEnabled() { return this.enabled; }
    public void SetEnabled(bool value) { this.enabled = value; }

    public int GetStatusCode() { return this.mode; }
    public int GetMode() { return this.mode; }
    public void SetMode(int value) { this.mode = value; }
    public void SetChannel(int value) { this.mode = value; }

    public int GetExtCode() { return this.zone; }
    public int GetZone() { return this.zone; }
    public void SetZone(int value) { this.zone = value; }
    public void SetPower(int value) { this.zone = value; }
}
