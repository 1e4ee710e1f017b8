/// <summary>
/// A capability rule of a model with three yes/no slots. The families answer the same slot under
/// their own names (slot n is the n-th member each family declares), so each group below is one
/// family's names for the slots; every answer is false until a model's rule overrides it. The
/// option page asks the first slot whether it shows the zone choice.
/// </summary>
public class FeatureSwitches
{
    public virtual bool IsPrintable() { return false; }
    public virtual bool IsScannable() { return false; }

    public virtual bool IsEnabled1() { return false; }
    public virtual bool IsEnabled2() { return false; }

    public virtual bool IsFirstEnabled { get { return false; } }
    public virtual bool IsSecondEnabled { get { return false; } }
    public virtual bool IsThirdEnabled { get { return false; } }

    public bool HasZone() { return this.IsPrintable() || this.IsEnabled1() || this.IsFirstEnabled; }
}
