/*
 * Keeps a list of ChannelRecord items capped at a maximum count that is set at construction. Add
 * and TryAddItem give each new record an id that is not already taken before they append it.
 * ReplaceItem and ContainsId find records by id. HasFlaggedItem and HasConflict read the same
 * inner list as ConfigBlock entries and split each Address into a kind and a slot with
 * PackingUtils.SplitBytes.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public sealed class ItemCollection : CollectionBase
{
	#region Private Fields
	private string m_title;
	private string m_code;
	private int m_maxCount;
	private PackingUtils m_packing = new PackingUtils();
	#endregion Private Fields

	#region Public Constructors
	public ItemCollection(int maxCount)
	{
		SetMaxCount(maxCount);
	}
	#endregion Public Constructors

	#region Public Properties
	public string GetTitle()
	{
		return m_title;
	}
	protected void SetTitle(string value)
	{
		m_title = value;
	}
	public string GetCode()
	{
		return m_code;
	}
	protected void SetCode(string value)
	{
		m_code = value;
	}
	public int GetMaxCount()
	{
		return m_maxCount;
	}
	protected void SetMaxCount(int value)
	{
		m_maxCount = value;
	}
	public ChannelRecord this[int index]
	{
		get
		{
			return (ChannelRecord)InnerList[index];
		}
	}
	#endregion Public Properties

	#region Public Methods
	/// <summary>
	/// A maximum count of zero or less makes this false for an empty list, so no record can ever be
	/// added.
	/// </summary>
	public bool HasCapacity()
	{
		if (Count >= GetMaxCount())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Counts up from the record's own id until the id is free or goes past the maximum count. The
	/// result is stored as a byte. For example, with ids 1 and 2 taken, a record with id 1 gets id
	/// 3. Any exception ends in a false return.
	/// </summary>
	public bool Add(ChannelRecord record)
	{
		try
		{
			if (record != null && HasCapacity())
			{
				int id = record.GetId();
				while (ContainsId(id))
				{
					id++;
					if (id > GetMaxCount())
					{
						break;
					}
				}
				record.SetId((byte)id);
				InnerList.Add(record);
				return true;
			}
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// When the record's id is taken, scans from 1 for the first free id below the maximum count.
	/// For example, with a maximum of 5, ids 1 and 2 taken and a record id of 2, the new id is 3.
	/// When nothing is free, the id ends at the maximum count.
	/// </summary>
	public bool TryAddItem(ChannelRecord record)
	{
		if (record != null && HasCapacity())
		{
			int id = record.GetId();
			if (ContainsId(id))
			{
				for (id = 1; id < GetMaxCount(); id++)
				{
					if (!ContainsId(id))
					{
						break;
					}
				}
			}
			record.SetId((byte)id);
			InnerList.Add(record);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the first record with the same id is updated, and only the Kind, Start and Stop fields;
	/// with no match nothing changes.
	/// </summary>
	public void ReplaceItem(ChannelRecord record)
	{
		for (int i = 0; i < Count; i++)
		{
			if (this[i].GetId().Equals(record.GetId()))
			{
				this[i].Kind = record.Kind;
				this[i].Start = record.Start;
				this[i].Stop = record.Stop;
				return;
			}
		}
	}

	public void RemoveItemEntry(ChannelRecord record)
	{
		InnerList.Remove(record);
	}

	public bool ContainsId(int id)
	{
		foreach (ChannelRecord record in InnerList)
		{
			if (record.GetId() == id)
			{
				return true;
			}
		}
		return false;
	}

	public List<ChannelRecord> CollectItems()
	{
		// The caller gets a new list holding the same record references, so adding to it or
		// removing from it leaves the collection unchanged.
		List<ChannelRecord> items = new List<ChannelRecord>();
		foreach (ChannelRecord record in InnerList)
		{
			items.Add(record);
		}
		return items;
	}

	public void ResetState()
	{
	}

	public bool HasFlaggedItem(ChannelHost host)
	{
		bool found = false;
		int kind = 0;
		int index = 0;
		foreach (ConfigBlock block in InnerList)
		{
			// Address is split into a kind and an index; kind 3 marks the flagged item.
			PackingUtils.SplitBytes(block.Address, ref kind, ref index);
			if (kind == 3)
			{
				found = true;
				break;
			}
		}
		return found;
	}

	public bool HasConflict(ushort value, int index, ComponentIndex component, ChannelHost host)
	{
		bool conflict = false;
		int kind = 0;
		int slot = 0;
		foreach (ConfigBlock block in InnerList)
		{
			PackingUtils.SplitBytes(block.Address, ref kind, ref slot);
			// Component 0 matches any kind. A conflict is any block in the same slot whose Id
			// differs from value; for example, value 7 conflicts with a block in the slot that has
			// Id 9.
			if ((int)component == 0)
			{
				if (slot != index || block.Id == value)
				{
					continue;
				}
				conflict = true;
				break;
			}
			// A nonzero component must match the kind as well as the slot.
			if (kind == (int)component && slot == index && block.Id != value)
			{
				conflict = true;
				break;
			}
		}
		return conflict;
	}
	#endregion Public Methods
}
