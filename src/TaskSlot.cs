/*
 * Holds an id, a name, a list of item ids and a set of integer and decimal settings. An optional
 * ItemPolicy limits how many items are allowed and rejects names. Instances sort by Name through
 * IComparable.
 */
using System.Collections.Generic;
using System;

public sealed class TaskSlot : IComparable
{
	#region Private Fields
	// Private members
	private List<int> m_assignDMFileSets = null;
	private int m_id = 0;
	private string m_name = null;
	private ItemPolicy policy_ = null;
	private bool isActive_ = false;
	private bool isLocked_ = false;
	private int priority_;
	private int timeout_;
	private int retryCount_;
	private int batchSize_;
	private int delay_;
	private decimal weight_;
	private int group_;
	private int level_;
	#endregion Private Fields

	#region Public Constructors
	/// <summary>
	/// Initial a new instance of TaskSlot.
	/// </summary>
	public TaskSlot()
	{
		// The constructor sets the defaults and seeds the item list with one generated id, so a
		// new slot already has an item count of 1.
		ID = 0;
		Name = null;
		SetActive(true);
		SetLocked(true);
		// Priority and timeout both take the id of ControlSetting.NoChannel(); batch size takes
		// the id of SelectedChannel().
		SetPriority(ControlSetting.NoChannel().ID);
		SetTimeout(ControlSetting.NoChannel().ID);
		SetRetryCount(0);
		SetBatchSize(ControlSetting.SelectedChannel().ID);
		SetDelay(7725);
		// This decimal constructor takes a 96-bit integer of 40 and a scale of 1, so the weight is
		// 4.0.
		SetWeight(new decimal(40, 0, 0, false, 1));
		SetGroup(3);
		m_assignDMFileSets = new List<int>();
		// Under a policy whose maximum count is 1, this seeded id already makes HasRoomForItem
		// return false.
		m_assignDMFileSets.Add(IdGenerator.NextId());
	}
	#endregion Public Constructors

	#region Public Static Methods
	internal static int GetMaxLength()
	{
		return 255;
	}
	#endregion Public Static Methods 

	#region Public Methods
	/// <summary>
	/// Determines whether another item fits into this instance.
	/// </summary>
	internal bool HasRoomForItem()
	{
		// Without a policy there is no limit. With a policy there is room only while the count is
		// below the policy's maximum; for example, a maximum of 3 and 3 items gives false.
		if (GetPolicy() != null)
		{
			if (m_assignDMFileSets != null)
			{
				if (m_assignDMFileSets.Count < GetPolicy().GetMaxCount())
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}
		return true;
	}
	#endregion Public Methods

	#region Public Properties
	public int ID
	{
		get
		{
			return m_id;
		}
		set
		{
			m_id = value;
		}
	}
	public string Name
	{
		get
		{
			return m_name;
		}
		set
		{
			m_name = value;
		}
	}

	internal ItemPolicy GetPolicy()
	{
		return policy_;
	}
	internal void SetPolicy(ItemPolicy info)
	{
		policy_ = info;
	}
	internal bool IsActive()
	{
		return isActive_;
	}
	internal void SetActive(bool value)
	{
		isActive_ = value;
	}
	internal bool IsLocked()
	{
		return isLocked_;
	}
	internal void SetLocked(bool value)
	{
		isLocked_ = value;
	}
	internal int GetPriority()
	{
		return priority_;
	}
	internal void SetPriority(int value)
	{
		priority_ = value;
	}
	internal int GetTimeout()
	{
		return timeout_;
	}
	internal void SetTimeout(int value)
	{
		timeout_ = value;
	}
	internal int GetRetryCount()
	{
		return retryCount_;
	}
	internal void SetRetryCount(int value)
	{
		retryCount_ = value;
	}
	internal int GetBatchSize()
	{
		return batchSize_;
	}
	internal void SetBatchSize(int value)
	{
		batchSize_ = value;
	}
	internal int GetDelay()
	{
		return delay_;
	}
	internal void SetDelay(int value)
	{
		delay_ = value;
	}
	internal decimal GetWeight()
	{
		return weight_;
	}
	internal void SetWeight(decimal value)
	{
		weight_ = value;
	}
	internal int GetGroup()
	{
		return group_;
	}
	internal void SetGroup(int value)
	{
		group_ = value;
	}
	internal int GetLevel()
	{
		return level_;
	}
	internal void SetLevel(int value)
	{
		level_ = value;
	}
	internal int GetItemCount()
	{
		return m_assignDMFileSets.Count;
	}
	internal int this[int index]
	{
		// Indexes the list directly, so out-of-range indexes throw. The setter can store a
		// duplicate, which AddItem would refuse.
		get
		{
			return m_assignDMFileSets[index];
		}
		set
		{
			m_assignDMFileSets[index] = value;
		}
	}
	#endregion Public Properties 

	#region Public Methods
	public void AddItem(int itemId)
	{
		// Returns nothing, and an item that is a duplicate or does not fit is dropped silently.
		// Callers that need to know must check ContainsItem afterwards.
		if (HasRoomForItem() && !(m_assignDMFileSets.Contains(itemId)))
		{
			m_assignDMFileSets.Add(itemId);
		}
	}
	public bool ContainsItem(int id)
	{
		for (int i = 0; i < m_assignDMFileSets.Count; i++)
		{
			if (m_assignDMFileSets[i] == id)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Under a policy the name is stored only when IsInvalidName returns false; without a policy any
	/// name, null included, is stored.
	/// </summary>
	public bool TrySetName(string name)
	{
		if (GetPolicy() != null)
		{
			if (!GetPolicy().IsInvalidName(name))
			{
				Name = name;
				return true;
			}
			return false;
		}
		Name = name;
		return true;
	}
	/// <summary>
	/// Removes the specified item.
	/// </summary>
	public bool RemoveItem(int itemId)
	{
		// List.Remove deletes only the first match and returns false when the id is not present.
		return m_assignDMFileSets.Remove(itemId);
	}
	/// <summary>
	/// Clears the items of this instance.
	/// </summary>
	public void ClearItems()
	{
		m_assignDMFileSets.Clear();
	}
	/// <summary>
	/// Compares to.
	/// </summary>
	public int CompareTo(object compareTo)
	{
		TaskSlot other = compareTo as TaskSlot;
		if (other != null)
		{
			// This instance's Name must be non-null; another slot's null Name compares as smaller.
			return Name.CompareTo(other.Name);

		}
		// Any non-TaskSlot, null included, gives 1, which places this slot after it.
		return 1;

	}
	#endregion Public Methods 
}
