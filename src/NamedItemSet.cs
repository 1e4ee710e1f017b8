/*
 * Holds a name, an item-entry list and a registry key; Items keeps the caller's own list, not a
 * copy.
 */
using System.Collections.Generic;

public sealed class NamedItemSet
{
	public List<ItemEntry> Items;

	public NamedItemSet(string name, List<ItemEntry> engItemDef, ItemRegistry.ItemKey rfItemId)
	{
		Name = name;
		Items = engItemDef;
		RfItemId = rfItemId;
	}

	public string Name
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
