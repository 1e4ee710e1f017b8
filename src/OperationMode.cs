/// <summary>
/// Operation modes numbered from zero, so a default-initialized OperationMode reads as Idle.
/// </summary>
public enum OperationMode : int {
    Idle = 0,
    SignatureVerify = 1,
    ReadParam = 2,
    WriteParam = 3,
    ReadFile = 4,
    WriteFile = 5,
    DebugRF = 6,
    Download = 7,
    Backup = 8,
    Update = 9,
    DebugDevice = 10,
    RemoteUpgradeApp = 11,
    RemoteUpgradeBOOT = 12,
}
