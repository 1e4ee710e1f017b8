/// <summary>
/// A capability rule of a model with five yes/no slots. The families answer the same slot
/// under their own names (slot n is the n-th member each family declares), so each group below is
/// one family's names for the slots; every answer is false until a model's rule overrides it.
/// </summary>
public class DiagnosticBase
{
    public virtual bool IsEnabled() { return false; }
    public virtual bool IsTraceable() { return false; }
    public virtual bool IsMetered() { return false; }
    public virtual bool IsThrottled() { return false; }

    public virtual bool IsEnabled1() { return false; }
    public virtual bool IsEnabled2() { return false; }
    public virtual bool IsEnabled3() { return false; }
    public virtual bool IsEnabled4() { return false; }
    public virtual bool IsEnabled5() { return false; }

    public virtual bool CanRead { get { return false; } }
    public virtual bool CanWrite { get { return false; } }
    public virtual bool CanCheck { get { return false; } }
    public virtual bool CanReset { get { return false; } }
    public virtual bool CanExport { get { return false; } }
}
