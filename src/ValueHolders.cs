using System;

// The other partial parts of the holders in ValueBase.cs. As in ShortValue, SetValue converts what it
// is given to the held type, Merge takes the other value's type tag and converted value and returns
// this holder, and Clone copies the value and the tag.
internal sealed partial class ArrayHolder
{
    /// <summary>
    /// A value that is not an Array throws InvalidCastException, and null is stored as null.
    /// </summary>
    public override void SetValue(object value) { this.values = (Array)value; }
    public override object GetBoxedValue() { return this.values; }
    public override ValueKind GetKind() { return ValueKind.Array; }
    /// <summary>
    /// The tag is set before the value. If the cast in SetValue throws, this holder keeps its old
    /// array but carries the other value's tag.
    /// </summary>
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone()
    {
        ArrayHolder copy = new ArrayHolder();
        // Array.Clone copies only the array. Elements that are references stay shared with the
        // original, and a null array stays null in the copy.
        copy.SetValue(this.values == null ? null : (Array)this.values.Clone());
        copy.SetValueType(GetValueType());
        return copy;
    }
}

internal sealed partial class FlagHolder
{
    public bool GetValue() { return this.value; }
    /// <summary>
    /// Convert gives false for null and parses "true" or "false" from a string. Any other string
    /// throws FormatException.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToBoolean(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Flag; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { FlagHolder copy = new FlagHolder(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

internal sealed partial class CharHolder
{
    /// <summary>
    /// A string must be exactly one character long. A double or a bool throws InvalidCastException,
    /// and null gives '\0'.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToChar(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Char; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { CharHolder copy = new CharHolder(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

internal sealed partial class DoubleHolder
{
    public double GetValue() { return this.value; }
    public override void SetValue(object value) { this.value = Convert.ToDouble(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Double; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { DoubleHolder copy = new DoubleHolder(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}

internal sealed partial class FloatHolder
{
    public float GetValue() { return this.value; }
    /// <summary>
    /// A double beyond the float range becomes infinity here and does not throw.
    /// </summary>
    public override void SetValue(object value) { this.value = Convert.ToSingle(value); }
    public override object GetBoxedValue() { return this.value; }
    public override ValueKind GetKind() { return ValueKind.Single; }
    public override ValueBase Merge(ValueBase other) { SetValueType(other.GetValueType()); SetValue(other.GetBoxedValue()); return this; }
    public override ValueBase Clone() { FloatHolder copy = new FloatHolder(); copy.value = this.value; copy.SetValueType(GetValueType()); return copy; }
}
