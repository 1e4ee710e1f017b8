using System.Collections.Generic;

/// <summary>
/// The radio's item sets that a profile keeps beside the blocks: DeviceProtocol.BuildProfileItems asks
/// the radio for every item of every set. The program names no item (ItemRegistry.ItemKey has no
/// member), so the catalog holds no set.
/// </summary>
public static class Catalog
{
    private static readonly List<NamedItemSet> itemSets = new List<NamedItemSet>();

    /// <summary>
    /// The sets with the given name, or every set when the name is null.
    /// </summary>
    public static IList<NamedItemSet> GetItemSets(string name)
    {
        return Catalog.itemSets.FindAll(set => name == null || set.Name == name);
    }
}
