/// <summary>
/// A model's fixed capabilities: the number of key slots and which data blocks the model has (the
/// radio link reads and writes only those). Every answer is false until a family's feature set
/// overrides it.
/// </summary>
public abstract class FeatureSetBase
{
    private static readonly ModeBase plainMode = new ModeBase();
    private static readonly AttributeBase plainDigital = new AttributeBase();
    private static readonly AnalogModeFeatures plainAnalog = new AnalogModeFeatures();
    private static readonly CompChModeFeatures plainCompCh = new CompChModeFeatures();
    private static readonly FeatureSwitches plainSwitches = new FeatureSwitches();

    public virtual ModeBase Mode
    {
        get { return FeatureSetBase.plainMode; }
    }

    /// <summary>
    /// The rules of digital channels; a model without its own answers no to each.
    /// </summary>
    public virtual AttributeBase GetDigitalFeatures()
    {
        return FeatureSetBase.plainDigital;
    }

    public virtual AnalogModeFeatures GetAnalogFeatures()
    {
        return FeatureSetBase.plainAnalog;
    }

    public virtual CompChModeFeatures GetCompChFeatures()
    {
        return FeatureSetBase.plainCompCh;
    }

    /// <summary>
    /// The switches of the option page.
    /// </summary>
    public virtual FeatureSwitches GetSwitches()
    {
        return FeatureSetBase.plainSwitches;
    }

    /// <summary>
    /// The key slots of the item list: its block holds four codes and four states.
    /// </summary>
    public virtual int GetItemDisplayCount()
    {
        return 4;
    }

    public int GetItemCount()
    {
        return this.GetItemDisplayCount();
    }

    // The status, item list, placement, contacts, channels and names blocks are on every model.
    public virtual bool HasStatus()
    {
        return true;
    }

    public virtual bool HasItemList()
    {
        return true;
    }

    public virtual bool HasAux()
    {
        return false;
    }

    public virtual bool HasPlacement()
    {
        return true;
    }

    /// <summary>
    /// The placement is kept as it is on the radio and never written.
    /// </summary>
    public virtual bool IsPlacementLocked()
    {
        return false;
    }

    public virtual bool HasEntries()
    {
        return true;
    }

    public virtual bool HasReserved()
    {
        return false;
    }

    public virtual bool CanWriteReserved()
    {
        return false;
    }

    public virtual bool HasChannels()
    {
        return true;
    }

    /// <summary>
    /// The flag block, the three privacy key lists and the reset block.
    /// </summary>
    public virtual bool HasExtendedData()
    {
        return false;
    }

    public virtual bool CanWriteReset()
    {
        return false;
    }

    public virtual bool HasBlock52()
    {
        return false;
    }

    public virtual bool CanWriteBlock52()
    {
        return false;
    }

    public virtual bool HasBlock56()
    {
        return false;
    }

    public virtual bool CanWriteBlock56()
    {
        return false;
    }

    public virtual bool HasBlock44()
    {
        return false;
    }

    public virtual bool CanWriteBlock44()
    {
        return false;
    }

    public virtual bool HasNames()
    {
        return true;
    }

    public virtual bool HasFields()
    {
        return false;
    }

    public virtual bool HasSettings()
    {
        return false;
    }

    public virtual bool HasMeter()
    {
        return false;
    }

    public virtual bool HasBlock236()
    {
        return false;
    }

    public virtual bool HasBlock44B()
    {
        return false;
    }

    public virtual bool HasRecords()
    {
        return false;
    }

    public virtual bool HasNodeIndex()
    {
        return false;
    }

    public virtual bool HasNodeIndexV2()
    {
        return false;
    }

    /// <summary>
    /// The node configuration and the channel records.
    /// </summary>
    public virtual bool IsEnabled()
    {
        return false;
    }

    public virtual bool HasExtra()
    {
        return false;
    }
}
