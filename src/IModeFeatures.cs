/// <summary>
/// The questions the channel panel asks of whichever feature set matches the channel's mode:
/// which of the fields common to every mode the model offers.
/// </summary>
public interface IModeFeatures
{
    bool HasChannelType();
    bool HasCustomMode();
    bool HasCustomValue();
    /// <summary>
    /// The same answer as HasCustomValue: the value is loaded and stored exactly when it is shown.
    /// </summary>
    bool UsesCustomValue();
    bool HasTxMode();
    bool HasBandwidth();
    bool HasCommonOption();
    bool HasPreferredMode();
    bool HasRxFrequency();
    bool HasTxFrequency();
    bool HasFrequencyOffset();
}
