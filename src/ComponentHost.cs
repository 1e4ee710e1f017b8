using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The radio's data: the device header, the general settings, the key slots, the placement flags,
/// the channels, the three node lists (zones and id lists), the option block, the names, the privacy
/// key lists, the contacts and the ID ranges. Each family's component class fills the parts its
/// models have in its constructor; parts a family lacks stay null. The families name the same part
/// differently, so the other names forward to one member.
/// </summary>
public abstract class ComponentHost
{
    private bool refreshPending;
    private MethodInvoker changed;
    private ComponentDescriptor descriptor;
    private Placement placement;
    private EntryCollection entries;
    private ReservedBlock reserved20 = new ReservedBlock();

    public ChannelHost Owner { get; set; }

    public DeviceHeader Header { get; set; }

    public List<IdGenerator> IdGenerators { get; set; } = new List<IdGenerator>();

    public NodeList BasicNodes { get; set; }

    public NodeList EnhancedNodes { get; set; }

    public NodeList AdvancedNodes { get; set; }

    public ChannelSink ChannelSink { get; set; }

    public DeviceNames DeviceNames { get; set; }

    public NameFields NameFields { get; set; }

    public ChannelSettings ChannelSettings { get; set; }

    public MeterSink MeterSink { get; set; }

    public FlagData FlagData { get; set; }

    public EncryptRecords EncryptRecords { get; set; }

    public EncryptRecords EnhancedEncryptRecords { get; set; }

    public EncryptRecords AdvancedEncryptRecords { get; set; }

    public BufferedChannel BufferedChannel { get; set; }

    public ItemCollection Items { get; set; } = new ItemCollection(100);

    /// <summary>
    /// The key slots; each family keeps them in its own component class.
    /// </summary>
    public abstract ItemList ItemList();

    /// <summary>
    /// Completes a freshly built host: the Referenced flags are worked out while a refresh is
    /// pending.
    /// </summary>
    public virtual void Initialize()
    {
        PackingUtils.RefreshComponentFlags(this);
    }

    public bool IsRefreshPending()
    {
        return this.refreshPending;
    }

    /// <summary>
    /// Marking a refresh as pending tells the data changed, so the registered views reload.
    /// </summary>
    public void SetRefreshPending(bool value)
    {
        this.refreshPending = value;
        if (value && this.changed != null)
        {
            this.changed();
        }
    }

    /// <summary>
    /// Registers a view's reload, run whenever the data is marked changed.
    /// </summary>
    public void RegisterReload(MethodInvoker reload)
    {
        this.changed += reload;
    }

    public ComponentDescriptor Descriptor()
    {
        return this.descriptor;
    }

    public void SetDescriptor(ComponentDescriptor value)
    {
        this.descriptor = value;
    }

    public Placement Placement()
    {
        return this.placement;
    }

    public void SetPlacement(Placement value)
    {
        this.placement = value;
    }

    public EntryCollection GetEntries()
    {
        return this.entries;
    }

    public void SetEntries(EntryCollection value)
    {
        this.entries = value;
    }

    public ReservedBlock Reserved20()
    {
        return this.reserved20;
    }

    /// <summary>
    /// The most contacts the contact list takes.
    /// </summary>
    public int GetEntryCapacity() { return this.GetEntries().GetCapacity(); }

    /// <summary>
    /// The most ID ranges the range list takes.
    /// </summary>
    public int GetRecordCapacity() { return this.Items.GetMaxCount(); }

    /// <summary>
    /// The switches of the option page, from the owner's feature set.
    /// </summary>
    public FeatureSwitches GetSwitches() { return this.Owner.GetFeatureSet().GetSwitches(); }

    public void SetOwner(ChannelHost value) { this.Owner = value; }
    public DeviceHeader GetHeader() { return this.Header; }
    public void SetHeader(DeviceHeader value) { this.Header = value; }
    public DeviceHeader Device() { return this.Header; }
    public List<IdGenerator> ChannelRecords() { return this.IdGenerators; }
    public NodeList NodeIndex() { return this.BasicNodes; }
    public NodeList NodeIndexV2() { return this.EnhancedNodes; }
    public NodeList ConfigNodes() { return this.AdvancedNodes; }
    public ChannelSink Channels() { return this.ChannelSink; }
    public void SetSink(ChannelSink value) { this.ChannelSink = value; }
    public DeviceNames Names() { return this.DeviceNames; }
    public void SetDeviceNames(DeviceNames value) { this.DeviceNames = value; }
    public NameFields Fields() { return this.NameFields; }
    public ChannelSettings Settings() { return this.ChannelSettings; }
    public MeterSink Meter() { return this.MeterSink; }
    public FlagData Flag() { return this.FlagData; }
    public EncryptRecords EncryptRecordsA() { return this.EncryptRecords; }
    public EncryptRecords EncryptRecordsB() { return this.EnhancedEncryptRecords; }
    public EncryptRecords EncryptRecordsC() { return this.AdvancedEncryptRecords; }
    public BufferedChannel GetBuffer() { return this.BufferedChannel; }
    public void SetBuffer(BufferedChannel value) { this.BufferedChannel = value; }
    public ItemCollection Records() { return this.Items; }
}
