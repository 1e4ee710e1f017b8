using System;
using System.Collections.Generic;

/// <summary>
/// What the channel panel edits a channel against: the host's three feature sets, its radio model
/// (band, functions, link targets, contacts), the two node lists a link can target, and whether the
/// user changed anything since the host was made. The host keeps one project.
/// </summary>
public sealed class ChannelProject
{
    private readonly ChannelHost host;
    private readonly RadioModel radioModel;
    private bool modified;

    public ChannelProject(ChannelHost host)
    {
        this.host = host;
        this.radioModel = new RadioModel(host);
    }

    public CompChModeFeatures GetCompChFeatures()
    {
        return this.host.GetFeatureSet().GetCompChFeatures();
    }

    public AttributeBase GetDigitalFeatures()
    {
        return this.host.GetFeatureSet().GetDigitalFeatures();
    }

    public AnalogModeFeatures GetAnalogFeatures()
    {
        return this.host.GetFeatureSet().GetAnalogFeatures();
    }

    public RadioModel GetRadioModel()
    {
        return this.radioModel;
    }

    /// <summary>
    /// The targets of link type 5: the zones of the first node list.
    /// </summary>
    public List<LinkTarget> GetPrimaryList()
    {
        return LinkTarget.FromNodes(this.host.GetComponents().NodeIndex());
    }

    /// <summary>
    /// The targets of link type 6: the zones of the second node list.
    /// </summary>
    public List<LinkTarget> GetSecondaryList()
    {
        return LinkTarget.FromNodes(this.host.GetComponents().NodeIndexV2());
    }

    public bool IsModified()
    {
        return this.modified;
    }

    public void SetModified(bool value)
    {
        this.modified = value;
    }
}

/// <summary>
/// One item of a link-target list: its id and its name (the members the target combo box binds).
/// </summary>
public sealed class LinkTarget
{
    public LinkTarget(int id, string name)
    {
        this.Id = id;
        this.Name = name;
    }

    public int Id { get; private set; }

    public string Name { get; private set; }

    /// <summary>
    /// The zones of a node list; a model without that list has no targets.
    /// </summary>
    public static List<LinkTarget> FromNodes(NodeList nodes)
    {
        List<LinkTarget> targets = new List<LinkTarget>();
        if (nodes != null)
        {
            foreach (ComponentItem item in nodes)
            {
                targets.Add(new LinkTarget(item.Id, item.GetName()));
            }
        }
        return targets;
    }
}
