/// <summary>
/// The sampler module of a ModuleSet.
/// </summary>
public class SamplerModule
{
}

/// <summary>
/// The transport module of a ModuleSet.
/// </summary>
public class TransportModule
{
}

/// <summary>
/// The session module of a ModuleSet; the families switch it off.
/// </summary>
public class SessionModule
{
    private bool enabled = true;

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
}

/// <summary>
/// The parser module of a ModuleSet.
/// </summary>
public class ParserModule
{
}

/// <summary>
/// The protocol module of a ModuleSet.
/// </summary>
public class ProtocolModule
{
}

/// <summary>
/// The monitor module of a ModuleSet.
/// </summary>
public class MonitorModule
{
}

/// <summary>
/// The channel module of a ModuleSet.
/// </summary>
public class InkMonitor
{
}

/// <summary>
/// The recorder module of a ModuleSet.
/// </summary>
public class MediaTray
{
}
