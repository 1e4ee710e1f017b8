/*
 * Builds a fixed table of sixteen product entries once, in the static constructor, and answers
 * lookups over it. Each entry comes from CreateEntry, which gives it a fresh USB device
 * description from CreateDeviceInfo, the same band limits and a two-code status list. The named
 * fields let FindEntry, ExpandEntry, IsSameGroup and ContainsDeviceId reach particular entries
 * whatever order the array is in. The array serves the sorted listings and the name scan.
 * GetSortedEntries reorders that shared array in place, so later scans of it see the sorted order.
 */
using System;
using System.Collections.Generic;

public static class DeviceRegistry
{
	/// <summary>
	/// FindEntry scans this array and GetSortedEntries sorts it in place, so its order at call time
	/// decides which entry a repeated name hits first.
	/// </summary>
	private static ProductInfo[] entries;
	
	/// <summary>
	/// These sixteen fields are set once by the static constructor and never reassigned.
	/// </summary>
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
	/// Entries come in families that share a name key but differ by primary status code (Primary,
	/// Secondary, Tertiary). FindEntry and IsSameGroup compare against specific fields, so
	/// reordering or reassigning these lines changes lookup results.
	/// </summary>
	static DeviceRegistry()
	{
		// Entries created with the first flag true get an empty group string, and those with it
		// false get the resource string of their own name key.
		firstEntry = CreateEntry(-231501330, -231501346, StatusCodes.Primary, true, false, false, string.Empty);
		secondEntry = CreateEntry(-231501370, -231501346, StatusCodes.Secondary, true, false, false, string.Empty);
		thirdEntry = CreateEntry(-231501784, -231501346, StatusCodes.Tertiary, true, false, false, string.Empty);
		fourthEntry = CreateEntry(-231501330, -231501797, StatusCodes.Primary, false, false, false, ResourceStrings2.GetString(-231501330));
		fifthEntry = CreateEntry(-231501370, -231501797, StatusCodes.Secondary, false, false, false, ResourceStrings2.GetString(-231501370));
		sixthEntry = CreateEntry(-231501784, -231501797, StatusCodes.Tertiary, false, false, false, ResourceStrings2.GetString(-231501784));
		seventhEntry = CreateEntry(-231501816, -231501702, StatusCodes.Quaternary, true, false, false, string.Empty);
		eighthEntry = CreateEntry(-231501816, -231501705, StatusCodes.Quaternary, false, false, false, ResourceStrings2.GetString(-231501816));
		ninthEntry = CreateEntry(-231501724, -231501737, StatusCodes.Primary, true, true, false, string.Empty);
		tenthEntry = CreateEntry(-231501756, -231501737, StatusCodes.Secondary, true, true, false, string.Empty);
		eleventhEntry = CreateEntry(-231501656, -231501737, StatusCodes.Tertiary, true, true, false, string.Empty);
		twelfthEntry = CreateEntry(-231501724, -231501667, StatusCodes.Primary, false, true, false, ResourceStrings2.GetString(-231501724));
		thirteenthEntry = CreateEntry(-231501756, -231501667, StatusCodes.Secondary, false, true, false, ResourceStrings2.GetString(-231501756));
		fourteenthEntry = CreateEntry(-231501656, -231501667, StatusCodes.Tertiary, false, true, false, ResourceStrings2.GetString(-231501656));
		fifteenthEntry = CreateEntry(-231501686, -231501569, StatusCodes.Quinary, true, false, true, string.Empty);
		sixteenthEntry = CreateEntry(-231501686, -231501588, StatusCodes.Quinary, false, false, true, ResourceStrings2.GetString(-231501686));
		// Built only after all sixteen fields are set, so no slot is null; its order follows the
		// fields until a sort changes it.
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
	/// a second status code of Common. Only the name, model, primary code, three flags and group
	/// differ.
	/// </summary>
	private static ProductInfo CreateEntry(int nameKey, int modelKey, ChannelBase primaryCode, bool firstFlag, bool secondFlag, bool thirdFlag, string group)
	{
		JALBETIX.IO.USB.DeviceInfo deviceInfo = CreateDeviceInfo();
		string name = ResourceStrings2.GetString(nameKey);
		string model = ResourceStrings2.GetString(modelKey);
		string description = ResourceStrings2.GetString(-231501365);
		// Each entry gets its own four-element array, though every entry's elements come from the
		// same four PropertyKeys calls.
		BandLimits[] bands = new BandLimits[4];
		bands[0] = PropertyKeys.DefaultBand();
		bands[1] = PropertyKeys.Band136To174();
		bands[2] = PropertyKeys.Band350To400();
		bands[3] = PropertyKeys.Band450To520();
		ChannelBase[] codes = new ChannelBase[2];
		codes[0] = primaryCode;
		codes[1] = StatusCodes.Common;
		return new ProductInfo(deviceInfo, name, model, description, bands, true, codes, null, false, true, firstFlag, secondFlag, thirdFlag, group);
	}
	
	/// <summary>
	/// Sorts the shared array in place with EntryComparer and returns that same array, not a copy,
	/// so a caller that writes to its slots changes the registry's list.
	/// </summary>
	public static ProductInfo[] GetSortedEntries()
	{
		Array.Sort(entries, new EntryComparer());
		return entries;
	}
	
	/// <summary>
	/// Copies the entries whose IsActive is true into a new array and sorts only that copy, leaving
	/// the shared array's order alone; with none active the result is empty.
	/// </summary>
	public static ProductInfo[] GetSortedActiveEntries()
	{
		List<ProductInfo> active = new List<ProductInfo>();
		foreach (ProductInfo entry in entries)
		{
			if (entry.IsActive())
			{
				active.Add(entry);
			}
		}
		ProductInfo[] result = active.ToArray();
		Array.Sort(result, new EntryComparer());
		return result;
	}
	
	/// <summary>
	/// Each getter returns the single instance built in the static constructor, so all callers
	/// share it.
	/// </summary>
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
	
	/// <summary>
	/// Builds a new instance on every call; the Guid constructor throws FormatException if either
	/// of the first two strings is not in a GUID format.
	/// </summary>
	public static JALBETIX.IO.USB.DeviceInfo CreateDeviceInfo()
	{
		Guid classGuid = new Guid(ResourceStrings2.GetString(-231501607));
		Guid interfaceClassGuid = new Guid(ResourceStrings2.GetString(-231502026));
		JALBETIX.IO.USB.DeviceInfo deviceInfo = new JALBETIX.IO.USB.DeviceInfo();
		deviceInfo.ClassGuid = classGuid;
		deviceInfo.InterfaceClassGuid = interfaceClassGuid;
		deviceInfo.DeviceID = ResourceStrings2.GetString(-231502077);
		return deviceInfo;
	}
	
	/// <summary>
	/// Finds the first entry whose name matches. For the four families sharing a name, the code
	/// picks the member: Primary gives the first, Secondary the second, and any other code,
	/// including 0, gives the third. Returns null when no name matches.
	/// </summary>
	internal static ProductInfo FindEntry(string name, int code)
	{
		// The family branches return fixed fields whatever slot matched, so array order does not
		// matter for them. Any other name returns the first matching entry in the array's current
		// order, which can differ before and after GetSortedEntries when two entries have the same
		// ProductName.
		foreach (ProductInfo entry in entries)
		{
			if (name == entry.ProductName)
			{
				if (name.Equals(firstEntry.ProductName))
				{
					if (code == StatusCodes.Primary.CodeNumber)
					{
						return firstEntry;
					}
					if (code == StatusCodes.Secondary.CodeNumber)
					{
						return secondEntry;
					}
					return thirdEntry;
				}
				if (name.Equals(fourthEntry.ProductName))
				{
					if (code == StatusCodes.Primary.CodeNumber)
					{
						return fourthEntry;
					}
					if (code == StatusCodes.Secondary.CodeNumber)
					{
						return fifthEntry;
					}
					return sixthEntry;
				}
				if (name.Equals(ninthEntry.ProductName))
				{
					if (code == StatusCodes.Primary.CodeNumber)
					{
						return ninthEntry;
					}
					if (code == StatusCodes.Secondary.CodeNumber)
					{
						return tenthEntry;
					}
					return eleventhEntry;
				}
				if (name.Equals(twelfthEntry.ProductName))
				{
					if (code == StatusCodes.Primary.CodeNumber)
					{
						return twelfthEntry;
					}
					if (code == StatusCodes.Secondary.CodeNumber)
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
	/// Returns a new list on each call. A name equal to the fourth or the thirteenth entry's
	/// ProductName yields the same four fixed entries, fifth, sixth, thirteenth and fourteenth,
	/// whichever of the two matched. Any other name yields just the passed entry, and a null entry
	/// throws when its ProductName is read.
	/// </summary>
	internal static List<ProductInfo> ExpandEntry(ProductInfo entry)
	{
		List<ProductInfo> result = new List<ProductInfo>();
		if (entry.ProductName.Equals(GetFourthEntry().ProductName) || entry.ProductName.Equals(GetThirteenthEntry().ProductName))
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
	
	internal static bool HasEntry(string name)
	{
		// The code only picks a family member and never turns a match into null, so this is true
		// exactly when some entry's ProductName equals name.
		ProductInfo entry = FindEntry(name, 0);
		if (entry != null)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first item whose CodeNumber equals code, or a new UnknownStatusCode for that
	/// code, never null. Example: given {Primary, Common} and Common's number it returns that
	/// Common instance.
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
	/// True when the names are equal or both fall in one pair: first/fourth, seventh/eighth,
	/// fifteenth/sixteenth or tenth/thirteenth. Every test treats both arguments alike, so swapping
	/// them never changes the result. Example: the seventh's name with the eighth's gives true.
	/// </summary>
	internal static bool IsSameGroup(string first, string second)
	{
		bool firstGroup = (first == GetFirstEntry().ProductName || first == GetFourthEntry().ProductName) && (second == GetFirstEntry().ProductName || second == GetFourthEntry().ProductName);
		bool same = first == second;
		bool seventhGroup = (first == GetSeventhEntry().ProductName || first == GetEighthEntry().ProductName) && (second == GetSeventhEntry().ProductName || second == GetEighthEntry().ProductName);
		bool fifteenthGroup = (first == GetFifteenthEntry().ProductName || first == GetSixteenthEntry().ProductName) && (second == GetFifteenthEntry().ProductName || second == GetSixteenthEntry().ProductName);
		bool tenthGroup = (first == GetTenthEntry().ProductName || first == GetThirteenthEntry().ProductName) && (second == GetTenthEntry().ProductName || second == GetThirteenthEntry().ProductName);
		if (!firstGroup && !seventhGroup && !same && !fifteenthGroup)
		{
			return tenthGroup;
		}
		return true;
	}
	
	/// <summary>
	/// Compares name with the ProductName of the eight entries built with the first flag false,
	/// returning true on the first exact match; no device ID is read.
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
			if (candidate.ProductName == name)
			{
				return true;
			}
		}
		return false;
	}
}
