/// <summary>
/// Setting groups that a model's feature set holds but that no code asks anything yet. Each is a
/// base a model's rule may derive from.
/// </summary>
public class FeatureSource
{
}

public class ScanSettings
{
}

public class InkSettings
{
}

public class PrintSettings
{
}

public class DeviceCatalog
{
}

public class ProfileStore
{
}

public class MemorySettings
{
}

public class ControlSettings
{
}
