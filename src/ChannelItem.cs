/*
 * Holds one channel's name, ID, flags, hold time and signal threshold, along with a list of member
 * integers. The constructor seeds that list with one value from IdGenerator.NextId(). AddId grows
 * the list only while CanAdd allows it, and CanAdd caps the count by GetMaxCount() only when a
 * plan has been attached through SetPlan. The plan also vets names in TrySetName, but the Name
 * setter skips that check. CompareTo orders items by name.
 */
using System;
using System.Collections.Generic;

public sealed class ChannelItem : IComparable
{
    List<Int32> _elements;

    Int32  _id;
    String _name;
    ChannelPlan _plan;
    Boolean _locked;
    Boolean _hidden;
    Boolean _skipped;
    Int32   _holdTime;
    Int32  _signalThreshold;

    /// <summary>
    /// Every new item starts with ID 0, no name, hold time 60, threshold -120 and one generated
    /// member, so GetMemberCount() is 1 before any AddId.
    /// </summary>
    public ChannelItem()
    {
        ID = 0;
        Name = null;
        SetHoldTime(60);
        SetSignalThreshold(-120);
        _elements = new List<Int32>();
        _elements.Add(IdGenerator.NextId());
    }

    internal static Int32 GetMaxCode()
    {
        return 255;
    }

    internal Boolean CanAdd()
    {
        // Without a plan the count is unlimited; with one, it is capped by the plan's
        // GetMaxCount().
        if (GetPlan() != null)
        {
            if (_elements != null && _elements.Count < GetPlan().GetMaxCount())
                return true;
            return false;
        }

        return true;
    }

    /// <summary>
    /// 获取或设置索引。
    /// </summary>
    public Int32 ID
    {
        get { return this._id; }
        set { this._id = value; }
    }

    /// <summary>
    /// 获取或设置名称。
    /// </summary>
    public String Name
    {
        get { return this._name; }
        set { this._name = value; }
    }

    internal ChannelPlan GetPlan()
    {
        return this._plan;
    }

    internal void SetPlan(ChannelPlan value)
    {
        _plan  =  value;
    }

    internal Boolean GetLocked()
    {
        return this._locked;
    }

    internal void SetLocked(Boolean value)
    {
        _locked  =  value;
    }

    internal Boolean GetHidden()
    {
        return this._hidden;
    }

    internal void SetHidden(Boolean value)
    {
        _hidden  =  value;
    }

    internal Boolean GetSkipped()
    {
        return this._skipped;
    }

    internal void SetSkipped(Boolean value)
    {
        _skipped  =  value;
    }

    internal Int32 GetHoldTime()
    {
        return this._holdTime;
    }

    internal void SetHoldTime(Int32 value)
    {
        _holdTime  =  value;
    }

    internal Int32 GetSignalThreshold()
    {
        return this._signalThreshold;
    }

    internal void SetSignalThreshold(Int32 value)
    {
        _signalThreshold  =  value;
    }

    internal Int32 GetMemberCount()
    {
        return this._elements.Count;
    }

    /// <summary>
    /// Other .NET languages see this indexer under the name els; an index outside 0 to
    /// GetMemberCount()-1 throws from the underlying list.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("els")]
    internal Int32 this[Int32 index]
    {
        get { return this._elements[index]; }
        set { this._elements[index]  =  value; }
    }

    /// <summary>
    /// 将一个整数添加到列表结尾。
    /// </summary>
    public void AddId(Int32 item)
    {
        // Both refusals are silent: nothing is added once the plan's cap is reached, nor when the
        // value is already present. For example, with a cap of 2 and members {5}, AddId(7) gives
        // {5,7}, and a later AddId(9) changes nothing.
        if (!CanAdd())
        {
            return;
        }
        if (!_elements.Contains(item))
        {
            _elements.Add(item);
        }
    }

    public Boolean ContainsId(Int32 item)
    {
        foreach ( Int32 t in this._elements )
        {
            if( t == item )
                return true;
        }

        return false;
    }

    public Boolean TrySetName( String name )
    {
        if( GetPlan() != null )
        {
            // A name is accepted only when the plan's IsInvalidName returns false for it; without a
            // plan any name, including null, is accepted.
            if( !GetPlan().IsInvalidName( name ) )
            {
                this.Name  =  name;
                return true;
            }

            return false;
        }

        this.Name  =  name;

        return true;
    }

    /// <summary>
    /// 移除指定的整数。
    /// </summary>
    public Boolean RemoveId(Int32 item)
    {
        return this._elements.Remove(item);
    }

    /// <summary>
    /// 清除列表。
    /// </summary>
    public void ClearIds()
    {
        this._elements.Clear();
    }

    /// <summary>
    /// Sorts by Name with String.Compare, which is culture-sensitive and places a null name before
    /// any string; an object that is not a ChannelItem, including null, compares as smaller, so
    /// this item sorts after it.
    /// </summary>
    public  Int32  CompareTo( Object obj )
    {
        ChannelItem  other  =  obj as ChannelItem;
        if( other != null )
            return String.Compare( this.Name , other.Name );
        else
            return 1;
    }
}
