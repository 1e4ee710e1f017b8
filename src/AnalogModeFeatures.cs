/// <summary>
/// What a model offers on analog channels. No family answers it under other names, so each question
/// is itself the overridable member, false (or the standard subtone table) until a model says
/// otherwise.
/// </summary>
public class AnalogModeFeatures : IModeFeatures
{
    public virtual bool HasChannelType() { return false; }
    public virtual bool HasCustomMode() { return false; }
    public virtual bool HasCustomValue() { return false; }
    public bool UsesCustomValue() { return this.HasCustomValue(); }
    public virtual bool HasTxMode() { return false; }
    public virtual bool HasBandwidth() { return false; }
    public virtual bool HasCommonOption() { return false; }
    public virtual bool HasPreferredMode() { return false; }
    public virtual bool HasRxFrequency() { return false; }
    public virtual bool HasTxFrequency() { return false; }
    public virtual bool HasFrequencyOffset() { return false; }
    public virtual bool HasAnalogMode() { return false; }
    public virtual bool HasAnalogChoice() { return false; }
    public virtual bool HasAnalogLevel() { return false; }
    public virtual bool HasAnalogOption() { return false; }
    public virtual bool HasToneAction() { return false; }
    public virtual bool HasTxSubtoneOption() { return false; }
    public virtual bool HasSubtone() { return false; }
    public virtual bool HasTxSubtoneMode() { return false; }
    public virtual Converter GetSubtoneTable() { return new DefaultValue(); }
}
