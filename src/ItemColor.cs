/// <summary>
/// The colour value an ItemGroup's items are shown in; a new one has ItemGroup's default colour.
/// </summary>
public class ItemColor
{
    private int color;

    public ItemColor() : this(ItemGroup.DefaultColor)
    {
    }

    public ItemColor(int color)
    {
        this.color = color;
    }

    public int GetColor()
    {
        return this.color;
    }

    public void SetColor(int value)
    {
        this.color = value;
    }
}
