using System;

/// <summary>
/// The part behind the 52-byte block that is always written as zeros; it carries no fields.
/// </summary>
public sealed class EmptyPayload
{
}

/// <summary>
/// The display part handed to the reader with a sensor kind; it carries no fields.
/// </summary>
public sealed class DisplayData
{
}

/// <summary>
/// The descriptor of a channel entry in a packet; it carries no fields.
/// </summary>
public sealed class Descriptor
{
}
