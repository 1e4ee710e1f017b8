/// <summary>
/// The limits of a ChannelItem's member list: how many members it takes and which names it
/// refuses (an empty name).
/// </summary>
public class ChannelPlan
{
    public int esk()
    {
        return ChannelItem.GetMaxCode();
    }

    public bool bng(string name)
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
    public int eqo()
    {
        return TaskSlot.GetMaxLength();
    }

    public bool bcb(string name)
    {
        return string.IsNullOrEmpty(name);
    }
}
