using System;

/// <summary>
/// The flag block (4 bytes): one flag at byte 0.
/// </summary>
public sealed class FlagData
{
    private bool flag;

    public bool GetFlag() { return this.flag; }
    public void SetFlag(bool value) { this.flag = value; }
}
