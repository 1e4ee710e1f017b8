/// <summary>
/// Single-byte control codes of the raw device exchange (ASCII control characters where one fits);
/// they must differ from each other, since a reply byte is tested against several of them.
/// </summary>
public static class Constants
{
    public static byte Ack()
    {
        return 0x06;
    }

    public static byte Ready()
    {
        return 0x05;
    }

    public static byte Status()
    {
        return 0x02;
    }

    public static byte Continue()
    {
        return 0x11;
    }

    public static byte Complete()
    {
        return 0x04;
    }

    public static byte ProfileRequest()
    {
        return 0x50;
    }
}
