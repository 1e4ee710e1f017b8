using System;
using System.Collections;

/// <summary>
/// The list of device entries (DeviceEntry) of a codeplug, up to a capacity. The families build it
/// with the same two captions as the contact list, which nothing reads back here.
/// </summary>
public sealed class BufferedChannel : CollectionBase
{
    private readonly int capacity;

    public BufferedChannel(string caption, string column, int capacity)
    {
        this.capacity = capacity;
    }

    public DeviceEntry this[int index]
    {
        get { return (DeviceEntry)this.InnerList[index]; }
    }

    /// <summary>
    /// False, and nothing added, for a null item or a full list.
    /// </summary>
    public bool Add(DeviceEntry item)
    {
        if (item == null || this.Count >= this.capacity)
        {
            return false;
        }
        this.InnerList.Add(item);
        return true;
    }
}
