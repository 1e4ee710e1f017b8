/// <summary>
/// What the radio link needs to know of one model. Its own part is the layout version of each block
/// that has two layouts (0 or 1; the families' contexts override them under their own names). Once
/// bound to its host (ChannelHost.Context does that), it also answers for the host: the block ids
/// of the options table, the capabilities of the feature set and the data blocks of the component
/// host.
/// </summary>
public class ContextHolder
{
    /// <summary>
    /// Null until SetOwner. Every id, feature and component member below dereferences it, so
    /// calling one before binding throws NullReferenceException.
    /// </summary>
    private ChannelHost owner;

    /// <summary>
    /// A later call rebinds this context to the new host; the holder keeps no reference to the
    /// previous one.
    /// </summary>
    internal void SetOwner(ChannelHost owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// These eight properties are the override points of the families, and all default to layout 0.
    /// </summary>
    public virtual byte MajorVersion { get { return 0; } }

    public virtual byte MinorVersion { get { return 0; } }

    public virtual byte ProtocolMode { get { return 0; } }

    public virtual byte FrameFormat { get { return 0; } }

    public virtual byte TextEncoding { get { return 0; } }

    public virtual byte KeyLayout { get { return 0; } }

    public virtual byte ChecksumType { get { return 0; } }

    public virtual byte Variant { get { return 0; } }

    /// <summary>
    /// GetRule1 to GetRule7 map the first seven properties in order, so a family may override
    /// either the property or the rule. The public version methods are not virtual; all but
    /// ChannelRecordsVersion read through the rules.
    /// </summary>
    public virtual byte GetRule1()
    {
        return this.MajorVersion;
    }

    public virtual byte GetRule2()
    {
        return this.MinorVersion;
    }

    public virtual byte GetRule3()
    {
        return this.ProtocolMode;
    }

    public virtual byte GetRule4()
    {
        return this.FrameFormat;
    }

    public virtual byte GetRule5()
    {
        return this.TextEncoding;
    }

    public virtual byte GetRule6()
    {
        return this.KeyLayout;
    }

    public virtual byte GetRule7()
    {
        return this.ChecksumType;
    }

    /// <summary>
    /// Status reads rule 1 (MajorVersion), placement rule 2, item list 3, channels 4, names 5,
    /// fields 6 and config 7 (ChecksumType).
    /// </summary>
    public byte StatusVersion()
    {
        return this.GetRule1();
    }

    /// <summary>
    /// Layout 1 of the placement block has no writer, so a model with it must lock the placement.
    /// </summary>
    public byte PlacementVersion()
    {
        return this.GetRule2();
    }

    public byte ItemListVersion()
    {
        return this.GetRule3();
    }

    public byte ChannelsVersion()
    {
        return this.GetRule4();
    }

    public byte NamesVersion()
    {
        return this.GetRule5();
    }

    public byte FieldsVersion()
    {
        return this.GetRule6();
    }

    public byte ConfigVersion()
    {
        return this.GetRule7();
    }

    /// <summary>
    /// Reads Variant directly with no rule in between, so only overriding Variant changes it.
    /// </summary>
    public byte ChannelRecordsVersion()
    {
        return this.Variant;
    }

    /// <summary>
    /// The blocks below have one layout only, layout 0.
    /// </summary>
    public byte EntriesVersion()
    {
        return 0;
    }

    public byte RecordsVersion()
    {
        return 0;
    }

    public byte SettingsVersion()
    {
        return 0;
    }

    public byte SettingsWriteVersion()
    {
        return 0;
    }

    public byte MeterVersion()
    {
        return 0;
    }

    public byte FlagVersion()
    {
        return 0;
    }

    public byte EncryptAVersion()
    {
        return 0;
    }

    public byte EncryptBVersion()
    {
        return 0;
    }

    public byte EncryptCVersion()
    {
        return 0;
    }

    /// <summary>
    /// Blocks 1 and 2 are fixed: the device header and the radio's name.
    /// </summary>
    public int DeviceInfoId()
    {
        return 1;
    }

    public int SerialId()
    {
        return 2;
    }

    /// <summary>
    /// No model of this program has the aux block, so it has no id in any table (ids start at 1).
    /// </summary>
    public int AuxId()
    {
        return 0;
    }

    /// <summary>
    /// The options table's limits map in declaration order: limit 1 is this id, limits 2 to 19 are
    /// the byte ids from StatusId to EncryptBId, and limit 20 is LastBlockId.
    /// </summary>
    public int ExtraId()
    {
        return this.owner.GetOptions().GetLimit1();
    }

    public int LastBlockId()
    {
        return this.owner.GetOptions().GetLimit20();
    }

    public byte StatusId()
    {
        return this.owner.GetOptions().GetLimit2();
    }

    public byte ItemListId()
    {
        return this.owner.GetOptions().GetLimit3();
    }

    public byte PlacementId()
    {
        return this.owner.GetOptions().GetLimit4();
    }

    public byte EntriesId()
    {
        return this.owner.GetOptions().GetLimit5();
    }

    public byte ReservedId()
    {
        return this.owner.GetOptions().GetLimit6();
    }

    public byte ChannelsId()
    {
        return this.owner.GetOptions().GetLimit7();
    }

    public byte ResetId()
    {
        return this.owner.GetOptions().GetLimit8();
    }

    public byte Block52Id()
    {
        return this.owner.GetOptions().GetLimit9();
    }

    public byte Block56Id()
    {
        return this.owner.GetOptions().GetLimit10();
    }

    public byte Block44Id()
    {
        return this.owner.GetOptions().GetLimit11();
    }

    public byte NamesId()
    {
        return this.owner.GetOptions().GetLimit12();
    }

    public byte FieldsId()
    {
        return this.owner.GetOptions().GetLimit13();
    }

    public byte SettingsId()
    {
        return this.owner.GetOptions().GetLimit14();
    }

    public byte MeterId()
    {
        return this.owner.GetOptions().GetLimit15();
    }

    public byte FlagId()
    {
        return this.owner.GetOptions().GetLimit16();
    }

    public byte EncryptAId()
    {
        return this.owner.GetOptions().GetLimit17();
    }

    /// <summary>
    /// Limit 18 goes to encrypt C and limit 19 to encrypt B, not in letter order.
    /// </summary>
    public byte EncryptCId()
    {
        return this.owner.GetOptions().GetLimit18();
    }

    public byte EncryptBId()
    {
        return this.owner.GetOptions().GetLimit19();
    }

    /// <summary>
    /// The ids from here on come from named members of the options table, not from its numbered
    /// limits.
    /// </summary>
    public byte Block236Id()
    {
        return this.owner.GetOptions().Block236Id();
    }

    public byte Block44BId()
    {
        return this.owner.GetOptions().Block44BId();
    }

    public byte RecordsId()
    {
        return this.owner.GetOptions().RecordsId();
    }

    public byte NodesId()
    {
        return this.owner.GetOptions().NodesId();
    }

    public byte NodesV2Id()
    {
        return this.owner.GetOptions().NodesV2Id();
    }

    public byte ConfigId()
    {
        return this.owner.GetOptions().ConfigId();
    }

    public byte ChannelRecordsId()
    {
        return this.owner.GetOptions().ChannelRecordsId();
    }

    /// <summary>
    /// Asked of the host on every call; nothing is cached here.
    /// </summary>
    public FeatureSetBase Features()
    {
        return this.owner.GetFeatureSet();
    }

    /// <summary>
    /// Each call makes a new switch holding HasNodeIndex as it was then. A later change to the
    /// feature set does not reach a switch already handed out.
    /// </summary>
    public BlockSwitch NodeFeatures()
    {
        return new BlockSwitch(this.owner.GetFeatureSet().HasNodeIndex());
    }

    public BlockSwitch NodeV2Features()
    {
        return new BlockSwitch(this.owner.GetFeatureSet().HasNodeIndexV2());
    }

    public ComponentHost CreateHost(ProductInfo product, ChannelBase channel, BandLimits band)
    {
        return this.owner.CreateComponents(product, channel, band);
    }

    public void SetHost(ComponentHost host)
    {
        this.owner.SetComponents(host);
    }

    /// <summary>
    /// Each accessor from here asks the host for its component host on every call, so all follow
    /// whichever one the host holds at that moment.
    /// </summary>
    public DeviceHeader Device()
    {
        return this.owner.GetComponents().Device();
    }

    public ComponentDescriptor Descriptor()
    {
        return this.owner.GetComponents().Descriptor();
    }

    public ItemList ItemList()
    {
        return this.owner.GetComponents().ItemList();
    }

    public Placement Placement()
    {
        return this.owner.GetComponents().Placement();
    }

    public EntryCollection Entries()
    {
        return this.owner.GetComponents().GetEntries();
    }

    public ReservedBlock Reserved20()
    {
        return this.owner.GetComponents().Reserved20();
    }

    public ChannelSink Channels()
    {
        return this.owner.GetComponents().Channels();
    }

    public DeviceNames Names()
    {
        return this.owner.GetComponents().Names();
    }

    public NameFields Fields()
    {
        return this.owner.GetComponents().Fields();
    }

    public ChannelSettings Settings()
    {
        return this.owner.GetComponents().Settings();
    }

    public MeterSink Meter()
    {
        return this.owner.GetComponents().Meter();
    }

    public FlagData Flag()
    {
        return this.owner.GetComponents().Flag();
    }

    public EncryptRecords EncryptRecordsA()
    {
        return this.owner.GetComponents().EncryptRecordsA();
    }

    public EncryptRecords EncryptRecordsB()
    {
        return this.owner.GetComponents().EncryptRecordsB();
    }

    public EncryptRecords EncryptRecordsC()
    {
        return this.owner.GetComponents().EncryptRecordsC();
    }

    public ItemCollection Records()
    {
        return this.owner.GetComponents().Records();
    }

    public NodeList NodeIndex()
    {
        return this.owner.GetComponents().NodeIndex();
    }

    public NodeList NodeIndexV2()
    {
        return this.owner.GetComponents().NodeIndexV2();
    }

    public NodeList ConfigNodes()
    {
        return this.owner.GetComponents().ConfigNodes();
    }
}

/// <summary>
/// Whether a model has one block (the answer of ContextHolder.NodeFeatures and NodeV2Features).
/// </summary>
public sealed class BlockSwitch
{
    /// <summary>
    /// Fixed at construction; a switch never changes.
    /// </summary>
    private readonly bool enabled;

    public BlockSwitch(bool enabled)
    {
        this.enabled = enabled;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }
}
