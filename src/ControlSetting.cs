/// <summary>
/// The fixed choices a list's channel settings start from: NoChannel() is the choice of no channel,
/// SelectedChannel() the choice of the channel currently selected on the radio.
/// </summary>
public static class ControlSetting
{
    private static readonly ControlChoice noChannel = new ControlChoice(0);
    private static readonly ControlChoice selectedChannel = new ControlChoice(65535);

    public static ControlChoice NoChannel()
    {
        return noChannel;
    }

    public static ControlChoice SelectedChannel()
    {
        return selectedChannel;
    }
}

/// <summary>
/// One fixed choice, known by its id.
/// </summary>
public sealed class ControlChoice
{
    private readonly int id;

    public ControlChoice(int id)
    {
        this.id = id;
    }

    public int ID
    {
        get { return this.id; }
    }
}
