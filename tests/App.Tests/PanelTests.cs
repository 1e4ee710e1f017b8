using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The editors as the main window joins them: a channel, the contacts, the ID ranges and the option
/// page, each driven through its controls; then the rules they rest on.
/// </summary>
[Collection("Radio")]
public class PanelTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own window and freshly
    /// loaded file.
    /// </summary>
    private readonly AppHost window = new AppHost();
    private readonly Queue<Action<Form>> dialogs = new Queue<Action<Form>>();
    private readonly List<string> messages = new List<string>();
    /// <summary>
    /// A Windows Forms timer ticks on the UI thread's message loop. It therefore also fires inside
    /// modal dialogs and Application.DoEvents, which is how Answer reaches boxes the test itself is
    /// blocked on.
    /// </summary>
    private readonly Timer timer = new Timer { Interval = 50 };
    /// <summary>
    /// True while a queued step has been posted but has not started, so a second tick cannot hand
    /// the same dialog another step.
    /// </summary>
    private bool pending;

    /// <summary>Opens a file holding an analog, a digital and an SOS channel, a contact and an ID range.</summary>
    public PanelTests()
    {
        ProductInfo product = DeviceRegistry.GetFifteenthEntry();
        ChannelHost host = ChannelHost.Create(product, product.GetChannels()[0], product.GetBands()[0], true, null);
        ComponentHost parts = host.GetComponents();
        foreach (SignalMode mode in new[] { SignalMode.Analog, SignalMode.Digital, SignalMode.SOS })
        {
            IdGenerator channel = new IdGenerator();
            // Ids 1 to 3 in the order Analog, Digital, SOS. The tests index ChannelRecords() by
            // that order and reach the channels by these names in the navigation list.
            channel.SetId(parts.ChannelRecords().Count + 1);
            channel.SetName(mode.ToString());
            channel.SetMode(mode);
            channel.SetRxFrequency(430.5M);
            channel.SetTxFrequency(431.5M);
            parts.ChannelRecords().Add(channel);
        }
        ConfigBlock contact = parts.GetEntries().CreateEntry(ComponentIndex.First);
        contact.Name = "Team";
        parts.GetEntries().Add(contact);
        string path = Path.GetTempFileName();
        ProfileFile.Save(path, host, null);
        // The window is shown before loading so its controls have handles and can take focus in
        // Type.
        this.window.Show();
        Assert.True(this.window.LoadFile(path));
        File.Delete(path);
        // The timer is started only after the load, so dialogs during setup are not answered.
        this.timer.Tick += (s, e) => this.Answer();
        this.timer.Start();
    }

    public void Dispose()
    {
        this.timer.Dispose();
        this.window.Dispose();
        AppSession.Disconnect();
    }

    private ComponentHost Parts
    {
        get { return this.window.Host.GetComponents(); }
    }

    /// <summary>Chooses a navigation entry the way a click does and returns the panel shown.</summary>
    private Control Show(string entry)
    {
        // Single throws unless there is exactly one navigation list and one panel.
        ListBox navigation = this.window.Controls.OfType<ListBox>().Single();
        navigation.SelectedIndex = navigation.Items.IndexOf(entry);
        Application.DoEvents();
        return this.window.Controls.OfType<Panel>().Single().Controls[0];
    }

    private static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    private static void Call(object owner, string handler, object args)
    {
        owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new[] { owner, args });
    }

    /// <summary>Types into a box: focus (once the window has taken it), text, then focus leaves it.</summary>
    private static void Type(Control box, string text)
    {
        // Tries for up to about a second (100 × 10 ms). Focus then moves on, so the box's leave
        // and validation handlers run, and the band and step corrections checked below depend on
        // that.
        for (int i = 0; i < 100 && !box.Focused; i++)
        {
            box.FindForm().Activate();
            box.Focus();
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        box.Text = text;
        box.Parent.SelectNextControl(box, true, true, true, true);
        Application.DoEvents();
    }

    /// <summary>
    /// Keeps and closes a message box (OK to a question); hands another dialog the next queued step,
    /// run outside the timer so the timer still answers the boxes that step opens.
    /// </summary>
    private void Answer()
    {
        // The last open form other than the main window is the newest dialog.
        Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => !(f is AppHost));
        if (top == null || this.pending)
        {
            return;
        }
        // Forms carrying a private msgbox_text field are treated as message boxes. Their text is
        // recorded, and the accept button answers them.
        FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        if (text != null)
        {
            this.messages.Add((string)text.GetValue(top));
            ((Button)top.AcceptButton).PerformClick();
        }
        else if (this.dialogs.Count > 0)
        {
            Action<Form> step = this.dialogs.Dequeue();
            this.pending = true;
            // Posting the step lets this tick return first. A modal box opened by the step then
            // runs its own loop, where the timer answers it.
            top.BeginInvoke((Action)(() =>
            {
                this.pending = false;
                step(top);
            }));
        }
        else
        {
            // A dialog with no queued step is closed.
            top.Close();
        }
    }

    /// <summary>An EntryEditDialog step: name and number, then Save.</summary>
    private static Action<Form> Entry(string name, decimal number)
    {
        return form =>
        {
            Get<TextBox>(form, "nameTextBox").Text = name;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum.
            Get<NumericUpDown>(form, "numberUpDown").Value = number;
            Get<Button>(form, "saveButton").PerformClick();
        };
    }

    [Fact]
    public void ChannelEditsAreStoredOnLeavingAndShownOnReturn()
    {
        Control panel = Show("Analog");
        ComboBox rxTone = Get<ComboBox>(panel, "rxSubtoneComboBox");
        string tone = (string)rxTone.Items[3];
        Type(Get<TextBox>(panel, "rxFrequencyTextBox"), "432.5");
        Type(Get<TextBox>(panel, "txFrequencyTextBox"), "432.5");
        Type(rxTone, tone);
        Type(Get<TextBox>(panel, "offsetTextBox"), "5");
        // Applying the offset sets TX to RX plus offset: 432.5 + 5 = 437.5.
        Get<Button>(panel, "applyOffsetButton").PerformClick();
        panel = Show("Digital");
        IdGenerator analog = this.Parts.ChannelRecords()[0];
        // Only the RX tone was typed, yet both tones are expected to hold it.
        Assert.Equal(new object[] { 432.5M, 437.5M, tone, tone }, new object[] { analog.GetRxFrequency(), analog.GetTxFrequency(), analog.GetRxSubtone(), analog.GetTxSubtone() });

        ComboBox contact = Get<ComboBox>(panel, "contactComboBox");
        contact.SelectedIndex = contact.Items.Cast<KeyValuePair<int, string>>().ToList().FindIndex(p => p.Value == "Team");
        Get<NumericUpDown>(panel, "colorCodeUpDown").Value = 7;
        TextBox rx = Get<TextBox>(panel, "rxFrequencyTextBox");
        // The box keeps focus while its text changes, so switching panels alone must still store
        // the value.
        rx.Focus();
        rx.Text = "431.5";
        panel = Show("Analog");
        IdGenerator digital = this.Parts.ChannelRecords()[1];
        // RX typed equal to TX (431.5 from setup) moves TX one 0.00005 step up, to 431.50005.
        Assert.Equal(new object[] { 7, this.Parts.GetEntries().FindEntryByName("Team").Id, 431.5M, 431.50005M }, new object[] { digital.GetColorCode(), (ushort)digital.GetContact(), digital.GetRxFrequency(), digital.GetTxFrequency() });

        // Frequencies are shown with five decimals.
        Assert.Equal("437.50000", Get<TextBox>(panel, "txFrequencyTextBox").Text);
        Assert.Equal(tone, Get<ComboBox>(panel, "txSubtoneComboBox").Text);
        Get<ComboBox>(panel, "channelTypeComboBox").SelectedIndex = (int)SignalMode.Digital;
        Show("Contacts");
        // The type change is stored when the panel is left.
        Assert.Equal(SignalMode.Digital, analog.GetMode());
    }

    [Fact]
    public void AnSosChannelIsStoredAsItWasLoadedAsADigitalOne()
    {
        IdGenerator sos = this.Parts.ChannelRecords()[2];
        // The tone is set on the record directly. Showing and leaving the SOS panel must keep both
        // the SOS mode and that tone.
        string tone = Converter.ToDecimal(Converter.ParseCode("88.5"));
        sos.SetRxSubtone(tone);
        Show("SOS");
        Show("Contacts");
        Assert.Equal(new object[] { SignalMode.SOS, tone }, new object[] { sos.GetMode(), sos.GetRxSubtone() });
    }

    [Fact]
    public void ContactsAreAddedEditedDeletedAndGenerated()
    {
        Control panel = Show("Contacts");
        EntryCollection entries = this.Parts.GetEntries();
        int count = entries.Count;
        // A step that saves the dialog's defaults, adding one contact.
        this.dialogs.Enqueue(form => Get<Button>(form, "saveButton").PerformClick());
        Get<Button>(panel, "buttonAdd").PerformClick();
        Assert.Equal(++count, entries.Count);
        this.dialogs.Enqueue(Entry("Base", 900));
        Get<Button>(panel, "buttonAdd").PerformClick();
        // The low 24 bits of Address hold the number typed in the dialog.
        Assert.Equal(900u, entries.FindEntryByName("Base").Address & 0xFFFFFF);

        DataGridView grid = Get<DataGridView>(panel, "dataGridNodes");
        int row = grid.Rows.Cast<DataGridViewRow>().First(r => ((ConfigBlock)r.DataBoundItem).Name == "Base").Index;
        this.dialogs.Enqueue(Entry("Depot", 900));
        // Keeping number 900 while renaming is accepted because the entry is left out of its own
        // duplicate check. The count stays the same.
        Call(panel, "dataGridNodes_CellDoubleClick", new DataGridViewCellEventArgs(1, row));
        Assert.NotNull(entries.FindEntryByName("Depot"));
        Assert.Equal(count + 1, entries.Count);

        grid.CurrentCell = grid.Rows[row].Cells[1];
        Call(panel, "dataGridNodes_CellClick", new DataGridViewCellEventArgs(0, row));
        Get<Button>(panel, "buttonDel").PerformClick();
        Assert.Null(entries.FindEntryByName("Depot"));
        // The only box shown is the delete question, and Answer confirms it with OK.
        Assert.Equal(new[] { ResourceStrings.Get(6149) }, this.messages);
        grid.Refresh();
        // Grid rows are expected in the collection's order.
        Assert.Equal(entries.Cast<ConfigBlock>().Select(e => (object)e.Name), grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));

        this.dialogs.Enqueue(form =>
        {
            Get<NumericUpDown>(form, "countUpDown").Value = 3;
            Get<ComboBox>(form, "kindComboBox").SelectedIndex = 1;
            ((Button)form.AcceptButton).PerformClick();
        });
        Get<Button>(panel, "buttonMove").PerformClick();
        Assert.Equal(count + 3, entries.Count);
        Assert.Equal(count + 3, grid.Rows.Count);
        // The three generated contacts get three different names.
        Assert.Equal(3, entries.Cast<ConfigBlock>().Skip(count).Select(e => e.Name).Distinct().Count());
    }

    [Fact]
    public void EntryDialogRefusesEmptyAndDuplicateNamesAndAUsedNumber()
    {
        Control panel = Show("Contacts");
        ConfigBlock team = this.Parts.GetEntries().FindEntryByName("Team");
        // A refused save leaves the dialog open behind a message box, so the next step runs in the
        // same dialog. The last step cancels it.
        this.dialogs.Enqueue(Entry(" ", 900));
        this.dialogs.Enqueue(Entry("Team", 900));
        // Masking with 0xFFFFFF gives Team's own number, which must be refused for another entry.
        this.dialogs.Enqueue(Entry("Other", team.Address & 0xFFFFFF));
        this.dialogs.Enqueue(form => form.CancelButton.PerformClick());
        int count = this.Parts.GetEntries().Count;
        Get<Button>(panel, "buttonAdd").PerformClick();
        Assert.Equal(new[] { ResourceStrings.Get(6146), ResourceStrings.Get(6147), ResourceStrings.Get(6148) }, this.messages);
        Assert.Equal(count, this.Parts.GetEntries().Count);
    }

    /// <summary>Edits one cell of the ID range grid as a user does, on the grid as painted.</summary>
    private static void EditCell(DataGridView grid, int row, string column, string text)
    {
        // Refresh paints the rows so that the cell can enter edit mode.
        grid.Refresh();
        grid.CurrentCell = grid.Rows[row].Cells[column];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        grid.EndEdit();
    }

    [Fact]
    public void IdRangesAreAddedDeletedAndEditedWithinTheirLimits()
    {
        Control panel = Show("ID ranges");
        ItemCollection ranges = this.Parts.Records();
        DataGridView grid = Get<DataGridView>(panel, "dgvDecoderList");
        Button add = Get<Button>(panel, "btnAdd");
        Button delete = Get<Button>(panel, "btnDel");
        // The add button turns off at capacity, and the delete button turns off with one range
        // left.
        while (add.Enabled)
        {
            add.PerformClick();
        }
        Assert.Equal(this.Parts.GetRecordCapacity(), ranges.Count);
        // A current cell must be set before delete acts on a row.
        grid.CurrentCell = grid.Rows[ranges.Count - 1].Cells["TransCodeColumn"];
        while (delete.Enabled)
        {
            delete.PerformClick();
        }
        ChannelRecord range = (ChannelRecord)Assert.Single(ranges);

        EditCell(grid, 0, "RecvCodeColumn", "200");
        EditCell(grid, 0, "TransCodeColumn", "100");
        // The first two edits stick. The values 0, 16776416 and 300 are each expected to be
        // refused, leaving 100 and 200.
        EditCell(grid, 0, "TransCodeColumn", "0");
        EditCell(grid, 0, "RecvCodeColumn", "16776416");
        EditCell(grid, 0, "TransCodeColumn", "300");
        Assert.Equal(new uint[] { 100, 200 }, new[] { range.Start, range.Stop });
    }

    [Fact]
    public void OptionPageStoresItsValuesOnLeavingAndShowsThemOnReturn()
    {
        Control panel = Show("Options");
        Get<CheckBox>(panel, "chkEnable").Checked = true;
        Get<ComboBox>(panel, "cbxMode").SelectedIndex = 2;
        ComboBox zone = Get<ComboBox>(panel, "cbxZone");
        zone.SelectedIndex = zone.Items.Count - 1;
        // Values are stored when the page is left.
        Show("Contacts");
        ChannelSink sink = this.Parts.Channels();
        Assert.Equal(new object[] { true, 2 }, new object[] { sink.IsEnabled(), sink.GetMode() });
        panel = Show("Options");
        Assert.True(Get<CheckBox>(panel, "chkEnable").Checked);
        Assert.Equal(2, Get<ComboBox>(panel, "cbxMode").SelectedIndex);
        Assert.Equal(zone.Items.Count - 1, Get<ComboBox>(panel, "cbxZone").SelectedIndex);
    }

    [Fact]
    public void ChannelFrequenciesAreBroughtIntoTheBandOntoTheStepAndApart()
    {
        Control panel = Show("Analog");
        BandLimits band = this.window.Host.GetProject().GetRadioModel().GetBandLimits();
        TextBox rx = Get<TextBox>(panel, "rxFrequencyTextBox");
        TextBox tx = Get<TextBox>(panel, "txFrequencyTextBox");
        TextBox offset = Get<TextBox>(panel, "offsetTextBox");
        // Input beyond the band is clamped to its nearest limit.
        Type(rx, "99999");
        Assert.Equal(band.MaxFrequency(), decimal.Parse(rx.Text));
        Type(rx, "1");
        Assert.Equal(band.MinFrequency(), decimal.Parse(rx.Text));
        // Extra digits are dropped onto the 0.00005 step (430.123456 becomes 430.12345, not
        // rounded up).
        Type(rx, "430.123456");
        Assert.Equal("430.12345", rx.Text);
        // A TX equal to RX is pushed one step up.
        Type(tx, "430.12345");
        Assert.Equal("430.12350", tx.Text);
        Type(offset, "99999");
        // An offset is limited so that RX plus offset stays within the band, and 0 becomes 1.
        Assert.Equal(band.MaxFrequency() - 430.12345M, decimal.Parse(offset.Text));
        Type(offset, "0");
        Assert.Equal(1M, decimal.Parse(offset.Text));
    }
}
