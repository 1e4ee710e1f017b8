/// <summary>
/// Operation byte of a Data block header (payload byte 1) for the writes; reads use 4 (record) and
/// 6 (count), so these stay clear of both.
/// </summary>
public enum Opcode : byte
{
    Append = 2,
    Write = 5,
    Erase = 7,
}
