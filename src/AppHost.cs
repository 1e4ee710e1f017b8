using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using JALBETIX.TR8500.Properties;

/// <summary>
/// The main window: a menu, a navigation list on the left (one entry per channel, then contacts, ID
/// ranges and the option page), the chosen entry's panel on the right and a status label. It holds
/// the host being edited, its product and the profile items that travel with it in a file.
/// </summary>
internal class AppHost : Form
{
    private readonly MenuStrip menu = new MenuStrip();
    private readonly ListBox navigation = new ListBox();
    private readonly Panel panelArea = new Panel();
    private readonly StatusStrip statusStrip = new StatusStrip();
    private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
    private readonly BackgroundWorker worker = new BackgroundWorker();
    private ChannelHost host;
    private ProductInfo product;
    private IList<Packet> items = new List<Packet>();

    public AppHost()
    {
        Width = 1000;
        Height = 700;
        ToolStripMenuItem file = new ToolStripMenuItem("File");
        file.DropDownItems.Add(new ToolStripMenuItem("New", null, (s, e) => NewHost()));
        file.DropDownItems.Add(new ToolStripMenuItem("Open", null, (s, e) => OpenFile()));
        file.DropDownItems.Add(new ToolStripMenuItem("Save", null, (s, e) => SaveFile()));
        file.DropDownItems.Add(new ToolStripMenuItem("Exit", null, (s, e) => Close()));
        ToolStripMenuItem radio = new ToolStripMenuItem("Radio");
        radio.DropDownItems.Add(new ToolStripMenuItem("Read", null, (s, e) => ReadRadio()));
        radio.DropDownItems.Add(new ToolStripMenuItem("Write", null, (s, e) => WriteRadio()));
        ToolStripMenuItem tools = new ToolStripMenuItem("Tools");
        tools.DropDownItems.Add(new ToolStripMenuItem("Device check", null, (s, e) => new DeviceCheckForm().ShowDialog(this)));
        tools.DropDownItems.Add(new ToolStripMenuItem("Change password", null, (s, e) => new WriteProgressForm().ShowDialog(this)));
        tools.DropDownItems.Add(new ToolStripMenuItem("Firmware upgrade", null, (s, e) => Upgrade()));
        menu.Items.AddRange(new ToolStripItem[] { file, radio, tools });
        navigation.Dock = DockStyle.Left;
        navigation.Width = 200;
        navigation.SelectedIndexChanged += (s, e) => ShowPanel();
        panelArea.Dock = DockStyle.Fill;
        panelArea.AutoScroll = true;
        statusStrip.Items.Add(statusLabel);
        Controls.Add(panelArea);
        Controls.Add(navigation);
        Controls.Add(statusStrip);
        Controls.Add(menu);
        MainMenuStrip = menu;
        worker.DoWork += (s, e) => e.Result = ((Func<bool>)e.Argument)();
        NewHost();
        AppSession.Subscribe(OnConnectionChanged);
        AppSession.ConnectUsb(OnConnectionChanged);
    }

    /// <summary>The host being edited.</summary>
    internal ChannelHost Host
    {
        get { return host; }
    }

    /// <summary>Shows the link state in the status label, as the radio dialogs word it.</summary>
    private void OnConnectionChanged(InterfaceType type, bool connected)
    {
        statusLabel.Text = connected ? ResourceStrings.Get(6181) : ResourceStrings.Get(6182);
    }

    /// <summary>A new host for the remembered model, with the remembered band.</summary>
    internal void NewHost()
    {
        ProductInfo chosen = DeviceRegistry.GetSortedActiveEntries()[Settings.Default.LastModel];
        SetHost(ChannelHost.Create(chosen, chosen.GetChannels()[0], chosen.GetBands()[Settings.Default.LastRange], true, null), new List<Packet>());
    }

    /// <summary>Takes a new host: the panels are rebuilt for it, and its views are told to reload.</summary>
    private void SetHost(ChannelHost newHost, IList<Packet> newItems)
    {
        host = newHost;
        items = newItems;
        product = host.Context().Device().Product();
        Text = product.ProductName;
        panelArea.Controls.Clear();
        navigation.Items.Clear();
        foreach (IdGenerator channel in host.GetComponents().ChannelRecords())
        {
            navigation.Items.Add(channel.GetName() ?? string.Empty);
        }
        navigation.Items.AddRange(new object[] { "Contacts", "ID ranges", "Options" });
        host.GetComponents().SetRefreshPending(true);
    }

    /// <summary>Stores the shown panel's edits, then shows the panel of the chosen entry.</summary>
    private void ShowPanel()
    {
        ValidateChildren();
        foreach (Control old in panelArea.Controls)
        {
            old.Dispose();
        }
        panelArea.Controls.Clear();
        List<IdGenerator> channels = host.GetComponents().ChannelRecords();
        int index = navigation.SelectedIndex;
        Control panel;
        if (index < 0)
        {
            return;
        }
        else if (index < channels.Count)
        {
            ChannelSettingsPanel channelPanel = new ChannelSettingsPanel(channels[index].GetMode(), ref host);
            panelArea.Controls.Add(channelPanel);
            channelPanel.ApplyRadioSettings(channels[index]);
            return;
        }
        else if (index == channels.Count)
        {
            panel = new RecordListControl(ref host);
        }
        else if (index == channels.Count + 1)
        {
            panel = new ChannelListControl(ref host);
        }
        else
        {
            panel = new TimeZonePanel(ref host);
        }
        panel.Dock = DockStyle.Fill;
        panelArea.Controls.Add(panel);
    }

    /// <summary>Loads a file into a new host; a file that is not one leaves the host as it was.</summary>
    internal bool LoadFile(string path)
    {
        try
        {
            IList<Packet> loaded;
            ChannelHost loadedHost = ProfileFile.Load(path, out loaded);
            SetHost(loadedHost, loaded);
            return true;
        }
        catch (Exception ex)
        {
            Logger.Write(ex.ToString());
            return false;
        }
    }

    internal void SaveTo(string path)
    {
        ValidateChildren();
        ProfileFile.Save(path, host, items);
    }

    private void OpenFile()
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                LoadFile(dialog.FileName);
            }
        }
    }

    private void SaveFile()
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                SaveTo(dialog.FileName);
            }
        }
    }

    /// <summary>Reads the radio into a file in the background, then opens that file.</summary>
    internal void ReadRadio()
    {
        string path = Path.GetTempFileName();
        RunInBackground(() => DeviceProtocol.DownloadProfile(this, worker, string.Empty, path, product), path, true);
    }

    /// <summary>Saves the host to a file, then writes that file to the radio in the background; no link, no write.</summary>
    internal void WriteRadio()
    {
        if (!DeviceCheck.EnsureConnected(this, true))
        {
            return;
        }
        string path = Path.GetTempFileName();
        SaveTo(path);
        RunInBackground(() => DeviceProtocol.UploadProfile(this, worker, string.Empty, path, product), path, false);
    }

    /// <summary>
    /// Runs radio work on the worker with its file; back on this window's thread the file is opened
    /// when asked and the work succeeded, then deleted.
    /// </summary>
    private void RunInBackground(Func<bool> work, string path, bool open)
    {
        if (worker.IsBusy)
        {
            File.Delete(path);
            return;
        }
        RunWorkerCompletedEventHandler completed = null;
        completed = (s, e) =>
        {
            worker.RunWorkerCompleted -= completed;
            if (e.Error != null)
            {
                Logger.Write(e.Error.ToString());
            }
            else if ((bool)e.Result && open)
            {
                LoadFile(path);
            }
            File.Delete(path);
        };
        worker.RunWorkerCompleted += completed;
        worker.RunWorkerAsync(work);
    }

    /// <summary>The upgrade form closes the link when it closes, so the window connects again.</summary>
    private void Upgrade()
    {
        new UpgradeForm(product, product.Description).ShowDialog(this);
        AppSession.ConnectUsb(OnConnectionChanged);
    }

    /// <summary>Starts the program: visual styles, then the main window until it closes.</summary>
    public static void Run()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new AppHost());
    }
}
