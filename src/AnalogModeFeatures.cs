/// <summary>
/// What a model offers on analog channels. No family answers it under other names, so each question
/// is itself the overridable member: yes for the fields every channel record holds (type, bandwidth,
/// RX and TX frequency, the offset that sets TX, the subtones), no (or the standard subtone table) for
/// the rest until a model says otherwise.
/// </summary>
public class AnalogModeFeatures : IModeFeatures
{
    public virtual bool HasChannelType() { return true; }
    public virtual bool HasCustomMode() { return false; }
    public virtual bool HasCustomValue() { return false; }
    public bool UsesCustomValue() { return this.HasCustomValue(); }
    public virtual bool HasTxMode() { return false; }
    public virtual bool HasBandwidth() { return true; }
    public virtual bool HasCommonOption() { return false; }
    public virtual bool HasPreferredMode() { return false; }
    public virtual bool HasRxFrequency() { return true; }
    public virtual bool HasTxFrequency() { return true; }
    public virtual bool HasFrequencyOffset() { return true; }
    public virtual bool HasAnalogMode() { return false; }
    public virtual bool HasAnalogChoice() { return false; }
    public virtual bool HasAnalogLevel() { return false; }
    public virtual bool HasAnalogOption() { return false; }
    public virtual bool HasToneAction() { return false; }
    public virtual bool HasTxSubtoneOption() { return false; }
    public virtual bool HasSubtone() { return true; }
    public virtual bool HasTxSubtoneMode() { return false; }
    public virtual Converter GetSubtoneTable() { return new DefaultValue(); }
}
