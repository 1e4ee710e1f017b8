using System;
using System.Collections.Generic;

/// <summary>
/// Fixed table of sixteen device variants, built once in the static constructor, plus lookups that
/// group and expand them.
/// </summary>
public static class DeviceRegistry
{
	private static ProductInfo[] entries;
	
	private static ProductInfo firstEntry;
	
	private static ProductInfo secondEntry;
	
	private static ProductInfo thirdEntry;
	
	private static ProductInfo fourthEntry;
	
	private static ProductInfo fifthEntry;
	
	private static ProductInfo sixthEntry;
	
	private static ProductInfo seventhEntry;
	
	private static ProductInfo eighthEntry;
	
	private static ProductInfo ninthEntry;
	
	private static ProductInfo tenthEntry;
	
	private static ProductInfo eleventhEntry;
	
	private static ProductInfo twelfthEntry;
	
	private static ProductInfo thirteenthEntry;
	
	private static ProductInfo fourteenthEntry;
	
	private static ProductInfo fifteenthEntry;
	
	private static ProductInfo sixteenthEntry;
	
	/// <summary>
	/// Entries come in families that share a name key but differ by primary status code (dlj, dlf,
	/// dlg). FindEntry and IsSameGroup compare against specific fields, so reordering or
	/// reassigning these lines changes lookup results.
	/// </summary>
	static DeviceRegistry()
	{
		firstEntry = CreateEntry(-231501330, -231501346, StatusCodes.dlj, true, false, false, string.Empty);
		secondEntry = CreateEntry(-231501370, -231501346, StatusCodes.dlf, true, false, false, string.Empty);
		thirdEntry = CreateEntry(-231501784, -231501346, StatusCodes.dlg, true, false, false, string.Empty);
		fourthEntry = CreateEntry(-231501330, -231501797, StatusCodes.dlj, false, false, false, ResourceStrings2.dkt(-231501330));
		fifthEntry = CreateEntry(-231501370, -231501797, StatusCodes.dlf, false, false, false, ResourceStrings2.dkt(-231501370));
		sixthEntry = CreateEntry(-231501784, -231501797, StatusCodes.dlg, false, false, false, ResourceStrings2.dkt(-231501784));
		seventhEntry = CreateEntry(-231501816, -231501702, StatusCodes.dlh, true, false, false, string.Empty);
		eighthEntry = CreateEntry(-231501816, -231501705, StatusCodes.dlh, false, false, false, ResourceStrings2.dkt(-231501816));
		ninthEntry = CreateEntry(-231501724, -231501737, StatusCodes.dlj, true, true, false, string.Empty);
		tenthEntry = CreateEntry(-231501756, -231501737, StatusCodes.dlf, true, true, false, string.Empty);
		eleventhEntry = CreateEntry(-231501656, -231501737, StatusCodes.dlg, true, true, false, string.Empty);
		twelfthEntry = CreateEntry(-231501724, -231501667, StatusCodes.dlj, false, true, false, ResourceStrings2.dkt(-231501724));
		thirteenthEntry = CreateEntry(-231501756, -231501667, StatusCodes.dlf, false, true, false, ResourceStrings2.dkt(-231501756));
		fourteenthEntry = CreateEntry(-231501656, -231501667, StatusCodes.dlg, false, true, false, ResourceStrings2.dkt(-231501656));
		fifteenthEntry = CreateEntry(-231501686, -231501569, StatusCodes.dli, true, false, true, string.Empty);
		sixteenthEntry = CreateEntry(-231501686, -231501588, StatusCodes.dli, false, false, true, ResourceStrings2.dkt(-231501686));
		// The array order here is only the initial order: GetSortedEntries sorts this same array
		// in place.
		entries = new ProductInfo[]
		{
			firstEntry,
			secondEntry,
			thirdEntry,
			fourthEntry,
			fifthEntry,
			sixthEntry,
			seventhEntry,
			eighthEntry,
			ninthEntry,
			tenthEntry,
			eleventhEntry,
			twelfthEntry,
			thirteenthEntry,
			fourteenthEntry,
			fifteenthEntry,
			sixteenthEntry
		};
	}
	
	/// <summary>
	/// Every entry gets its own DeviceInfo, the same description key, the same four band limits and
	/// a second status code of dlk. Only the name, model, primary code, three flags and group
	/// differ.
	/// </summary>
	private static ProductInfo CreateEntry(int nameKey, int modelKey, ChannelBase primaryCode, bool firstFlag, bool secondFlag, bool thirdFlag, string group)
	{
		JALBETIX.IO.USB.DeviceInfo deviceInfo = CreateDeviceInfo();
		string name = ResourceStrings2.dkt(nameKey);
		string model = ResourceStrings2.dkt(modelKey);
		string description = ResourceStrings2.dkt(-231501365);
		BandLimits[] bands = new BandLimits[4];
		bands[0] = PropertyKeys.dbh();
		bands[1] = PropertyKeys.dbk();
		bands[2] = PropertyKeys.dbl();
		bands[3] = PropertyKeys.dbm();
		ChannelBase[] codes = new ChannelBase[2];
		codes[0] = primaryCode;
		codes[1] = StatusCodes.dlk;
		return new ProductInfo(deviceInfo, name, model, description, bands, true, codes, null, false, true, firstFlag, secondFlag, thirdFlag, group);
	}
	
	/// <summary>
	/// Sorts the shared array in place and returns it, so callers share one instance and later
	/// reads of entries see the sorted order.
	/// </summary>
	public static ProductInfo[] GetSortedEntries()
	{
		Array.Sort(entries, new EntryComparer());
		return entries;
	}
	
	/// <summary>
	/// Filters into a new array before sorting, so the shared entries array is left untouched.
	/// </summary>
	public static ProductInfo[] GetSortedActiveEntries()
	{
		List<ProductInfo> active = new List<ProductInfo>();
		foreach (ProductInfo entry in entries)
		{
			if (entry.blr())
			{
				active.Add(entry);
			}
		}
		ProductInfo[] result = active.ToArray();
		Array.Sort(result, new EntryComparer());
		return result;
	}
	
	public static ProductInfo GetFirstEntry()
	{
		return firstEntry;
	}
	
	public static ProductInfo GetSecondEntry()
	{
		return secondEntry;
	}
	
	public static ProductInfo GetThirdEntry()
	{
		return thirdEntry;
	}
	
	public static ProductInfo GetFourthEntry()
	{
		return fourthEntry;
	}
	
	public static ProductInfo GetFifthEntry()
	{
		return fifthEntry;
	}
	
	public static ProductInfo GetSixthEntry()
	{
		return sixthEntry;
	}
	
	public static ProductInfo GetSeventhEntry()
	{
		return seventhEntry;
	}
	
	public static ProductInfo GetEighthEntry()
	{
		return eighthEntry;
	}
	
	public static ProductInfo GetNinthEntry()
	{
		return ninthEntry;
	}
	
	public static ProductInfo GetTenthEntry()
	{
		return tenthEntry;
	}
	
	public static ProductInfo GetEleventhEntry()
	{
		return eleventhEntry;
	}
	
	public static ProductInfo GetTwelfthEntry()
	{
		return twelfthEntry;
	}
	
	public static ProductInfo GetThirteenthEntry()
	{
		return thirteenthEntry;
	}
	
	public static ProductInfo GetFourteenthEntry()
	{
		return fourteenthEntry;
	}
	
	public static ProductInfo GetFifteenthEntry()
	{
		return fifteenthEntry;
	}
	
	public static ProductInfo GetSixteenthEntry()
	{
		return sixteenthEntry;
	}
	
	public static JALBETIX.IO.USB.DeviceInfo CreateDeviceInfo()
	{
		Guid classGuid = new Guid(ResourceStrings2.dkt(-231501607));
		Guid interfaceClassGuid = new Guid(ResourceStrings2.dkt(-231502026));
		JALBETIX.IO.USB.DeviceInfo deviceInfo = new JALBETIX.IO.USB.DeviceInfo();
		deviceInfo.ClassGuid = classGuid;
		deviceInfo.InterfaceClassGuid = interfaceClassGuid;
		deviceInfo.DeviceID = ResourceStrings2.dkt(-231502077);
		return deviceInfo;
	}
	
	/// <summary>
	/// Finds the first entry whose name matches. For the four families sharing a name, the code
	/// picks the member: dlj gives the first, dlf the second, and any other code, including 0,
	/// gives the third. Returns null when no name matches.
	/// </summary>
	internal static ProductInfo FindEntry(string name, int code)
	{
		foreach (ProductInfo entry in entries)
		{
			if (name == entry.blo())
			{
				// These checks run only after a name match, so a family name always resolves
				// within its own family rather than to whichever entry the loop reached.
				if (name.Equals(firstEntry.blo()))
				{
					if (code == StatusCodes.dlj.CodeNumber)
					{
						return firstEntry;
					}
					if (code == StatusCodes.dlf.CodeNumber)
					{
						return secondEntry;
					}
					return thirdEntry;
				}
				if (name.Equals(fourthEntry.blo()))
				{
					if (code == StatusCodes.dlj.CodeNumber)
					{
						return fourthEntry;
					}
					if (code == StatusCodes.dlf.CodeNumber)
					{
						return fifthEntry;
					}
					return sixthEntry;
				}
				if (name.Equals(ninthEntry.blo()))
				{
					if (code == StatusCodes.dlj.CodeNumber)
					{
						return ninthEntry;
					}
					if (code == StatusCodes.dlf.CodeNumber)
					{
						return tenthEntry;
					}
					return eleventhEntry;
				}
				if (name.Equals(twelfthEntry.blo()))
				{
					if (code == StatusCodes.dlj.CodeNumber)
					{
						return twelfthEntry;
					}
					if (code == StatusCodes.dlf.CodeNumber)
					{
						return thirteenthEntry;
					}
					return fourteenthEntry;
				}
				return entry;
			}
		}
		return null;
	}
	
	/// <summary>
	/// A name matching the fourth or thirteenth entry expands to a fixed list of four entries. That
	/// list leaves out the fourth entry itself. Any other entry yields a one-item list of itself.
	/// </summary>
	internal static List<ProductInfo> ExpandEntry(ProductInfo entry)
	{
		List<ProductInfo> result = new List<ProductInfo>();
		if (entry.blo().Equals(GetFourthEntry().blo()) || entry.blo().Equals(GetThirteenthEntry().blo()))
		{
			result.Add(GetFifthEntry());
			result.Add(GetSixthEntry());
			result.Add(GetThirteenthEntry());
			result.Add(GetFourteenthEntry());
		}
		else
		{
			result.Add(entry);
		}
		return result;
	}
	
	/// <summary>
	/// Code 0 only steers the choice among family members, and every member shares the name, so the
	/// result depends only on the name.
	/// </summary>
	internal static bool HasEntry(string name)
	{
		ProductInfo entry = FindEntry(name, 0);
		if (entry != null)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Never returns null. A code missing from the list comes back as an UnknownStatusCode that
	/// wraps it.
	/// </summary>
	internal static ChannelBase FindStatusCode(ChannelBase[] codes, int code)
	{
		foreach (ChannelBase item in codes)
		{
			if (item.CodeNumber == code)
			{
				return item;
			}
		}
		return new UnknownStatusCode(code);
	}
	
	/// <summary>
	/// True when both names are equal or both fall in the same pair: first/fourth, seventh/eighth,
	/// fifteenth/sixteenth or tenth/thirteenth. The tenth/thirteenth pair is consulted only when
	/// the others fail, which gives the same result as OR-ing all five.
	/// </summary>
	internal static bool IsSameGroup(string first, string second)
	{
		bool firstGroup = (first == GetFirstEntry().blo() || first == GetFourthEntry().blo()) && (second == GetFirstEntry().blo() || second == GetFourthEntry().blo());
		bool same = first == second;
		bool seventhGroup = (first == GetSeventhEntry().blo() || first == GetEighthEntry().blo()) && (second == GetSeventhEntry().blo() || second == GetEighthEntry().blo());
		bool fifteenthGroup = (first == GetFifteenthEntry().blo() || first == GetSixteenthEntry().blo()) && (second == GetFifteenthEntry().blo() || second == GetSixteenthEntry().blo());
		bool tenthGroup = (first == GetTenthEntry().blo() || first == GetThirteenthEntry().blo()) && (second == GetTenthEntry().blo() || second == GetThirteenthEntry().blo());
		if (!firstGroup && !seventhGroup && !same && !fifteenthGroup)
		{
			return tenthGroup;
		}
		return true;
	}
	
	/// <summary>
	/// The candidates are exactly the entries created with firstFlag false and a non-empty group.
	/// </summary>
	internal static bool ContainsDeviceId(string name)
	{
		ProductInfo[] candidates = new ProductInfo[]
		{
			fourthEntry,
			fifthEntry,
			sixthEntry,
			eighthEntry,
			twelfthEntry,
			thirteenthEntry,
			fourteenthEntry,
			sixteenthEntry
		};
		foreach (ProductInfo candidate in candidates)
		{
			if (candidate.blo() == name)
			{
				return true;
			}
		}
		return false;
	}
}
