/// <summary>
/// What a model offers on digital channels. The three model families answer the same slots under
/// their own names (slot n is the n-th member each family declares); every slot defaults to false,
/// and each question the panel asks reads its slot under all three names, so whichever family
/// answers is heard. Slots 1-10 are the fields common to every mode, 11-25 the digital fields, in
/// the order the panel loads and stores them.
/// </summary>
public class AttributeBase : IModeFeatures
{
    /// <summary>
    /// First family: fourteen slots, in declaration order from IsCompact (slot 1) to IsNumeric
    /// (slot 14). It has no members for slots 15 to 21.
    /// </summary>
    public virtual bool IsCompact() { return false; }
    public virtual bool IsSortable() { return false; }
    public virtual bool IsSerializable() { return false; }
    public virtual bool IsCloneable() { return false; }
    public virtual bool IsComparable() { return false; }
    public virtual bool IsFormattable() { return false; }
    public virtual bool IsIndexed() { return false; }
    public virtual bool IsVisible() { return false; }
    public virtual bool IsEquatable() { return false; }
    public virtual bool IsConvertible() { return false; }
    public virtual bool IsAggregable() { return false; }
    public virtual bool IsRangeBound() { return false; }
    public virtual bool IsPersistent() { return false; }
    public virtual bool IsNumeric() { return false; }

    /// <summary>
    /// Second family: the same fourteen slots. Its names follow no single pattern
    /// (IsCustomModeEnabled is slot 2, IsPrimaryLinkEnabled slot 13), so only the position counts.
    /// </summary>
    public virtual bool IsEnabled1() { return false; }
    public virtual bool IsCustomModeEnabled() { return false; }
    public virtual bool IsEnabled3() { return false; }
    public virtual bool IsEnabled4() { return false; }
    public virtual bool IsEnabled5() { return false; }
    public virtual bool IsEnabled6() { return false; }
    public virtual bool IsEnabled7() { return false; }
    public virtual bool IsRxFrequencyEnabled() { return false; }
    public virtual bool IsTxFrequencyEnabled() { return false; }
    public virtual bool IsFrequencyOffsetEnabled() { return false; }
    public virtual bool IsEnabled11() { return false; }
    public virtual bool IsEnabled12() { return false; }
    public virtual bool IsPrimaryLinkEnabled() { return false; }
    public virtual bool IsEnabled14() { return false; }

    /// <summary>
    /// Third family: HasAttribute01 to HasAttribute21. It is the only family that answers slots 15
    /// to 21.
    /// </summary>
    public virtual bool HasAttribute01 { get { return false; } }
    public virtual bool HasAttribute02 { get { return false; } }
    public virtual bool HasAttribute03 { get { return false; } }
    public virtual bool HasAttribute04 { get { return false; } }
    public virtual bool HasAttribute05 { get { return false; } }
    public virtual bool HasAttribute06 { get { return false; } }
    public virtual bool HasAttribute07 { get { return false; } }
    public virtual bool HasAttribute08 { get { return false; } }
    public virtual bool HasAttribute09 { get { return false; } }
    public virtual bool HasAttribute10 { get { return false; } }
    public virtual bool HasAttribute11 { get { return false; } }
    public virtual bool HasAttribute12 { get { return false; } }
    public virtual bool HasAttribute13 { get { return false; } }
    public virtual bool HasAttribute14 { get { return false; } }
    public virtual bool HasAttribute15 { get { return false; } }
    public virtual bool HasAttribute16 { get { return false; } }
    public virtual bool HasAttribute17 { get { return false; } }
    public virtual bool HasAttribute18 { get { return false; } }
    public virtual bool HasAttribute19 { get { return false; } }
    public virtual bool HasAttribute20 { get { return false; } }
    public virtual bool HasAttribute21 { get { return false; } }

    /// <summary>
    /// Each question ORs its slot across the families. One override returning true turns it on, and
    /// no override can turn it off while another name says true.
    /// </summary>
    public bool HasChannelType() { return this.IsCompact() || this.IsEnabled1() || this.HasAttribute01; }
    public bool HasCustomMode() { return this.IsSortable() || this.IsCustomModeEnabled() || this.HasAttribute02; }
    public bool HasCustomValue() { return this.IsSerializable() || this.IsEnabled3() || this.HasAttribute03; }
    /// <summary>
    /// Same question as HasCustomValue (slot 3), so both answers always agree.
    /// </summary>
    public bool UsesCustomValue() { return this.HasCustomValue(); }
    public bool HasTxMode() { return this.IsCloneable() || this.IsEnabled4() || this.HasAttribute04; }
    public bool HasBandwidth() { return this.IsComparable() || this.IsEnabled5() || this.HasAttribute05; }
    public bool HasCommonOption() { return this.IsFormattable() || this.IsEnabled6() || this.HasAttribute06; }
    public bool HasPreferredMode() { return this.IsIndexed() || this.IsEnabled7() || this.HasAttribute07; }
    public bool HasRxFrequency() { return this.IsVisible() || this.IsRxFrequencyEnabled() || this.HasAttribute08; }
    public bool HasTxFrequency() { return this.IsEquatable() || this.IsTxFrequencyEnabled() || this.HasAttribute09; }
    public bool HasFrequencyOffset() { return this.IsConvertible() || this.IsFrequencyOffsetEnabled() || this.HasAttribute10; }
    public bool HasContact() { return this.IsAggregable() || this.IsEnabled11() || this.HasAttribute11; }
    public bool HasColorCode() { return this.IsRangeBound() || this.IsEnabled12() || this.HasAttribute12; }
    public bool HasPrimaryLink() { return this.IsPersistent() || this.IsPrimaryLinkEnabled() || this.HasAttribute13; }
    public bool HasSecondaryLink() { return this.IsNumeric() || this.IsEnabled14() || this.HasAttribute14; }
    /// <summary>
    /// Slots 15 to 21 are heard only under their HasAttribute names.
    /// </summary>
    public bool HasRssiThreshold() { return this.HasAttribute15; }
    public bool HasDigitalOption() { return this.HasAttribute16; }
    public bool HasSystemOption() { return this.HasAttribute17; }
    public bool HasDigitalExtraOption() { return this.HasAttribute18; }
    public bool HasLinkGroup() { return this.HasAttribute19; }
    public bool HasLinkEnabled() { return this.HasAttribute20; }
    public bool HasLinkType() { return this.HasAttribute21; }
    /// <summary>
    /// These four are no slot. A model answers them by overriding them directly; otherwise they
    /// stay false.
    /// </summary>
    public virtual bool HasLinkTarget() { return false; }
    public virtual bool HasLinkOptionA() { return false; }
    public virtual bool HasLinkOptionB() { return false; }
    public virtual bool UsesAlternateOptionText() { return false; }
}
