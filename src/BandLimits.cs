using System;

/// <summary>
/// A frequency band: the lowest and highest frequency in whole MHz, as the device header holds
/// them (two little-endian 16-bit words).
/// </summary>
public class BandLimits
{
    private readonly int low;
    private readonly int high;

    public BandLimits(int low, int high)
    {
        this.low = low;
        this.high = high;
    }

    public static BandLimits CreateDefault() { return PropertyKeys.DefaultBand(); }

    public decimal MinFrequency()
    {
        return this.low;
    }

    public decimal MaxFrequency()
    {
        return this.high;
    }

    public byte[] GetBytes()
    {
        byte[] data = new byte[4];
        BitConverter.GetBytes((ushort)this.low).CopyTo(data, 0);
        BitConverter.GetBytes((ushort)this.high).CopyTo(data, 2);
        return data;
    }
}

/// <summary>
/// The four frequency bands every product offers; the first is the default.
/// </summary>
public static class PropertyKeys
{
    public static BandLimits DefaultBand()
    {
        return new BandLimits(400, 470);
    }

    public static BandLimits Band136To174()
    {
        return new BandLimits(136, 174);
    }

    public static BandLimits Band350To400()
    {
        return new BandLimits(350, 400);
    }

    public static BandLimits Band450To520()
    {
        return new BandLimits(450, 520);
    }
}
