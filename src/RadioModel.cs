using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

/// <summary>
/// The radio model a channel is edited for: the band of the host's device header, the functions its
/// feature set offers, the contact list, and, as a list source, the host's channels (the targets of
/// link types 0 and 1, read anew each time the list is bound).
/// </summary>
public sealed class RadioModel : IListSource
{
    /// <summary>
    /// The frequency step in MHz; every RX and TX frequency is a multiple of it.
    /// </summary>
    public const decimal FrequencyStep = 0.00005M;

    private readonly ChannelHost host;

    public RadioModel(ChannelHost host)
    {
        this.host = host;
    }

    public bool ContainsListCollection
    {
        get { return false; }
    }

    public IList GetList()
    {
        List<LinkTarget> targets = new List<LinkTarget>();
        List<IdGenerator> channels = this.host.GetComponents().ChannelRecords();
        if (channels != null)
        {
            foreach (IdGenerator channel in channels)
            {
                targets.Add(new LinkTarget(channel.GetId(), channel.GetName()));
            }
        }
        return targets;
    }

    public BandLimits GetBandLimits()
    {
        return this.host.GetComponents().Device().Band();
    }

    public RadioFunctions GetFunctions()
    {
        FeatureSetBase features = this.host.GetFeatureSet();
        return new RadioFunctions(features.HasNodeIndex(), features.HasNodeIndexV2(), this.host.GetComponents().GetBuffer() != null);
    }

    /// <summary>
    /// The network entries of the host (none on a model without that list).
    /// </summary>
    public int GetNetworkCount()
    {
        BufferedChannel networks = this.host.GetComponents().GetBuffer();
        return networks == null ? 0 : networks.Count;
    }

    /// <summary>
    /// A link needs something to link to: a channel or a zone of either node list.
    /// </summary>
    public bool IsLinkAvailable()
    {
        ComponentHost components = this.host.GetComponents();
        return this.GetList().Count > 0 || LinkTarget.FromNodes(components.NodeIndex()).Count > 0 || LinkTarget.FromNodes(components.NodeIndexV2()).Count > 0;
    }

    /// <summary>
    /// Brings a frequency into the band and onto the nearest step.
    /// </summary>
    public decimal NormalizeFrequency(decimal frequency)
    {
        BandLimits band = this.GetBandLimits();
        decimal value = Math.Min(Math.Max(frequency, band.MinFrequency()), band.MaxFrequency());
        return Math.Round(value / FrequencyStep, MidpointRounding.AwayFromZero) * FrequencyStep;
    }

    public List<KeyValuePair<int, string>> GetContactList()
    {
        return this.host.GetComponents().GetEntries().GetLookupPairs();
    }
}

/// <summary>
/// The functions of a radio model: the two system functions (one per node list) and the network function.
/// </summary>
public sealed class RadioFunctions
{
    public RadioFunctions(bool system8100, bool system8200, bool ip)
    {
        this.System8100Function = system8100;
        this.System8200Function = system8200;
        this.IPFunction = ip;
    }

    public bool System8100Function { get; private set; }

    public bool System8200Function { get; private set; }

    public bool IPFunction { get; private set; }
}
