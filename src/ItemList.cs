using System;

/// <summary>
/// The key-slot block (32 bytes): a count (u16 at 0), one slot per programmable key (first value
/// at i+2, second at i+6) and a default slot (bytes 10 and 11). The model families fill it with
/// their own defaults.
/// </summary>
public class ItemList
{
    private int capacity;
    private ChannelSlot[] slots = new ChannelSlot[0];
    private ChannelSlot defaultSlot = new ChannelSlot();

    public int Capacity { get { return this.capacity; } set { this.capacity = value; } }
    public int GetCount() { return this.Capacity; }
    public void SetCount(int value) { this.Capacity = value; }

    public ChannelSlot[] Slots { get { return this.slots; } set { this.slots = value; } }
    public void SetSlots(ChannelSlot[] value) { this.Slots = value; }
    public ChannelSlot[] GetSlots() { return this.Slots; }

    public ChannelSlot DefaultSlot { get { return this.defaultSlot; } set { this.defaultSlot = value; } }
}

/// <summary>
/// One programmable key: two function ids, source (written at i+2) and target (at i+6).
/// </summary>
public sealed class ChannelSlot
{
    private int source;
    private int target;

    public void SetSource(int value) { this.source = value; }
    public int GetSource() { return this.source; }

    public void SetTarget(int value) { this.target = value; }
    public int GetTarget() { return this.target; }
}
