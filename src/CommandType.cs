/// <summary>
/// Command byte of a radio frame (byte 0). The radio answers with the request's command | 0x80, so a
/// Data reply carries 131.
/// </summary>
public enum CommandType
{
    Connect = 1,
    Heartbeat = 2,
    Data = 3,
    Entry = 4,
    FileHeader = 5,
    FileData = 6,
    Name = 7,
    Version = 8,
}
