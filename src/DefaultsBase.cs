using System.Collections.Generic;

/// <summary>
/// A model's defaults: three default ids from the selection list that BuildEntries makes, four
/// default flag pairs, and that list. Every answer is 0, null or an empty list until a model's rule
/// overrides it.
/// </summary>
public class DefaultsBase
{
    public virtual int __nc72f8bb5c736ce2ae2f8d164() { return 0; }
    public virtual int __nd70dd8e800927987c7e714f1() { return 0; }
    public virtual int __n507fa7b1b3dd1412d6b63be8() { return 0; }
    public virtual DefaultFlags GetPrimaryFilter() { return null; }
    public virtual DefaultFlags GetSecondaryFilter() { return null; }
    public virtual DefaultFlags GetDefaultFilter() { return null; }
    public virtual DefaultFlags GetFallbackFilter() { return null; }
    public virtual List<fh> BuildEntries(bw a) { return new List<fh>(); }
}
