using System;

// The ValueBase kinds that ShortValue.Merge narrows from, in the pattern of ValueHolders.cs: SetValue
// converts what it is given to the held type, Merge takes the other value's type tag and converted
// value and returns this holder, and Clone copies the value and the tag. Kind Char is CharHolder.

/// <summary>
/// Holds an int.
/// </summary>
internal sealed class IntValue : ValueBase
{
    private int value;
    public int GetValue() { return this.value; }
    /// <summary>
    /// Fractions round to the nearest int, with ties going to even, so 2.5 gives 2 and 3.5 gives 4.
    /// Values outside the int range throw OverflowException, and null gives 0.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToInt32(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Int; }
    /// <summary>
    /// The tag is set before the value. If the conversion throws, this holder keeps its old value
    /// but carries the other value's tag.
    /// </summary>
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { IntValue copy = new IntValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

/// <summary>
/// Holds an unsigned short.
/// </summary>
internal sealed class UshortValue : ValueBase
{
    private ushort value;
    public ushort GetValue() { return this.value; }
    /// <summary>
    /// Anything below 0 or above 65535 throws OverflowException; for example, -1 fails.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToUInt16(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.UShort; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { UshortValue copy = new UshortValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

/// <summary>
/// Holds a signed byte.
/// </summary>
internal sealed class SbyteValue : ValueBase
{
    private sbyte value;
    public sbyte GetValue() { return this.value; }
    /// <summary>
    /// The range is -128 to 127, so 200 throws OverflowException.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToSByte(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.SByte; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { SbyteValue copy = new SbyteValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

/// <summary>
/// Holds any object.
/// </summary>
internal sealed class ObjectValue : ValueBase
{
    private object value;
    public object GetValue() { return this.value; }
    /// <summary>
    /// The reference is stored as given. Merge and Clone therefore leave this holder and its source
    /// or copy pointing at the same object.
    /// </summary>
    public override void SetValue(object value) { this.value = value; }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Object; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { ObjectValue copy = new ObjectValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

/// <summary>
/// Holds a long.
/// </summary>
internal sealed class LongValue : ValueBase
{
    private long value;
    public long GetValue() { return this.value; }
    /// <summary>
    /// Fractions round to the nearest long, with ties going to even. Values outside the long range
    /// throw OverflowException.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToInt64(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Long; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { LongValue copy = new LongValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

/// <summary>
/// Holds an unsigned int.
/// </summary>
internal sealed class UintValue : ValueBase
{
    private uint value;
    public uint GetValue() { return this.value; }
    /// <summary>
    /// A negative value throws OverflowException, even -1.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToUInt32(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.UInt; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { UintValue copy = new UintValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

/// <summary>
/// Holds a float.
/// </summary>
internal sealed class FloatValue : ValueBase
{
    private float value;
    public float GetValue() { return this.value; }
    public override void SetValue(object value) { this.value = Convert.ToSingle(value); }
    public override object GetBoxedValue() { return this.value; }
    /// <summary>
    /// This holder reports Float, while FloatHolder, which also holds a float, reports Single. A
    /// test on one kind does not match the other.
    /// </summary>
    public override ValueKind GetKind() { return ValueKind.Float; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { FloatValue copy = new FloatValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

/// <summary>
/// Holds a pointer.
/// </summary>
internal sealed class PointerValue : ValueBase
{
    private IntPtr value;
    public IntPtr GetValue() { return this.value; }
    /// <summary>
    /// An IntPtr is kept as it is, and anything else goes through Int64, so null gives IntPtr.Zero.
    /// In a 32-bit process a number outside the int range throws OverflowException.
    /// </summary>
    public override void SetValue(object value) { this.value = value is IntPtr ? (IntPtr)value : new IntPtr(Convert.ToInt64(value)); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Pointer; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { PointerValue copy = new PointerValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

/// <summary>
/// Holds a decimal.
/// </summary>
internal sealed class DecimalValue : ValueBase
{
    private decimal value;
    public decimal GetValue() { return this.value; }
    /// <summary>
    /// NaN, infinity, or a double beyond the decimal range throws OverflowException.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToDecimal(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Decimal; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { DecimalValue copy = new DecimalValue(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

internal sealed partial class CharHolder
{
    public char GetValue() { return this.value; }
}
