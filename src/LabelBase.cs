/// <summary>
/// A label: its text and the index it stands at.
/// </summary>
public class LabelBase
{
    private string text;
    private int index;

    public void SetText(string value)
    {
        this.text = value;
    }

    public void SetIndex(int value)
    {
        this.index = value;
    }

    public void Apply(string value) { this.SetText(value); }
    public void Apply(int value) { this.SetIndex(value); }
}

/// <summary>
/// The 20-byte reserved block: the radio's copy is written as zeros; it carries one flag.
/// </summary>
public class ReservedBlock
{
    private bool reserved;

    public void SetReserved(bool value)
    {
        this.reserved = value;
    }
}

/// <summary>
/// The pair of switches a defaults rule hands out as its filter.
/// </summary>
public class DefaultFlags
{
    private readonly bool first;
    private readonly bool second;

    public DefaultFlags(bool first, bool second)
    {
        this.first = first;
        this.second = second;
    }
}
