/// <summary>
/// One item of a NamedItemSet: how many levels it has and which radio item it is.
/// </summary>
public sealed class ItemEntry
{
    public ItemEntry(int numberOfLevel, ItemRegistry.ItemKey rfItemId)
    {
        NumberOfLevel = numberOfLevel;
        RfItemId = rfItemId;
    }

    public int NumberOfLevel
    {
        get;
        private set;
    }

    public ItemRegistry.ItemKey RfItemId
    {
        get;
        private set;
    }
}

/// <summary>
/// Holds the numbering of the radio's items.
/// </summary>
public static class ItemRegistry
{
    /// <summary>
    /// The number of a radio item, sent as one byte.
    /// </summary>
    public enum ItemKey : byte
    {
    }
}
