/// <summary>
/// One entry of a selection list: its stored id and its text.
/// </summary>
public sealed class SelectionEntry
{
    private readonly int id;
    private readonly string text;

    public SelectionEntry(int id, string text)
    {
        this.id = id;
        this.text = text;
    }
}

/// <summary>
/// The argument of DefaultsBase.BuildEntries; the lists are built without reading it.
/// </summary>
public sealed class SelectionRequest
{
}

/// <summary>
/// A rule set of ServiceHost.DefaultConfiguration that answers nothing of its own.
/// </summary>
public sealed class AuxiliarySetting
{
}

/// <summary>
/// A rule set of ServiceHost.DefaultConfiguration that answers nothing of its own.
/// </summary>
public sealed class ExtensionSetting
{
}
