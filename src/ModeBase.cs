/// <summary>
/// A capability rule of a model with eighteen yes/no answers; each is false until a model's rule
/// overrides it. Only one family names them.
/// </summary>
public class ModeBase
{
    public virtual bool IsGroupable() { return false; }
    public virtual bool IsNotifiable() { return false; }
    public virtual bool IsValidatable() { return false; }
    public virtual bool IsTranslatable() { return false; }
    public virtual bool IsExportable() { return false; }
    public virtual bool IsCopyable() { return false; }
    public virtual bool IsMergeable() { return false; }
    public virtual bool IsSplittable() { return false; }
    public virtual bool IsSortableByKey() { return false; }
    public virtual bool IsPageable() { return false; }
    public virtual bool IsScrollable() { return false; }
    public virtual bool IsZoomable() { return false; }
    public virtual bool IsRotatable() { return false; }
    public virtual bool IsResizable() { return false; }
    public virtual bool IsMovable() { return false; }
    public virtual bool IsDraggable() { return false; }
    public virtual bool IsFilterable() { return false; }
    public virtual bool IsFoldable() { return false; }
}
