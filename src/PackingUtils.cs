using System;

internal sealed class PackingUtils
{
	/// <summary>
	/// The sign of offsetHour decides the direction of the minutes, so -5 with 30 shifts UTC by
	/// -5h30m. The DateTime has Kind Unspecified, and the int cast drops fractions and overflows
	/// after 2038.
	/// </summary>
	public static int ToUnixSeconds(sbyte offsetHour, byte offsetMin)
	{

		DateTime now = default(DateTime);
		if (offsetHour < 0)
		{
			now = DateTime.UtcNow.AddMinutes(-(int)offsetMin);
		}
		else
		{
			now = DateTime.UtcNow.AddMinutes(offsetMin);
		}

		now = now.AddHours(offsetHour);

		DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0);
		TimeSpan t = now - baseTime;
		int result = (int)t.TotalSeconds;

		return result;
	}


	/// <summary>
	/// Left-pads each dash-separated part to two characters and joins them with no separator, so
	/// "A-1F-3" gives "0A1F03". Parts longer than two characters are kept whole.
	/// </summary>
	public static string PadDashedParts(string asciiHexStrings)
	{
		string str = string.Empty;
		foreach (var ascii in asciiHexStrings.Split(new char[] { '-' }))
			str += ascii.PadLeft(2, '0');
		return str;
	}


	/// <summary>
	/// Puts the low 5 bits of sysId into bits 19 to 23. number is ORed in unmasked, so it must fit
	/// in 19 bits: for example, (3, 5) gives 0x180005.
	/// </summary>
	public static int PackBits(int sysId, int number)
	{
		int aValue = (sysId << 19) & 0xF80000;
		int bValue = number;
		return aValue | bValue;
	}


	/// <summary>
	/// Does the reverse of PackBits, for example 0x180005 gives sysId=3 and number=5. It always
	/// returns true.
	/// </summary>
	public static bool UnpackBits(int data, out int sysId, out int number)
	{
		int aValue = ((data) & 0xF80000) >> 19;
		int bValue = (data) & 0x7FFFF;
		sysId = aValue;

		number = bValue;

		return true;
	}


	/// <summary>
	/// Takes bytes 0 to 2 from BitConverter, which follows the platform's byte order, as number. The
	/// top byte, byte 3, becomes kind.
	/// </summary>
	public static void SplitBytes(uint allData, ref int kind, ref int number)
	{
		byte[] allDataByte = BitConverter.GetBytes(allData);
		byte[] threeData_little = new byte[3];
		Array.Copy(allDataByte, 0, threeData_little, 0, 3);
		byte[] zeroData_little = new byte[4];
		Array.Copy(threeData_little, 0, zeroData_little, 0, 3);
		number = BitConverter.ToInt32(zeroData_little, 0);
		kind = allDataByte[3];
	}

	/// <summary>
	/// Keeps the low three bytes of number and overwrites byte 3 with the low byte of kind. This is
	/// the inverse of SplitBytes.
	/// </summary>
	public static uint ReplaceTopByte(int kind, int number)
	{
		byte[] alldataByte = BitConverter.GetBytes(number);
		alldataByte[3] = (byte)kind;

		uint result = BitConverter.ToUInt32(alldataByte, 0);

		return result;
	}

	/// <summary>
	/// Runs only once per pending refresh. It clears every Referenced flag, then marks each item
	/// whose Id matches a parameter id. Id 65535 is skipped as a match, and only the first item
	/// that matches is marked.
	/// </summary>
	public static void RefreshComponentFlags(ComponentHost host)
	{
		if (!host.IsRefreshPending())
			return;

		host.SetRefreshPending(false);

		int itemCount = host.GetBuffer().Count;
		for (int i = 0; i < host.GetBuffer().Count; i++)
		{
			host.GetBuffer()[i].Referenced = false;
		}

		foreach (ComponentItem pageData in host.GetBuffer())
		{
			foreach (IdGenerator paramData in pageData.GetChannels())
			{
				if (paramData.GetId() != 65535)
				{
					for (int i = 0; i < itemCount; i++)
					{
						if (paramData.GetId() == host.GetBuffer()[i].Id)
						{
							host.GetBuffer()[i].Referenced = true;
							break;
						}
					}
				}
			}
		}
	}
}
