/// <summary>
/// The sampler module of a ModuleSet.
/// </summary>
public class Module
{
}

/// <summary>
/// The transport module of a ModuleSet.
/// </summary>
public class Module2
{
}

/// <summary>
/// The session module of a ModuleSet; the families switch it off.
/// </summary>
public class Module3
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
public class Module4
{
}

/// <summary>
/// The protocol module of a ModuleSet.
/// </summary>
public class Module5
{
}

/// <summary>
/// The monitor module of a ModuleSet.
/// </summary>
public class Module6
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
