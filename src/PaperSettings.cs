/// <summary>
/// A capability rule of a model with four yes/no answers; each is false until a model's rule
/// overrides it. Only one family names them.
/// </summary>
public class PaperSettings
{
    public virtual bool HasHeader { get { return false; } }
    public virtual bool HasFooter { get { return false; } }
    public virtual bool HasMargins { get { return false; } }
    public virtual bool HasBorder { get { return false; } }
}
