/// <summary>
/// A capability rule of a model with forty yes/no slots. The families answer the same slot
/// under their own names (slot n is the n-th member each family declares), so each group below is
/// one family's names for the slots; every answer is false until a model's rule overrides it.
/// </summary>
public class StyleBase
{
    /// <summary>
    /// Each slot is a separate virtual method. Overriding IsBold leaves IsEnabled1 false, so a rule
    /// that serves both families must override the name in each group.
    /// </summary>
    public virtual bool IsBold() { return false; }
    public virtual bool IsItalic() { return false; }
    public virtual bool IsUnderlined() { return false; }
    public virtual bool IsStriked() { return false; }
    public virtual bool IsCentered() { return false; }
    public virtual bool IsJustified() { return false; }
    public virtual bool IsWrapped() { return false; }
    public virtual bool IsClipped() { return false; }
    public virtual bool IsPadded() { return false; }
    public virtual bool IsBordered() { return false; }
    public virtual bool IsShaded() { return false; }
    public virtual bool IsGlowing() { return false; }
    public virtual bool IsShadowed() { return false; }
    public virtual bool IsOutlined() { return false; }
    public virtual bool IsRounded() { return false; }
    public virtual bool IsDashed() { return false; }
    public virtual bool IsDotted() { return false; }
    public virtual bool IsSolid() { return false; }
    public virtual bool IsTransparent() { return false; }
    public virtual bool IsOpaque() { return false; }
    public virtual bool IsVisible() { return false; }
    public virtual bool IsSelected() { return false; }
    public virtual bool IsFocused() { return false; }
    public virtual bool IsHovered() { return false; }
    public virtual bool IsPressed() { return false; }
    public virtual bool IsChecked() { return false; }
    public virtual bool IsExpanded() { return false; }
    public virtual bool IsCollapsed() { return false; }
    public virtual bool IsPinned() { return false; }
    public virtual bool IsSticky() { return false; }
    public virtual bool IsFloating() { return false; }
    public virtual bool IsDocked() { return false; }
    public virtual bool IsAnchored() { return false; }
    public virtual bool IsTethered() { return false; }
    public virtual bool IsLinked() { return false; }
    public virtual bool IsGrouped() { return false; }
    public virtual bool IsNested() { return false; }
    public virtual bool IsTagged() { return false; }
    public virtual bool IsMarked() { return false; }
    /// <summary>
    /// This is slot 40, the last one. A forty-first slot needs a new member in each group.
    /// </summary>
    public virtual bool IsFlagged() { return false; }

    /// <summary>
    /// The numbered names run from 1 to 40, with no slot 0. Slot n is IsEnabled{n} and also the
    /// n-th name above; for example, IsEnabled13 answers for the same slot as IsShadowed.
    /// </summary>
    public virtual bool IsEnabled1() { return false; }
    public virtual bool IsEnabled2() { return false; }
    public virtual bool IsEnabled3() { return false; }
    public virtual bool IsEnabled4() { return false; }
    public virtual bool IsEnabled5() { return false; }
    public virtual bool IsEnabled6() { return false; }
    public virtual bool IsEnabled7() { return false; }
    public virtual bool IsEnabled8() { return false; }
    public virtual bool IsEnabled9() { return false; }
    public virtual bool IsEnabled10() { return false; }
    public virtual bool IsEnabled11() { return false; }
    public virtual bool IsEnabled12() { return false; }
    public virtual bool IsEnabled13() { return false; }
    public virtual bool IsEnabled14() { return false; }
    public virtual bool IsEnabled15() { return false; }
    public virtual bool IsEnabled16() { return false; }
    public virtual bool IsEnabled17() { return false; }
    public virtual bool IsEnabled18() { return false; }
    public virtual bool IsEnabled19() { return false; }
    public virtual bool IsEnabled20() { return false; }
    public virtual bool IsEnabled21() { return false; }
    public virtual bool IsEnabled22() { return false; }
    public virtual bool IsEnabled23() { return false; }
    public virtual bool IsEnabled24() { return false; }
    public virtual bool IsEnabled25() { return false; }
    public virtual bool IsEnabled26() { return false; }
    public virtual bool IsEnabled27() { return false; }
    public virtual bool IsEnabled28() { return false; }
    public virtual bool IsEnabled29() { return false; }
    public virtual bool IsEnabled30() { return false; }
    public virtual bool IsEnabled31() { return false; }
    public virtual bool IsEnabled32() { return false; }
    public virtual bool IsEnabled33() { return false; }
    public virtual bool IsEnabled34() { return false; }
    public virtual bool IsEnabled35() { return false; }
    public virtual bool IsEnabled36() { return false; }
    public virtual bool IsEnabled37() { return false; }
    public virtual bool IsEnabled38() { return false; }
    public virtual bool IsEnabled39() { return false; }
    public virtual bool IsEnabled40() { return false; }
}
