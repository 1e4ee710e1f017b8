/// <summary>
/// Mode byte of a radio frame (byte 2), carried as given and not used to encrypt: frames go in the clear.
/// </summary>
public enum ProtocolMode
{
    None = 0,
    Default = 1,
    Normal = 2,
    Read = 3,
    ReadContinuous = 4,
    Write = 5,
}
