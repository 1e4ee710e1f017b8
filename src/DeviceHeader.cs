using System;

/// <summary>
/// The device-info block (block 1): the product, the variant code of its hardware, the frequency
/// band and the firmware version, plus the serial name (block 2) and the formatted device code.
/// A new header takes the product's first band and first code and version 0.0.0 until the radio or
/// the family sets them.
/// </summary>
public class DeviceHeader
{
    private readonly ProductInfo product;
    private ChannelBase channel;
    private BandLimits band;
    private Version version = new Version(0, 0, 0);
    private string name = string.Empty;
    private string code = string.Empty;

    public DeviceHeader(ProductInfo product)
    {
        this.product = product;
        this.channel = product.GetChannels()[0];
        this.band = product.GetBands()[0];
    }

    public ProductInfo Product()
    {
        return this.product;
    }

    public ChannelBase HardwareVersion()
    {
        return this.channel;
    }

    public void SetChannel(ChannelBase value)
    {
        this.channel = value;
    }

    public BandLimits Band()
    {
        return this.band;
    }

    public void SetBandLimits(BandLimits value)
    {
        this.band = value;
    }

    public Version FirmwareVersion()
    {
        return this.version;
    }

    public void SetVersion(Version value)
    {
        this.version = value;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public void SetCode(string value)
    {
        this.code = value;
    }
}
