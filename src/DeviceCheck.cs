using System.Windows.Forms;

/// <summary>
/// Guards a radio job: is a link to the radio open? EnsureConnected first tries to open the USB link
/// when none is, and tells the user when there is still none.
/// </summary>
public static class DeviceCheck
{
    /// <summary>Answers at once, without any exchange.</summary>
    public static bool IsReady()
    {
        return AppSession.IsConnected();
    }

    public static bool EnsureConnected(Form owner, bool showMessage)
    {
        if (!AppSession.IsConnected())
        {
            AppSession.ConnectUsb(null);
        }
        if (AppSession.IsConnected())
        {
            return true;
        }
        if (showMessage)
        {
            Dialogs.ShowMessage(owner, ResourceStrings.Get(6179));
        }
        return false;
    }

    public static bool IsReady(Form owner, bool showMessage)
    {
        return EnsureConnected(owner, showMessage);
    }
}
