/// <summary>
/// Small contracts: a source yields an IDevice, which reports connection, reads and sends.
/// </summary>
internal interface IItemSource {
    IDevice GetItem();
}

internal interface IResettable {
    void Reset();
}

internal interface IDevice {
    bool IsConnected();
    object Read();
    void Send();
}
