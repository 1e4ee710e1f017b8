using System.Collections;
using JALBETIX.IO.USB;

/// <summary>
/// One product of the registry: its USB identity, its name (the 6-character model code that the
/// radio reports in its device header), its frequency bands and variant codes, whether it is
/// offered, and the two flags that put it in the second or third model group (see
/// ChannelHost.Create).
/// </summary>
public class ProductInfo
{
    private readonly DeviceInfo usb;
    private readonly BandLimits[] bands;
    private readonly ChannelBase[] codes;
    private readonly bool active;
    private readonly bool secondGroup;
    private readonly bool thirdGroup;

    /// <summary>
    /// model, description and group are the product's texts for people, and the three unnamed
    /// flags and the null slot carry nothing the program reads.
    /// </summary>
    public ProductInfo(DeviceInfo usb, string name, string model, string description, BandLimits[] bands, bool listed, ChannelBase[] codes, object options, bool flagA, bool flagB, bool active, bool secondGroup, bool thirdGroup, string group)
    {
        this.usb = usb;
        this.ProductName = name;
        this.Description = description;
        this.bands = bands;
        this.codes = codes;
        this.active = active;
        this.secondGroup = secondGroup;
        this.thirdGroup = thirdGroup;
    }

    public string ProductName { get; private set; }

    public string Description { get; private set; }

    public DeviceInfo GetUsbDevice()
    {
        return this.usb;
    }

    public BandLimits[] GetBands()
    {
        return this.bands;
    }

    public ChannelBase[] GetChannels()
    {
        return this.codes;
    }

    /// <summary>
    /// Whether the product is offered (GetSortedActiveEntries).
    /// </summary>
    public bool IsActive()
    {
        return this.active;
    }

    public bool IsSecondGroup()
    {
        return this.secondGroup;
    }

    public bool IsThirdGroup()
    {
        return this.thirdGroup;
    }

    public string ProductNameDisp { get { return this.ProductName; } }
    public string DeviceId() { return this.ProductName; }
}

/// <summary>
/// Orders products by name (ordinal), so the registry's lists come in a fixed order.
/// </summary>
public class EntryComparer : IComparer
{
    public int Compare(object x, object y)
    {
        return string.CompareOrdinal(((ProductInfo)x).ProductName, ((ProductInfo)y).ProductName);
    }
}
