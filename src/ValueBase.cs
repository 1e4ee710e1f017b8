/*
 * Abstract wrapper for a single value: each subclass stores one value of its own kind and
 * implements setting, merging, cloning, boxing and kind reporting, while the base only keeps a
 * Type tag.
 */
using System;

internal abstract class ValueBase {
    /// <summary>
    /// Written only through SetValueType, so GetValueType returns null until that is called.
    /// </summary>
    private Type valueType;
    public abstract void SetValue(object value);
    public abstract ValueBase Merge(ValueBase other);
    public abstract ValueBase Clone();
    public abstract object GetBoxedValue();
    public abstract ValueKind GetKind();
    public Type GetValueType() { return this.valueType; }
    public void SetValueType(Type value) { this.valueType = value; }
}

internal sealed partial class ArrayHolder : ValueBase {
    private Array values;
}

internal sealed partial class FlagHolder : ValueBase {
    private bool value;
}

internal sealed partial class CharHolder : ValueBase {
    private char value;
}

internal sealed partial class DoubleHolder : ValueBase {
    private double value;
}

internal sealed partial class FloatHolder : ValueBase {
    private float value;
}
