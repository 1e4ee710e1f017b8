/// <summary>
/// A capability rule of a model with three yes/no slots. The families answer the same slot
/// under their own names (slot n is the n-th member each family declares), so each group below is
/// one family's names for the slots; every answer is false until a model's rule overrides it.
/// </summary>
public class ConversionBase
{
    public virtual bool IsConvertible() { return false; }
    public virtual bool IsPrefixed() { return false; }
    public virtual bool IsSuffixed() { return false; }

    public virtual bool IsEnabled1() { return false; }
    public virtual bool IsEnabled2() { return false; }
    public virtual bool IsEnabled3() { return false; }

    public virtual bool CanConvert { get { return false; } }
    public virtual bool CanRevert { get { return false; } }
}
