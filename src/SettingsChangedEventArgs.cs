using System;

/// <summary>
/// Raised by ChannelSettingsPanel when the type of its channel changes.
/// </summary>
public sealed class SettingsChangedEventArgs : EventArgs
{
    private readonly IdGenerator channel;

    public SettingsChangedEventArgs(IdGenerator channel)
    {
        this.channel = channel;
    }
}
