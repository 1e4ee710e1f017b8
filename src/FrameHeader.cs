/*
 * Frame header; marshaled with default sequential layout it takes 8 bytes, with the two-byte array
 * inline and Length at offset 4.
 */
using System.Runtime.InteropServices;

public struct FrameHeader {
    public byte Command;
    public byte Status;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public byte[] Reserved;
    public uint Length;
}
