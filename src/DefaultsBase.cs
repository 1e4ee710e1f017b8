using System.Collections.Generic;

/// <summary>
/// A model's defaults: three default ids from the selection list that BuildEntries makes, four
/// default flag pairs, and that list. Every answer is 0, null or an empty list until a model's rule
/// overrides it.
/// </summary>
public class DefaultsBase
{
    public virtual int GetFirstDefaultId() { return 0; }
    public virtual int GetSecondDefaultId() { return 0; }
    public virtual int GetThirdDefaultId() { return 0; }
    public virtual DefaultFlags GetPrimaryFilter() { return null; }
    public virtual DefaultFlags GetSecondaryFilter() { return null; }
    public virtual DefaultFlags GetDefaultFilter() { return null; }
    public virtual DefaultFlags GetFallbackFilter() { return null; }
    public virtual List<SelectionEntry> BuildEntries(SelectionRequest request) { return new List<SelectionEntry>(); }
}
