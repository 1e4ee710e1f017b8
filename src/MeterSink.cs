using System;

/// <summary>
/// The meter block (20 bytes): a total (i32 at 0) and a current value (i32 at 8).
/// </summary>
public sealed class MeterSink
{
    private int total;
    private int current;

    public int GetTotal() { return this.total; }
    public void SetTotal(int value) { this.total = value; }

    public int GetCurrent() { return this.current; }
    public void SetCurrent(int value) { this.current = value; }
}
