using System;
using System.Collections;

/// <summary>
/// A list of zone or name entries (ComponentItem), found by id or by position. The families build
/// it with the device header and two captions, which nothing reads back.
/// </summary>
public sealed class NodeList : CollectionBase
{
    public NodeList(DeviceHeader header, string caption, string column)
    {
    }

    public void Add(ComponentItem item)
    {
        this.InnerList.Add(item);
    }

    /// <summary>
    /// The first entry with the id, or null.
    /// </summary>
    public ComponentItem Find(int id)
    {
        foreach (ComponentItem item in this.InnerList)
        {
            if (item.Id == id)
            {
                return item;
            }
        }
        return null;
    }

    public ComponentItem GetItem(int index)
    {
        return (ComponentItem)this.InnerList[index];
    }
}
