/// <summary>
/// The kind of a named value (TypedName).
/// </summary>
public enum DataType
{
    None,
    Number,
    Text,
}

/// <summary>
/// The outcome of an Operation.
/// </summary>
internal enum OperationResult
{
    Completed,
    Failed,
}

/// <summary>
/// The kind of value a ValueBase holds.
/// </summary>
internal enum ValueKind
{
    Flag,
    Int,
    UShort,
    Short,
    SByte,
    Char,
    Object,
    Long,
    UInt,
    Float,
    Double,
    Single,
    Pointer,
    Decimal,
    Array,
}
