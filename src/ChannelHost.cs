using System;

/// <summary>
/// One radio model: its fixed feature set, its node part, the component host that holds the
/// radio's data blocks, the context that tells the radio link how to handle each block, and the
/// table of block ids. Each family (PrinterDevice, ServiceHost, SessionHost) overrides the parts.
/// </summary>
public abstract class ChannelHost
{
    private ChannelProject project;

    public abstract FeatureSetBase GetFeatureSet();

    public abstract NodeCollection GetNodes();

    public abstract ComponentHost GetComponents();

    public abstract void SetComponents(ComponentHost components);

    public abstract ContextHolder GetContext();

    public abstract OptionsBase GetOptions();

    /// <summary>
    /// Builds an empty component host of this model's family for the given product, owned by this
    /// host; the radio link fills it and then sets it through SetComponents.
    /// </summary>
    internal abstract ComponentHost CreateComponents(ProductInfo product, ChannelBase channel, BandLimits band);

    /// <summary>
    /// The context, bound to this host so that it can answer for the host's parts.
    /// </summary>
    public ContextHolder Context()
    {
        ContextHolder context = this.GetContext();
        context.SetOwner(this);
        return context;
    }

    /// <summary>
    /// The channel panel's project of this host, made on first use and kept, so that its modified
    /// flag lasts as long as the host.
    /// </summary>
    public ChannelProject GetProject()
    {
        if (this.project == null)
        {
            this.project = new ChannelProject(this);
        }
        return this.project;
    }

    public FeatureSetBase GetSettings()
    {
        return this.GetFeatureSet();
    }

    /// <summary>
    /// Makes the host of the product's family. DeviceRegistry gives each product three flags; the
    /// second and third split the sixteen products into three groups: neither flag = PrinterDevice
    /// (the plain models: no node lists, fields, meter or key lists), the second flag = ServiceHost
    /// (node lists, name fields, meter and ID ranges), the third flag = SessionHost (all of these plus
    /// the flag block, the three privacy key lists and the channel settings). The firmware version,
    /// when known, is stored in the new host's device header.
    /// </summary>
    public static ChannelHost Create(ProductInfo product, ChannelBase hardwareVersion, BandLimits band, bool initialize, Version firmware)
    {
        ChannelHost host;
        if (product.IsThirdGroup())
        {
            host = new SessionHost(product, band, hardwareVersion, initialize);
        }
        else if (product.IsSecondGroup())
        {
            // The fallback table of ServiceHost ends at block 20, before its node lists, ID ranges and
            // channel records; the extended table numbers them all.
            host = new ServiceHost(product, band, hardwareVersion, initialize, null, null, new ServiceHost.ExtendedByteLimits());
        }
        else
        {
            host = new PrinterDevice(product, band, hardwareVersion, initialize);
        }
        if (firmware != null)
        {
            host.GetComponents().Device().SetVersion(firmware);
        }
        return host;
    }
}
