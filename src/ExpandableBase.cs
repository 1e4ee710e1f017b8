/// <summary>
/// A capability rule of a model with one yes/no slot. The families answer the same slot under
/// their own names (slot n is the n-th member each family declares), so each group below is one
/// family's names for the slots; every answer is false until a model's rule overrides it.
/// </summary>
public class ExpandableBase
{
    public virtual bool IsExpandable() { return false; }

    public virtual bool IsEnabled1() { return false; }
}
