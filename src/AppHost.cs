using System;
using System.Windows.Forms;

/// <summary>
/// The main window: a menu, a navigation list on the left, one panel on the right and a status label.
/// </summary>
internal class AppHost : Form
{
    private readonly MenuStrip menu = new MenuStrip();
    private readonly ListBox navigation = new ListBox();
    private readonly Panel panelArea = new Panel();
    private readonly StatusStrip statusStrip = new StatusStrip();
    private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();

    public AppHost()
    {
        Width = 1000;
        Height = 700;
        ToolStripMenuItem file = new ToolStripMenuItem("File");
        file.DropDownItems.Add(new ToolStripMenuItem("Exit", null, (s, e) => Close()));
        menu.Items.Add(file);
        navigation.Dock = DockStyle.Left;
        navigation.Width = 200;
        panelArea.Dock = DockStyle.Fill;
        panelArea.AutoScroll = true;
        statusStrip.Items.Add(statusLabel);
        Controls.Add(panelArea);
        Controls.Add(navigation);
        Controls.Add(statusStrip);
        Controls.Add(menu);
        MainMenuStrip = menu;
        AppSession.Subscribe(OnConnectionChanged);
        AppSession.ConnectUsb(OnConnectionChanged);
    }

    /// <summary>Shows the link state in the status label, as the radio dialogs word it.</summary>
    private void OnConnectionChanged(InterfaceType type, bool connected)
    {
        statusLabel.Text = connected ? ResourceStrings.Get(6181) : ResourceStrings.Get(6182);
    }

    /// <summary>Starts the program: visual styles, then the main window until it closes.</summary>
    public static void agz()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new AppHost());
    }
}
