/// <summary>
/// Value-type header holding an image's location, identity, dimensions and checksum fields, all
/// zero by default.
/// </summary>
public struct ImageHeader {
    public ushort Version;
    public uint Size;
    public uint Offset;
    public uint Address;
    public ushort Id;
    public byte Kind;
    public byte Category;
    public ushort Width;
    public ushort Height;
    public ushort Stride;
    public ushort Checksum;
}
