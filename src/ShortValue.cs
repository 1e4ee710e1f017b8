/*
 * Holds a signed 16-bit value as the Short kind of ValueBase. SetValue converts boxed numbers.
 * Merge copies the number and value type from another ValueBase by switching on its kind. Clone
 * copies the number and the value type.
 */
using System;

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

	/// <summary>
	/// For int, long and the unsigned types, the explicit casts keep only the low 16 bits in C#'s
	/// default unchecked context. For example, int 70000 becomes 4464. Float and double are
	/// truncated toward zero, so 3.9 becomes 3.
	/// </summary>
	public override void SetValue(object value)
	{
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
		// Other types go through Convert.ToInt16, which throws OverflowException when the value is
		// out of range instead of wrapping.
		SetShortValue(Convert.ToInt16(value));
	}

	public override ValueBase Clone()
	{
		ShortValue copy = new ShortValue();
		copy.SetShortValue(m_value);
		copy.SetValueType(GetValueType());
		return copy;
	}

	public override ValueKind GetKind()
	{
		return ValueKind.Short;
	}

	public override ValueBase Merge(ValueBase other)
	{
		// The value type is taken from the other value even if the conversion after it throws.
		SetValueType(other.GetValueType());
		switch (other.GetKind())
		{
			case ValueKind.Flag:
				// Convert.ToByte limits a flag to 0..255 before it is widened.
				SetShortValue((short)Convert.ToByte(((FlagHolder)other).GetValue()));
				break;
			case ValueKind.Int:
				SetShortValue((short)((IntValue)other).GetValue());
				break;
			case ValueKind.UShort:
				SetShortValue((short)((UshortValue)other).GetValue());
				break;
			case ValueKind.Short:
				SetShortValue(((ShortValue)other).GetShortValue());
				break;
			case ValueKind.SByte:
				SetShortValue((short)((SbyteValue)other).GetValue());
				break;
			case ValueKind.Char:
				SetShortValue((short)((CharHolder)other).GetValue());
				break;
			case ValueKind.Object:
				// Object and Decimal use Convert.ToInt16, so values out of range throw here, while
				// the plain casts in the other cases wrap.
				SetShortValue(Convert.ToInt16(((ObjectValue)other).GetValue()));
				break;
			case ValueKind.Long:
				SetShortValue((short)((LongValue)other).GetValue());
				break;
			case ValueKind.UInt:
				SetShortValue((short)((UintValue)other).GetValue());
				break;
			case ValueKind.Float:
				SetShortValue((short)((FloatValue)other).GetValue());
				break;
			case ValueKind.Double:
				SetShortValue((short)((DoubleHolder)other).GetValue());
				break;
			case ValueKind.Single:
				SetShortValue((short)((FloatHolder)other).GetValue());
				break;
			case ValueKind.Pointer:
				SetShortValue((short)(int)(IntPtr)((PointerValue)other).GetValue());
				break;
			case ValueKind.Decimal:
				SetShortValue(Convert.ToInt16(((DecimalValue)other).GetValue()));
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
		// Merge changes this instance and returns it; it does not create a copy.
		return this;
	}
	#endregion Public Methods
}
