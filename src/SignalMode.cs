/// <summary>
/// Signal modes numbered from zero; a default-initialized SignalMode reads as Digital.
/// </summary>
public enum SignalMode : int {
    Digital = 0,
    Analog = 1,
    CompCH = 2,
    DigitalCompAnalog = 3,
    AnalogCompDigital = 4,
    SOS = 5,
}
