using System;

/// <summary>
/// Value holding a short; every other value kind is narrowed into it.
/// </summary>
internal sealed class ShortValue : ValueBase
{
	#region Private Fields
	private short m_value;
	#endregion Private Fields

	#region Public Methods
	public short GetShortValue()
	{
		return m_value;
	}

	public void SetShortValue(short value)
	{
		m_value = value;
	}

	public override object GetBoxedValue()
	{
		return GetShortValue();
	}

	public override void SetValue(object value)
	{
		// The casts are unchecked, so values out of range wrap without error; 40000 becomes
		// -25536.
		if (value is int)
		{
			SetShortValue((short)(int)value);
			return;
		}
		if (value is long)
		{
			SetShortValue((short)(long)value);
			return;
		}
		if (value is ushort)
		{
			SetShortValue((short)(ushort)value);
			return;
		}
		if (value is uint)
		{
			SetShortValue((short)(uint)value);
			return;
		}
		if (value is ulong)
		{
			SetShortValue((short)(ulong)value);
			return;
		}
		// Float and double are cut toward zero before narrowing; 2.9 becomes 2.
		if (value is float)
		{
			SetShortValue((short)(float)value);
			return;
		}
		if (value is double)
		{
			SetShortValue((short)(double)value);
			return;
		}
		// Any other kind goes through Convert.ToInt16, which throws on out-of-range or
		// unconvertible input.
		SetShortValue(Convert.ToInt16(value));
	}

	public override ValueBase Clone()
	{
		ShortValue copy = new ShortValue();
		copy.SetShortValue(m_value);
		copy.tg(tg());
		return copy;
	}

	public override ValueKind GetKind()
	{
		return ValueKind.Short;
	}

	public override ValueBase Merge(ValueBase other)
	{
		// The tg value is taken from the other value even if the conversion after it throws.
		tg(other.tg());
		switch (other.GetKind())
		{
			case ValueKind.Flag:
				SetShortValue((short)Convert.ToByte(((FlagHolder)other).bez()));
				break;
			case ValueKind.Int:
				SetShortValue((short)((IntValue)other).ti());
				break;
			case ValueKind.UShort:
				SetShortValue((short)((UshortValue)other).bps());
				break;
			case ValueKind.Short:
				SetShortValue(((ShortValue)other).GetShortValue());
				break;
			case ValueKind.SByte:
				SetShortValue((short)((SbyteValue)other).bfb());
				break;
			case ValueKind.Char:
				SetShortValue((short)((CharHolder)other).ckh());
				break;
			case ValueKind.Object:
				SetShortValue(Convert.ToInt16(((ObjectValue)other).bpq()));
				break;
			case ValueKind.Long:
				SetShortValue((short)((LongValue)other).cyd());
				break;
			case ValueKind.UInt:
				SetShortValue((short)((UintValue)other).drv());
				break;
			case ValueKind.Float:
				SetShortValue((short)((FloatValue)other).uo());
				break;
			case ValueKind.Double:
				SetShortValue((short)((DoubleHolder)other).cyb());
				break;
			case ValueKind.Single:
				SetShortValue((short)((FloatHolder)other).drt());
				break;
			case ValueKind.Pointer:
				// A pointer is first cut to 32 bits and then to 16.
				SetShortValue((short)(int)(IntPtr)((PointerValue)other).bgo());
				break;
			case ValueKind.Decimal:
				SetShortValue(Convert.ToInt16(((DecimalValue)other).dtl()));
				break;
			default:
				// Kinds without a case, such as unsigned byte, are rejected.
				throw new ArgumentOutOfRangeException();
		}
		return this;
	}
	#endregion Public Methods
}
