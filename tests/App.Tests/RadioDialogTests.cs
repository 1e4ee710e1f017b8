using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Radio;
using Xunit;

/// <summary>The two radio dialogs (device check, password change) driven as a user does, against the stand-in radio.</summary>
[Collection("Radio")]
public class RadioDialogTests : IDisposable
{
    private readonly RadioServer radio = new RadioServer(0);
    /// <summary>
    /// Kept so Dispose can put it back after the constructor installs a Windows Forms context for
    /// the forms.
    /// </summary>
    private readonly SynchronizationContext previous = SynchronizationContext.Current;

    public RadioDialogTests()
    {
        this.radio.Start();
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        Environment.SetEnvironmentVariable("RADIO_PORT", this.radio.Port.ToString());
        AppSession.Disconnect();
        // Every test starts from a new USB session on this test's server.
        AppSession.ConnectUsb(null);
    }

    public void Dispose()
    {
        AppSession.Disconnect();
        Environment.SetEnvironmentVariable("RADIO_PORT", null);
        this.radio.Stop();
        SynchronizationContext.SetSynchronizationContext(this.previous);
    }

    [Fact]
    public void DeviceCheckSendsTheSwitchCommandAndReportsSuccess()
    {
        using (DeviceCheckForm form = new DeviceCheckForm())
        {
            form.Show();
            // OK leads to two boxes in turn; Click waits for both and for the button to be enabled
            // again.
            Assert.Equal(new[] { "6231", "6238" }, Click(form, "okButton", 2));
        }
    }

    [Fact]
    public void PasswordChangeStoresTheHashesOfNewAndConfirmation()
    {
        Assert.Equal(new[] { "6166" }, ChangePassword("4321", "4321"));
        // The radio must hold the MD5 of the ASCII password, the same 16 bytes in blocks 3 and 4
        // and as its password.
        byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes("4321"));
        Assert.Equal(hash, this.radio.Device.Block(3)[0]);
        Assert.Equal(hash, this.radio.Device.Block(4)[0]);
        Assert.Equal(hash, this.radio.Device.Password);
    }

    [Fact]
    public void PasswordChangeShowsARefusedConnectAndARefusedConfirmation()
    {
        this.radio.Device.ConnectError = 2;
        // The box shows what getErrCode gives for 2, and nothing reaches block 3.
        Assert.Equal(new[] { DeviceProtocol.getErrCode(2).ToString() }, ChangePassword("4321", "4321"));
        Assert.Empty(this.radio.Device.Block(3));

        this.radio.Device.ConnectError = 0;
        // A confirmation that differs must leave the password unset.
        Assert.Equal(new[] { "6175" }, ChangePassword("4321", "1234"));
        Assert.Null(this.radio.Device.Password);
    }

    [Fact]
    public void WithoutALinkBothDialogsSaySoAndDoNotAct()
    {
        AppSession.Disconnect();
        this.radio.Stop();
        using (DeviceCheckForm check = new DeviceCheckForm())
        using (WriteProgressForm password = new WriteProgressForm())
        {
            check.Show();
            password.Show();
            Assert.Equal("6182", Field<Label>(check, "statusLabel").Text);
            Assert.False(Field<Button>(check, "okButton").Enabled);
            Assert.Equal("6182", Field<Label>(password, "label_ConnectionState").Text);
            Assert.False(Field<Button>(password, "button_Upgrade").Enabled);
            // The handler is invoked by reflection because PerformClick on a disabled button does
            // not raise Click.
            MethodInfo handler = typeof(DeviceCheckForm).GetMethod("okButton_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            // settled is always true here, so only the two boxes are waited for.
            Assert.Equal(new[] { "6231", "5662" }, Answer(() => handler.Invoke(check, new object[] { null, EventArgs.Empty }), 2, () => true));
        }
    }

    private static List<string> ChangePassword(string newPassword, string confirmation)
    {
        using (WriteProgressForm form = new WriteProgressForm())
        {
            form.Show();
            Field<TextBox>(form, "textBox_Password").Text = "0000";
            form.NewPassword.Text = newPassword;
            form.ConfirmPassword.Text = confirmation;
            return Click(form, "button_Upgrade", 1);
        }
    }

    /// <summary>Clicks the button and waits until count boxes were shown and the button is enabled again.</summary>
    private static List<string> Click(Form form, string button, int count)
    {
        Button target = Field<Button>(form, button);
        Assert.True(target.Enabled);
        return Answer(target.PerformClick, count, () => target.Enabled);
    }

    /// <summary>Runs act while every message box that opens is read and closed with OK; returns their texts.</summary>
    private static List<string> Answer(Action act, int count, Func<bool> settled)
    {
        List<string> seen = new List<string>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                // A box already answered but not yet closed keeps its DialogResult, so it is not
                // counted twice.
                if (open.GetType().Name == "MessageBoxForm" && open.Visible && open.DialogResult == DialogResult.None)
                {
                    seen.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                    open.DialogResult = DialogResult.OK;
                }
            }
        };
        timer.Start();
        try
        {
            act();
            Stopwatch watch = Stopwatch.StartNew();
            // Gives up after 10 seconds and returns what it saw, so the caller's Assert shows the
            // texts.
            while ((seen.Count < count || !settled()) && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
        finally
        {
            timer.Dispose();
        }
        return seen;
    }

    private static T Field<T>(Form form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }
}
