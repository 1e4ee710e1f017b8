using System.Collections.Generic;
using Xunit;

public class EntryCollectionTests
{
    private static EntryCollection NewContacts(int capacity)
    {
        // The third argument is the capacity, which Add enforces.
        return new EntryCollection("0", "0", capacity);
    }

    /// <summary>
    /// An entry's Address holds its kind in the top byte and its number in the low three bytes (see
    /// ReplaceTopByteAndSplitBytes).
    /// </summary>
    private static int NumberOf(ConfigBlock entry)
    {
        int kind = 0;
        int number = 0;
        PackingUtils.SplitBytes(entry.Address, ref kind, ref number);
        return number;
    }

    [Fact]
    public void NewEntryGetsNextFreeNumberOfItsKind()
    {
        EntryCollection contacts = NewContacts(10);
        ConfigBlock first = contacts.CreateEntry(ComponentIndex.First);
        contacts.Add(first);
        ConfigBlock second = contacts.CreateEntry(ComponentIndex.First);
        contacts.Add(second);
        ConfigBlock otherKind = contacts.CreateEntry(ComponentIndex.Second);

        Assert.Equal(1, NumberOf(first));
        Assert.Equal(2, NumberOf(second));
        // Numbers are counted per kind, so the first entry of another kind gets 1 even after two
        // of the first kind.
        Assert.Equal(1, NumberOf(otherKind));
        Assert.NotEqual(first.Id, second.Id);
        // A new entry's default name is its number as text.
        Assert.Equal("2", second.Name);
    }

    [Fact]
    public void DuplicateNameIsFoundExceptOnTheEntryItself()
    {
        EntryCollection contacts = NewContacts(10);
        ConfigBlock entry = contacts.CreateEntry(ComponentIndex.First);
        contacts.Add(entry);

        // The id argument names the entry to leave out of the check, so only a different id finds
        // the clash.
        Assert.True(contacts.HasDuplicateName(entry.Name, (ushort)(entry.Id + 1), null));
        Assert.False(contacts.HasDuplicateName(entry.Name, entry.Id, null));
        Assert.False(contacts.HasDuplicateName("other", (ushort)(entry.Id + 1), null));
    }

    [Fact]
    public void DuplicateNumberIsFoundWithinTheKind()
    {
        EntryCollection contacts = NewContacts(10);
        ConfigBlock entry = contacts.CreateEntry(ComponentIndex.First);
        contacts.Add(entry);
        ushort otherId = (ushort)(entry.Id + 1);

        Assert.True(contacts.HasDuplicate(otherId, 1, ComponentIndex.First, null));
        Assert.False(contacts.HasDuplicate(otherId, 1, ComponentIndex.Second, null));
        Assert.False(contacts.HasDuplicate(entry.Id, 1, ComponentIndex.First, null));
        Assert.False(contacts.HasDuplicate(otherId, 2, ComponentIndex.First, null));
    }

    [Fact]
    public void AddStopsAtCapacity()
    {
        EntryCollection contacts = NewContacts(2);
        Assert.True(contacts.Add(contacts.CreateEntry(ComponentIndex.First)));
        Assert.True(contacts.Add(contacts.CreateEntry(ComponentIndex.First)));

        Assert.False(contacts.HasRoom());
        // A full collection refuses Add with false and keeps its count.
        Assert.False(contacts.Add(contacts.CreateEntry(ComponentIndex.First)));
        Assert.Equal(2, contacts.Count);
    }

    [Fact]
    public void RemoveByIdTakesOnlyThatEntry()
    {
        EntryCollection contacts = NewContacts(10);
        ConfigBlock first = contacts.CreateEntry(ComponentIndex.First);
        contacts.Add(first);
        ConfigBlock second = contacts.CreateEntry(ComponentIndex.First);
        contacts.Add(second);

        contacts.RemoveById(first.Id);

        Assert.Single(contacts);
        Assert.False(contacts.ContainsId(first.Id));
        Assert.True(contacts.ContainsId(second.Id));
    }
}

public class ItemCollectionTests
{
    [Fact]
    public void AddedRecordGetsNextFreeId()
    {
        ItemCollection ranges = new ItemCollection(100);
        ChannelRecord first = new ChannelRecord();
        ChannelRecord second = new ChannelRecord();
        ranges.Add(first);
        ranges.Add(second);

        Assert.Equal(first.GetId() + 1, second.GetId());
        Assert.True(ranges.ContainsId(second.GetId()));
    }

    [Fact]
    public void CapOfOneHundred()
    {
        ItemCollection ranges = new ItemCollection(100);
        for (int i = 0; i < 100; i++)
        {
            Assert.True(ranges.Add(new ChannelRecord()));
        }

        Assert.False(ranges.HasCapacity());
        Assert.False(ranges.Add(new ChannelRecord()));
        Assert.Equal(100, ranges.Count);
    }
}

public class DeviceRegistryTests
{
    [Fact]
    public void SixteenProductsLoadAndEightAreOffered()
    {
        Assert.Equal(16, DeviceRegistry.GetSortedEntries().Length);
        ProductInfo[] active = DeviceRegistry.GetSortedActiveEntries();
        HashSet<string> names = new HashSet<string>();
        foreach (ProductInfo product in active)
        {
            names.Add(product.ProductName);
        }
        Assert.Equal(8, active.Length);
        Assert.Equal(8, names.Count);
    }

    [Fact]
    public void FindEntryPicksFamilyMemberByCode()
    {
        string name = DeviceRegistry.GetFirstEntry().ProductName;

        // Assert.Same checks for the very same instance. A name shared by a family resolves to the
        // member whose code matches, and code 0 gives the third entry.
        Assert.Same(DeviceRegistry.GetFirstEntry(), DeviceRegistry.FindEntry(name, StatusCodes.Primary.CodeNumber));
        Assert.Same(DeviceRegistry.GetSecondEntry(), DeviceRegistry.FindEntry(name, StatusCodes.Secondary.CodeNumber));
        Assert.Same(DeviceRegistry.GetThirdEntry(), DeviceRegistry.FindEntry(name, 0));
    }

    [Fact]
    public void FindEntryOutsideTheFamiliesMatchesByName()
    {
        string name = DeviceRegistry.GetSeventhEntry().ProductName;

        Assert.Equal(name, DeviceRegistry.FindEntry(name, StatusCodes.Secondary.CodeNumber).ProductName);
    }

    [Fact]
    public void FindEntryWithoutMatchIsNull()
    {
        Assert.Null(DeviceRegistry.FindEntry("??????", StatusCodes.Primary.CodeNumber));
        Assert.False(DeviceRegistry.HasEntry("??????"));
    }

    [Fact]
    public void UnlistedCodeComesBackAsUnknown()
    {
        // A code absent from the list is still returned, wrapped as UnknownStatusCode with its
        // number kept.
        ChannelBase code = DeviceRegistry.FindStatusCode(DeviceRegistry.GetFirstEntry().GetChannels(), 999);

        Assert.IsType<UnknownStatusCode>(code);
        Assert.Equal(999, code.CodeNumber);
    }
}

public class PackingUtilsTests
{
    [Fact]
    public void PackAndUnpackBits()
    {
        int packed = PackingUtils.PackBits(3, 5);
        int high;
        int low;
        PackingUtils.UnpackBits(packed, out high, out low);

        // 0x180005 is 3 shifted left by 19 (0x180000) plus 5.
        Assert.Equal(0x180005, packed);
        Assert.Equal(3, high);
        Assert.Equal(5, low);
    }

    [Fact]
    public void ReplaceTopByteAndSplitBytes()
    {
        uint packed = PackingUtils.ReplaceTopByte(2, 1234567);
        int kind = 0;
        int number = 0;
        PackingUtils.SplitBytes(packed, ref kind, ref number);

        // 2 in the top byte gives 0x02000000, and 1234567 stays in the low 24 bits.
        Assert.Equal(0x02000000u | 1234567u, packed);
        Assert.Equal(2, kind);
        Assert.Equal(1234567, number);
    }

    [Fact]
    public void PadDashedParts()
    {
        // Each dash-separated part is padded to two hex digits and the dashes are dropped: "A"
        // becomes "0A", "3" becomes "03".
        Assert.Equal("0A1F03", PackingUtils.PadDashedParts("A-1F-3"));
    }
}

public class ChannelHostTests
{
    [Theory]
    [InlineData("GetFirstEntry", typeof(PrinterDevice))]
    [InlineData("GetNinthEntry", typeof(ServiceHost))]
    [InlineData("GetFifteenthEntry", typeof(SessionHost))]
    public void CreatePicksTheFamilyOfTheProductsGroup(string entry, System.Type family)
    {
        // The entry getter is looked up by name, so it must stay a public static method with no
        // parameters.
        ProductInfo product = (ProductInfo)typeof(DeviceRegistry).GetMethod(entry).Invoke(null, null);
        ChannelHost host = ChannelHost.Create(product, product.GetChannels()[0], product.GetBands()[0], true, new System.Version(1, 2, 3));

        Assert.IsType(family, host);
        Assert.Same(product, host.Context().Device().Product());
        Assert.Equal(new System.Version(1, 2, 3), host.Context().Device().FirmwareVersion());
        Assert.NotNull(host.GetFeatureSet());
        Assert.NotNull(host.GetNodes());
        Assert.NotNull(host.GetOptions());
        Assert.NotNull(host.GetComponents().GetEntries());
    }
}
