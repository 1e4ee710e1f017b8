/// <summary>
/// A capability rule of a model with eight yes/no slots. The families answer the same slot
/// under their own names (slot n is the n-th member each family declares), so each group below is
/// one family's names for the slots; every answer is false until a model's rule overrides it.
/// </summary>
public class SettingBase
{
    public virtual bool IsCached() { return false; }
    public virtual bool IsLogged() { return false; }
    public virtual bool IsTracked() { return false; }
    public virtual bool IsAuditable() { return false; }
    public virtual bool IsVersioned() { return false; }
    public virtual bool IsLocked() { return false; }
    public virtual bool IsShared() { return false; }
    public virtual bool IsArchived() { return false; }

    public virtual bool IsEnabled1() { return false; }
    public virtual bool IsEnabled2() { return false; }
    public virtual bool IsEnabled3() { return false; }
    public virtual bool IsEnabled4() { return false; }
    public virtual bool IsEnabled5() { return false; }
    public virtual bool IsEnabled6() { return false; }
    public virtual bool IsEnabled7() { return false; }
    public virtual bool IsEnabled8() { return false; }
}
