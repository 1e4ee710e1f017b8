/*
 * Entry holding two uints and a ushort code; when marshaled, Body takes exactly two inline bytes.
 */
using System.Runtime.InteropServices;

public sealed class Record {
    public uint Timestamp;
    public uint Counter;
    public ushort Code;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public byte[] Body;
}
