using System;

/// <summary>
/// A digital contact (44 bytes in the contact block): record id (u16 at 0), ordinal (u16 at 2),
/// call type in the top byte over a 24-bit number (u32 at 4), name (at 8) and an enabled flag (at
/// 42).
/// </summary>
public sealed class ConfigBlock
{
    private ushort id;
    private ushort number;
    private uint address;
    private string name;
    private bool enabled;

    /// <summary>
    /// A new contact has id 1, where the search for a free id starts.
    /// </summary>
    public ConfigBlock()
    {
        this.id = 1;
        this.name = String.Empty;
    }

    public ushort Id { get { return this.id; } set { this.id = value; } }
    public ushort Index { get { return this.id; } }

    public ushort Number { get { return this.number; } set { this.number = value; } }

    public uint Address { get { return this.address; } set { this.address = value; } }

    public string Name { get { return this.name; } set { this.name = value; } }

    public bool Enabled { get { return this.enabled; } set { this.enabled = value; } }
}
