using System.Windows.Forms;

/// <summary>
/// Message boxes for the radio work. A call from a worker thread is carried to the owner's thread and
/// waits there until the box is closed; without a usable owner the box stands alone.
/// </summary>
public static class Dialogs
{
    public static void ShowMessage(Form owner, string text)
    {
        ShowMessage(owner, text, null);
    }

    /// <param name="caption">The box's title; null takes the owner's.</param>
    public static void ShowMessage(Form owner, string text, string caption)
    {
        if (owner == null || owner.IsDisposed || !owner.IsHandleCreated)
        {
            MessageBox.Show(text, caption ?? string.Empty);
            return;
        }
        if (owner.InvokeRequired)
        {
            owner.Invoke((MethodInvoker)delegate { ShowMessage(owner, text, caption); });
            return;
        }
        MessageBox.Show(owner, text, caption ?? owner.Text);
    }

    public static void Show(Form owner, string text)
    {
        ShowMessage(owner, text);
    }
}
