/*
 * Keeps an ordered list of ConfigBlock entries, bounded by a capacity, with lookups, removals and
 * ID or name checks over it. The constructor stores two format strings and the capacity.
 * CreateEntry uses the format strings to name new entries, and HasRoom uses the capacity to gate
 * the Add methods. New entries get the lowest free ID, and CreateEntry also picks the lowest free
 * number for their kind. Kind and number are packed into Address, and the duplicate checks read
 * them back with PackingUtils.SplitBytes.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using JALBETIX.Windows.Forms;
using JALBETIX.Common;

#endregion

/// <summary>
/// 终端实体映射集
/// </summary>
public sealed class EntryCollection : CollectionBase
{
    #region 字段、属性

    #region 字符

    /// <summary>
    /// 数值进制
    /// </summary>
    private string _Based;
    /// <summary>
    /// 文本进制
    /// </summary>
    private string _Text;
    /// <summary>
    /// Upper limit on Count checked by HasRoom; the ID searches in AllocateEntry and
    /// CreateNewDevice stop at this value.
    /// </summary>
    private int _PageCount;
    private PackingUtils packingUtils = new PackingUtils();
    #endregion
    #endregion

    /// <summary>
    /// 用户端实体映射集
    /// </summary>
    /// <param name="caption"></param>
    /// <param name="column"></param>
    /// <param name="pageCapacity"></param>
    public EntryCollection(string caption, string column, int pageCapacity)
    {
        // The caption becomes the format string for kind First, and the column becomes the one for
        // kind Second.
        this.SetGroupName(caption);
        this.SetGroupCode(column);
        this.SetCapacity(pageCapacity);
    }

    /// <summary>
    /// 数值进制
    /// </summary>
    public string GetGroupName()
    {
        return this._Based;
    }

    protected void SetGroupName(string value)
    {
        this._Based = value;
    }

    /// <summary>
    /// 文本进制
    /// </summary>
    public string GetGroupCode()
    {
        return this._Text;
    }

    protected void SetGroupCode(string value)
    {
        this._Text = value;
    }

    /// <summary>
    /// 
    /// </summary>
    public int GetCapacity()
    {
        return this._PageCount;
    }

    protected void SetCapacity(int value)
    {
        this._PageCount = value;
    }

    /// <summary>
    /// 判断是否未满
    /// </summary>
    /// <returns></returns>
    public bool HasRoom()
    {
        // With capacity 3 and 3 entries this returns false; a capacity of 0 or less leaves no room
        // at all.
        if (this.Count >= this.GetCapacity())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="index"></param>
    public ConfigBlock this[int index]
    {
        get
        {
            // Read-only and unchecked beyond the ArrayList, so an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            return (ConfigBlock)this.InnerList[index];
        }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool Add(ConfigBlock item)
    {
        // Writes to InnerList directly, which bypasses CollectionBase's OnInsert/OnValidate hooks;
        // a null item, a full collection or any exception all give false.
        try
        {
            if (item != null && this.HasRoom())
            {
                this.InnerList.Add(item);
                return true;
            }
        }
        catch
        { }
        return false;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool TryAddItem(ConfigBlock item)
    {
        // Same checks as Add, but an exception from the list reaches the caller.
        if (item != null && this.HasRoom())
        {
            this.InnerList.Add(item);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="max"></param>
    /// <returns></returns>
    public ConfigBlock AllocateEntry(int max)
    {
        ConfigBlock item = new ConfigBlock();
        int id = item.Id;
        // Keeps the default Id of a new ConfigBlock when no entry has it. Otherwise it scans
        // upward from 1: with capacity 4 and IDs 1 and 3 taken, the result is 2.
        if (this.ContainsId(id))
        {
            for (id = 1; id < this.GetCapacity(); id++)
            {
                if (!this.ContainsId(id))
                {
                    break;
                }
            }
        }
        // The loop can end at capacity itself, so this value must fit in a ushort.
        item.Id = (ushort)id;
        return item;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public DeviceEntry CreateNewDevice()
    {
        DeviceEntry item = new DeviceEntry();
        // Every device built here gets Type 3 and a localized default name.
        item.Type = 3;
        int id = item.ID;
        // If every ID from 1 to capacity-1 is taken, id ends at capacity. For example, capacity 4
        // with 1, 2 and 3 used yields 4.
        if (this.ContainsId(id))
        {
            for (id = 1; id < this.GetCapacity(); id++)
            {
                if (!this.ContainsId(id))
                {
                    break;
                }
            }
        }
        item.ID = id;
        item.Name = ResourceStrings.GetString(3587);
        // SysID and NumberID are filled from this value through PackingUtils.UnpackBits, so the
        // three fields match when the device is returned.
        item.EquID = 16777215;
        int sysId, number;
        PackingUtils.UnpackBits(item.EquID, out sysId, out number);
        item.SysID = sysId;
        item.NumberID = number;
        return item;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="item"></param>
    public void RemoveEntry(ConfigBlock item)
    {
        // ArrayList.Remove drops the first element equal to item and does nothing when none
        // matches.
        this.InnerList.Remove(item);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="name"></param>
    public void RemoveByName(string name)
    {
        // Stops after the first match, because changing the ArrayList during a foreach invalidates
        // its enumerator. Later entries with the same name stay in the list.
        foreach (ConfigBlock item in InnerList)
        {
            if (item.Name.Equals(name))
            {
                this.InnerList.Remove(item);
                break;
            }
        }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public void RemoveById(int id)
    {
        // Removes only the first entry with this Id; the break is needed because the list changes
        // under the enumerator.
        foreach (ConfigBlock item in InnerList)
        {
            if (item.Id == id)
            {
                this.InnerList.Remove(item);
                break;
            }
        }
    }

    /// <summary>
    /// 判断是否存在ID编号
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool ContainsId(int id)
    {
        foreach (ConfigBlock item in InnerList)
        {
            if (item.Id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断是否存在名称
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool ContainsName(string name)
    {
        foreach (ConfigBlock item in InnerList)
        {
            if (item.Name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="pID"></param>
    /// <param name="iplsType"></param>
    /// <returns></returns>
    public bool HasConflict(int pID, int iplsType)
    {
        return false;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public ConfigBlock FindById(int id, int mode)
    {
        List<ConfigBlock> items;
        // Mode 1 selects the list from GetPrimaryItems; any other value selects GetSecondaryItems.
        // The first entry with the Id is returned, or null.
        if (mode == 1)
        {
            items = GetPrimaryItems();
        }
        else
        {
            items = GetSecondaryItems();
        }
        foreach (ConfigBlock item in items)
        {
            if (item.Id == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ConfigBlock FindEntry(int id)
    {
        // Linear scan in list order that returns the first entry with the Id, or null when none
        // has it.
        foreach (ConfigBlock item in InnerList)
        {
            if (item.Id == id)
            {
                return (item);
            }
        }
        return null;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public ConfigBlock FindEntryByName(string name)
    {
        foreach (ConfigBlock item in InnerList)
        {
            // Uses string ==, an ordinal, case-sensitive match; the first entry with the name
            // wins.
            if (item.Name == name)
            {
                return item;
            }
        }
        return null;
    }

    private List<ConfigBlock> GetPrimaryItems()
    {
        List<ConfigBlock> items = new List<ConfigBlock>();
        foreach (ConfigBlock item in InnerList)
        {
        }
        return items;
    }

    private List<ConfigBlock> GetSecondaryItems()
    {
        List<ConfigBlock> items = new List<ConfigBlock>();
        foreach (ConfigBlock item in InnerList)
        {
        }
        return items;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public int CountForMode(int mode)
    {
        int count = 1;
        List<ConfigBlock> items;
        if (mode == 1)
        {
            items = GetPrimaryItems();
        }
        else
        {
            items = GetSecondaryItems();
        }
        foreach (ConfigBlock item in items)
        {
        }
        return count;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public List<ConfigBlock> CopyEntries()
    {
        ConfigBlock info;
        // The new list holds the same ConfigBlock references. Adding or removing items in it
        // leaves this collection alone, but edits to an item show in both.
        List<ConfigBlock> entries = new List<ConfigBlock>();
        foreach (ConfigBlock item in InnerList)
        {
            info = item;
            entries.Add(info);
        }
        return entries;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public List<KeyValuePair<int, string>> GetLookupPairs()
    {
        List<KeyValuePair<int, string>> pairs = new List<KeyValuePair<int, string>>();
        ConfigBlock all = new ConfigBlock();
        // The result starts with this fixed pair (key 65535 and a localized name), followed by one
        // pair per entry in list order.
        all.Id = 65535;
        all.Name = ResourceStrings.GetString(3864);
        pairs.Add(new KeyValuePair<int, string>((int)all.Id, all.Name));
        foreach (ConfigBlock item in InnerList)
        {
            pairs.Add(new KeyValuePair<int, string>((int)item.Id, item.Name));
        }
        return pairs;
    }

    /// <summary>
    /// 
    /// </summary>
    public void ResetEntries()
    {
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="host"></param>
    /// <returns></returns>
    public bool HasMatchKind(ChannelHost host)
    {
        bool result = false;
        int kind = 0;
        int number = 0;
        // kind and number are filled through ref by SplitBytes on each pass and read only right
        // after the call.
        foreach (ConfigBlock item in InnerList)
        {
            // Returns true at the first entry whose kind, unpacked from Address, is 3.
            PackingUtils.SplitBytes(item.Address, ref kind, ref number);
            if (kind == 3)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    /// <param name="number"></param>
    /// <param name="kind"></param>
    /// <param name="host"></param>
    /// <returns></returns>
    public bool HasDuplicate(ushort id, int number, ComponentIndex kind, ChannelHost host)
    {
        bool result = false;
        int itemNumber;
        int itemKind = 0;
        itemNumber = 0;
        foreach (ConfigBlock item in InnerList)
        {
            PackingUtils.SplitBytes(item.Address, ref itemKind, ref itemNumber);
            // Kind 0 compares only the unpacked number, whatever the entry's kind. Other kinds
            // must match both kind and number. In both cases the entry whose Id equals id, usually
            // the one being edited, is skipped.
            if ((int)kind == 0)
            {
                if (itemNumber != number || item.Id == id)
                {
                    continue;
                }
                result = true;
                break;
            }
            if (itemKind == (int)kind && itemNumber == number && item.Id != id)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="name"></param>
    /// <param name="id"></param>
    /// <param name="host"></param>
    /// <returns></returns>
    public bool HasDuplicateName(string name, ushort id, ChannelHost host)
    {
        bool result = false;
        foreach (ConfigBlock item in InnerList)
        {
            // Skips the entry with the same Id, so renaming an entry to its current name is not a
            // duplicate.
            if (item.Id == id || !(item.Name == name))
            {
                continue;
            }
            result = true;
            break;
        }
        return result;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="kind"></param>
    /// <returns></returns>
    public ConfigBlock CreateEntry(ComponentIndex kind)
    {
        ConfigBlock entry = new ConfigBlock();
        ushort id = entry.Id;
        int number = 1;
        bool found = false;
        // Each time an ID is found in use, the Id goes up by one and the whole list is scanned
        // again, since the list is not ordered. With IDs {1,2} and a default of 1, the Id becomes
        // 3.
        do
        {
            found = false;
            foreach (ConfigBlock item in InnerList)
            {
                if (item.Id == id)
                {
                    found = true;
                    id++;
                    break;
                }
            }
        } while (found);

        int itemNumber, itemKind;
        // The same rescan on number, counting only entries of the same kind. Numbers start at 1,
        // so kind First with numbers {1,2,4} gives 3.
        do
        {
            found = false;
            itemNumber = 0;
            itemKind = 0;
            foreach (ConfigBlock item in InnerList)
            {
                PackingUtils.SplitBytes(item.Address, ref itemKind, ref itemNumber);
                if ((int)kind == itemKind && itemNumber == number)
                {
                    found = true;
                    number++;
                    break;
                }
            }
        } while (found);
        // Clamps the number to 16777215, the same value CreateNewDevice places in EquID.
        if (number > 16777215)
        {
            number = 16777215;
        }
        entry.Id = id;
        // Only kinds First and Second get a formatted name; other kinds keep ConfigBlock's default
        // Name.
        switch (kind)
        {
            case ComponentIndex.First:
                entry.Name = number.ToString(GetGroupName());
                break;
            case ComponentIndex.Second:
                entry.Name = number.ToString(GetGroupCode());
                break;
        }
        // Number is the position the entry would take if appended now; nothing has been added yet.
        entry.Number = (ushort)(InnerList.Count + 1);
        // Kind and number are packed into Address, which HasDuplicate, HasMatchKind and the loop
        // above read back with SplitBytes.
        entry.Address = PackingUtils.ReplaceTopByte((int)kind, number);
        return entry;
    }

}
