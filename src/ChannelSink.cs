using System;

/// <summary>
/// The small option block (4 bytes): an enabled flag, a mode (0-2) and a zone (0-2, second layout
/// only).
/// </summary>
public sealed class ChannelSink
{
    private bool enabled;   // @2 / @0
    private int mode;       // @0 / @1
    private int zone;       // @3 (second layout)

    public bool IsEnabled() { return this.enabled; }
    public void SetEnabled(bool value) { this.enabled = value; }

    public int GetMode() { return this.mode; }
    public void SetMode(int value) { this.mode = value; }

    public int GetZone() { return this.zone; }
    public void SetZone(int value) { this.zone = value; }
}
