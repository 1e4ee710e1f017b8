/// <summary>
/// A variant code of a product's hardware: the number the device header holds at bytes 6-7, with
/// its name and code text.
/// </summary>
public class ChannelBase
{
    public int CodeNumber { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public void SetCodeNumber(int value) { this.CodeNumber = value; }
}

/// <summary>
/// A code a product does not list (DeviceRegistry.FindStatusCode): it keeps the number it was read
/// with.
/// </summary>
public class UnknownStatusCode : ChannelBase
{
    public UnknownStatusCode(int code)
    {
        this.CodeNumber = code;
    }
}

/// <summary>
/// The variant codes of the registry. The first three tell the members of a product family apart
/// (DeviceRegistry.FindEntry); the last is every product's second code. The numbers are those the
/// stand-in radio reports.
/// </summary>
public static class StatusCodes
{
    private static readonly ChannelBase first = new ChannelBase { CodeNumber = 1 };
    private static readonly ChannelBase second = new ChannelBase { CodeNumber = 2 };
    private static readonly ChannelBase third = new ChannelBase { CodeNumber = 3 };
    private static readonly ChannelBase fourth = new ChannelBase { CodeNumber = 4 };
    private static readonly ChannelBase fifth = new ChannelBase { CodeNumber = 5 };
    private static readonly ChannelBase common = new ChannelBase { CodeNumber = 6 };

    public static ChannelBase Primary { get { return first; } }

    public static ChannelBase Secondary { get { return second; } }

    public static ChannelBase Tertiary { get { return third; } }

    public static ChannelBase Quaternary { get { return fourth; } }

    public static ChannelBase Quinary { get { return fifth; } }

    public static ChannelBase Common { get { return common; } }
}
