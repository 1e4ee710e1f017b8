/// <summary>
/// A capability rule of a model with two yes/no slots. The families answer the same slot
/// under their own names (slot n is the n-th member each family declares), so each group below is
/// one family's names for the slots; every answer is false until a model's rule overrides it.
/// </summary>
public class SelectionBase
{
    public virtual bool IsDirty() { return false; }
    public virtual bool IsSelectable() { return false; }

    public virtual bool IsDisabled1() { return false; }
    public virtual bool IsEnabled1() { return false; }

    public virtual bool AllowSelect { get { return false; } }
    public virtual bool AllowMultiSelect { get { return false; } }
}
