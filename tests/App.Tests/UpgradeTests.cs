using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JALBETIX.TR8500.Properties;
using Radio;
using Xunit;

/// <summary>The firmware upgrade form against the stand-in radio: USB raw image, network package, error paths.</summary>
[Collection("Radio")]
public class UpgradeTests : IDisposable
{
    private readonly RadioServer radio = new RadioServer(0);
    private readonly List<string> boxes = new List<string>();
    /// <summary>
    /// Ticks only while messages are pumped, so boxes are closed during Until and the upgrade
    /// waits.
    /// </summary>
    private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
    /// <summary>
    /// A folder per test instance, deleted with its contents on Dispose.
    /// </summary>
    private readonly string work = Path.Combine(Path.GetTempPath(), "upgrade-tests-" + Guid.NewGuid().ToString("N"));

    public UpgradeTests()
    {
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        Directory.CreateDirectory(this.work);
        this.radio.Start();
        Environment.SetEnvironmentVariable("RADIO_PORT", this.radio.Port.ToString());
        AppSession.Disconnect();
        this.closer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
            {
                // Any form whose type name contains MessageBox is read and closed.
                if (box.GetType().Name.Contains("MessageBox"))
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    this.boxes.Add(text != null ? (string)text.GetValue(box) : box.Text);
                    box.Close();
                }
            }
        };
        this.closer.Start();
    }

    public void Dispose()
    {
        this.closer.Dispose();
        AppSession.Disconnect();
        this.radio.Stop();
        Environment.SetEnvironmentVariable("RADIO_PORT", null);
        Directory.Delete(this.work, true);
    }

    [Fact]
    public void UsbRawImageReachesTheRadio()
    {
        byte[] image = Bytes(300);
        UpgradeForm form = Open();
        Field<ComboBox>(form, "UsingUSB").SelectedValue = 1;
        Upgrade(form, this.Write("raw.bin", image), true);
        Assert.Equal(new[] { "6211" }, this.boxes);
        // A raw image is sent under its own file name with its bytes unchanged.
        Assert.Equal("raw.bin", this.radio.Device.Files[0].Name);
        Assert.Equal(image, this.radio.Device.Files[0].Bytes);
        form.Close();
    }

    [Fact]
    public void NetworkPackageImageReachesTheRadioAndTheIpIsKept()
    {
        // The user's UpdateIP setting is put back in finally, because this test saves a new one.
        string savedIp = Settings.Default.UpdateIP;
        try
        {
            byte[] image = Bytes(200);
            UpgradeForm form = Open();
            Field<ComboBox>(form, "UsingNetwork").SelectedValue = 1;
            Field<Control>(form, "udbIP").Text = "127.0.0.1";
            Field<TextBox>(form, "LocalPort").Text = this.radio.Port.ToString();
            Field<Button>(form, "UpdateIPStatus").PerformClick();
            Until(() => Field<Label>(form, "lbConnStatus").Text == "6181");
            // Of the two entries only fw/app.bin is sent, under its name without the folder.
            Upgrade(form, this.Zip("pkg.zip", "fw/notes.txt", new byte[3], "fw/app.bin", image));
            Assert.Equal(new[] { "6211" }, this.boxes);
            Assert.Equal("app.bin", this.radio.Device.Files[0].Name);
            Assert.Equal(image, this.radio.Device.Files[0].Bytes);
            Until(() => Field<Label>(form, "lbConnStatus").Text == "6182");
            form.Close();

            // Reload rereads the stored settings, so the IP must have been saved, not only kept in
            // memory.
            Settings.Default.Reload();
            Assert.Equal("127.0.0.1", Settings.Default.UpdateIP);
            form = Open();
            Assert.Equal("127.0.0.1", Field<Control>(form, "udbIP").Text);
            form.Close();
        }
        finally
        {
            Settings.Default.UpdateIP = savedIp;
            Settings.Default.Save();
        }
    }

    [Fact]
    public void NoFileNoImageOrAnEntryOutsideTheFolderSendsNothing()
    {
        UpgradeForm form = Open();
        Field<Button>(form, "UpdateButton").PerformClick();
        // With no file chosen one box appears and nothing is sent.
        Assert.Equal(new[] { "7999" }, this.boxes);

        this.boxes.Clear();
        // A package with no image entry sends nothing and shows no box.
        Upgrade(form, this.Zip("none.zip", "fw/readme.txt", new byte[5]));
        Assert.Empty(this.boxes);

        string outside = Path.Combine(this.work, "temp", "x.bin");
        // With tmpDir at work/temp/pkg, the entry ../x.bin would land at work/temp/x.bin, the file
        // that must not exist afterwards.
        Upgrade(form, this.Zip("slip.zip", "../x.bin", new byte[5]));
        Assert.Equal(new[] { "-231475124", "8743" }, this.boxes);
        Assert.False(File.Exists(outside));
        Assert.Empty(this.radio.Device.Files);
        form.Close();
    }

    /// <summary>Opens the form as Tools > Firmware upgrade does (it connects over USB on load).</summary>
    private UpgradeForm Open()
    {
        UpgradeForm form = new UpgradeForm(DeviceRegistry.GetFirstEntry(), "description");
        form.Show();
        // Unpack into a private folder, so a broken zip-slip check deletes nothing but the test's own files.
        Set(form, "tmpDir", Path.Combine(this.work, "temp", "pkg"));
        // The form connects on load; tests start only once the status label shows it.
        Until(() => Field<Label>(form, "lbConnStatus").Text == "6181");
        return form;
    }

    /// <summary>
    /// Chooses the file as SelectFile does, clicks Upgrade (then, if asked, closes the window, which
    /// must stay open while the upgrade runs) and waits until the form is idle again.
    /// </summary>
    private static void Upgrade(UpgradeForm form, string path, bool closeWhileBusy = false)
    {
        Set(form, "filePath", path);
        Field<TextBox>(form, "FilePathBox").Text = path;
        Field<Button>(form, "UpdateButton").PerformClick();
        // The table is disabled right after the click, so the upgrade runs while messages are
        // pumped.
        Assert.False(Field<Control>(form, "tlpTable").Enabled);
        if (closeWhileBusy)
        {
            form.Close();
            // Closing while the upgrade runs must leave the form undisposed.
            Assert.False(form.IsDisposed);
        }
        Until(() => Field<Control>(form, "tlpTable").Enabled);
    }

    private static T Field<T>(UpgradeForm form, string name)
    {
        return (T)typeof(UpgradeForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    private static void Set(UpgradeForm form, string field, object value)
    {
        typeof(UpgradeForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
    }

    private static void Until(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        // Waits up to 10 seconds, then asserts once more so a time-out fails the test.
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Assert.True(condition());
    }

    private static byte[] Bytes(int count)
    {
        byte[] data = new byte[count];
        // Seeded with count, so the same size gives the same bytes on every run.
        new Random(count).NextBytes(data);
        return data;
    }

    private string Write(string name, byte[] data)
    {
        string path = Path.Combine(this.work, name);
        File.WriteAllBytes(path, data);
        return path;
    }

    /// <summary>A zip of (entry name, bytes) pairs.</summary>
    private string Zip(string name, params object[] entries)
    {
        string path = Path.Combine(this.work, name);
        using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
        {
            // Entries must come as name and bytes pairs; an odd count makes entries[i + 1] throw.
            for (int i = 0; i < entries.Length; i += 2)
            {
                using (Stream stream = zip.CreateEntry((string)entries[i]).Open())
                {
                    byte[] data = (byte[])entries[i + 1];
                    stream.Write(data, 0, data.Length);
                }
            }
        }
        return path;
    }
}
