/// <summary>
/// The colour value an ItemGroup's items are shown in; a new one has ItemGroup's default colour.
/// </summary>
public class ItemCollection2
{
    private int color;

    public ItemCollection2() : this(ItemGroup.DefaultColor)
    {
    }

    public ItemCollection2(int color)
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
