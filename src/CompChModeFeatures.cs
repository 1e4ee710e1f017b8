/// <summary>
/// What a model offers on combined (digital and analog) channels. As in AttributeBase, the families
/// answer numbered slots under their own names, every slot defaults to false and each question reads
/// its slot under every name. Slots 1-11 are the fields common to every mode, with slot 8 saying
/// whether the model has combined channels at all (the names the families share with AttributeBase
/// sit at the same common fields there), 12-27 the combined-channel fields in the order the panel
/// loads them. The subtone table comes from whichever factory the family overrides.
/// </summary>
public class CompChModeFeatures : IModeFeatures
{
    public virtual bool IsHidden() { return false; }
    public virtual bool IsSortable() { return false; }
    public virtual bool IsReadable() { return false; }
    public virtual bool IsWritable() { return false; }
    public virtual bool IsSearchable() { return false; }
    public virtual bool IsVisible() { return false; }
    public virtual bool IsFilterable() { return false; }
    public virtual bool IsNullable() { return false; }
    public virtual bool IsEditable() { return false; }
    public virtual Converter CreateDefaultValue() { return null; }

    public virtual bool IsEnabled1() { return false; }
    public virtual bool IsCustomModeEnabled() { return false; }
    public virtual bool IsEnabled3() { return false; }
    public virtual bool IsEnabled4() { return false; }
    public virtual bool IsEnabled5() { return false; }
    public virtual bool IsEnabled6() { return false; }
    public virtual bool IsEnabled7() { return false; }
    public virtual bool IsEnabled8() { return false; }
    public virtual bool IsRxFrequencyEnabled() { return false; }
    public virtual bool IsTxFrequencyEnabled() { return false; }
    public virtual bool IsFrequencyOffsetEnabled() { return false; }
    public virtual bool IsColorCodeEnabled() { return false; }
    public virtual bool IsDisabled13() { return false; }
    public virtual bool IsDisabled14() { return false; }
    public virtual bool IsEnabled15() { return false; }
    public virtual bool IsDisabled16() { return false; }
    public virtual bool IsEnabled17() { return false; }
    public virtual bool IsEnabled18() { return false; }
    public virtual bool IsAnalogLevelEnabled() { return false; }
    public virtual bool IsEnabled20() { return false; }
    public virtual bool IsEnabled21() { return false; }
    public virtual bool IsEnabled22() { return false; }
    public virtual Converter CreateDefaultPolicy() { return null; }

    public bool HasChannelType() { return this.IsHidden() || this.IsEnabled1(); }
    public bool HasCustomMode() { return this.IsSortable() || this.IsCustomModeEnabled(); }
    public bool HasCustomValue() { return this.IsReadable() || this.IsEnabled3(); }
    public bool UsesCustomValue() { return this.HasCustomValue(); }
    public bool HasTxMode() { return this.IsWritable() || this.IsEnabled4(); }
    public bool HasBandwidth() { return this.IsSearchable() || this.IsEnabled5(); }
    public bool HasCommonOption() { return this.IsVisible() || this.IsEnabled6(); }
    public bool HasPreferredMode() { return this.IsFilterable() || this.IsEnabled7(); }
    public bool IsCompChSupported() { return this.IsNullable() || this.IsEnabled8(); }
    public bool HasRxFrequency() { return this.IsEditable() || this.IsRxFrequencyEnabled(); }
    public bool HasTxFrequency() { return this.IsTxFrequencyEnabled(); }
    public bool HasFrequencyOffset() { return this.IsFrequencyOffsetEnabled(); }
    public bool HasColorCode() { return this.IsColorCodeEnabled(); }
    public bool HasPrimaryLink() { return this.IsDisabled13(); }
    public bool HasSecondaryLink() { return this.IsDisabled14(); }
    public bool HasRssiThreshold() { return this.IsEnabled15(); }
    public bool HasDigitalOption() { return this.IsDisabled16(); }
    public bool HasAnalogMode() { return this.IsEnabled17(); }
    public bool HasAnalogChoice() { return this.IsEnabled18(); }
    public bool HasAnalogLevel() { return this.IsAnalogLevelEnabled(); }
    public bool HasAnalogOption() { return this.IsEnabled20(); }
    public bool HasToneAction() { return this.IsEnabled21(); }
    public bool HasTxSubtoneOption() { return this.IsEnabled22(); }
    public virtual bool HasSubtone() { return false; }
    public virtual bool HasTxSubtoneMode() { return false; }
    public virtual bool HasSystemOption() { return false; }
    public virtual bool HasContact() { return false; }
    public virtual bool IsAnalogModeEnabled() { return false; }

    /// <summary>
    /// The table of the factory the family overrides; null when it overrides neither.
    /// </summary>
    public Converter GetSubtoneTable()
    {
        Converter table = this.CreateDefaultValue();
        return table != null ? table : this.CreateDefaultPolicy();
    }
}
