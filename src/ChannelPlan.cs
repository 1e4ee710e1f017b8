/// <summary>
/// The limits of a ChannelItem's member list: how many members it takes and which names it
/// refuses (an empty name).
/// </summary>
public class ChannelPlan
{
    public int GetMaxCount()
    {
        return ChannelItem.GetMaxCode();
    }

    public bool IsInvalidName(string name)
    {
        return string.IsNullOrEmpty(name);
    }
}

/// <summary>
/// The limits of a TaskSlot's item list: how many items it takes and which names it refuses (an
/// empty name).
/// </summary>
public class ItemPolicy
{
    public int GetMaxCount()
    {
        return TaskSlot.GetMaxLength();
    }

    public bool IsInvalidName(string name)
    {
        return string.IsNullOrEmpty(name);
    }
}
