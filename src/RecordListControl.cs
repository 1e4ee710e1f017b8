/*
 * Shows the entries of the channel host's component list in a grid and lets the user check, add,
 * bulk-generate, edit and delete them. No column names a data property, so the paint handler fills
 * name, type and number from each row's ConfigBlock, and column 0 holds the check state as the
 * strings "True" and "False". Each action ends by calling buttonGroup_SelectedIndexChanged, which
 * rebinds through RefreshGrid and then brings the select-all box and the delete button in line
 * with the check count. The enableCheckAll flag is cleared around those updates so the select-all
 * handler doesn't overwrite every row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class RecordListControl : UserControl
{
    /// <summary>
    /// Reread from ParentForm in Load and in RefreshGrid. A null value makes both return early.
    /// </summary>
    private Form parentForm;
    private int recordType;
    private readonly ChannelHost channelHost;
    private int number;
    /// <summary>
    /// Cleared while code sets checkBox_haveAll, so its CheckedChanged handler returns at once
    /// instead of writing to every row.
    /// </summary>
    private bool enableCheckAll;

    /// <summary>
    /// The ref only affects the call. The field keeps the reference passed in, so later reassigning
    /// the caller's variable doesn't reach this control. Any exception during setup is swallowed.
    /// </summary>
    public RecordListControl(ref ChannelHost host)
    {
        enableCheckAll = true;
        try
        {
            InitializeComponent();
            channelHost = host;
            // The combo box gets two entries, but its handler ignores which one is chosen and only
            // refreshes.
            buttonGroup.Items.AddRange(new object[] { ResourceStrings.GetString(3599), ResourceStrings.GetString(3600) });
            buttonDel.Enabled = false;
        }
        catch
        {
        }
    }

    private void RecordListControl_Load(object sender, EventArgs e)
    {
        try
        {
            // Without a parent form, the handler returns before registering for reloads, so the
            // grid fills only when RefreshGrid is later called with a parent present.
            parentForm = this.ParentForm;
            if (parentForm == null)
            {
                return;
            }
            ApplyTexts();
            // Moving from no selection to index 0 raises SelectedIndexChanged, which performs the
            // first refresh. The reload callback is registered only after that.
            buttonGroup.SelectedIndex = 0;
            channelHost.GetComponents().RegisterReload(new MethodInvoker(OnDataChanged));
        }
        catch
        {
        }
    }

    /// <summary>
    /// 设置列标题
    /// </summary>
    private void ApplyTexts()
    {
        this.name.HeaderText = ResourceStrings.GetString(7683);
        this.type.HeaderText = ResourceStrings.GetString(3584);
        this.verify.HeaderText = ResourceStrings.GetString(7682);
    }

    private void OnDataChanged()
    {
        RefreshGrid();
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void RefreshGrid()
    {
        parentForm = this.ParentForm;
        if (parentForm == null)
        {
            return;
        }
        try
        {
            var componentHost = channelHost.GetComponents();
            var records = componentHost.GetEntries();
            if (records.Count > 0)
            {
                // Clearing the source makes the grid rebuild its rows, so the unbound check values
                // in column 0 start empty again after every refresh.
                dataGridNodes.DataSource = null;
                dataGridNodes.AutoGenerateColumns = false;
                // The list raises no change events, so the window's position for it may still
                // point at a removed row; refreshing brings it back into the list before binding.
                ((CurrencyManager)dataGridNodes.BindingContext[records]).Refresh();
                dataGridNodes.DataSource = records;
                // Add and generate are both disabled once the count reaches the host's capacity,
                // for example 8 entries with a capacity of 8.
                if (records.Count >= componentHost.GetEntryCapacity())
                {
                    buttonAdd.Enabled = false;
                    buttonMove.Enabled = false;
                }
                else
                {
                    buttonAdd.Enabled = true;
                    buttonMove.Enabled = true;
                }
            }
            else
            {
                // With no entries, only the add button is re-enabled. buttonMove keeps whatever
                // state the last refresh gave it.
                dataGridNodes.DataSource = null;
                buttonAdd.Enabled = true;
            }
        }
        catch
        {
        }
    }

    private void dataGridNodes_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
    {
        // Row numbers are 1-based, so row index 0 shows "1", drawn right-aligned in the row header
        // with 4 pixels trimmed from its width.
        Rectangle bounds = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dataGridNodes.RowHeadersWidth - 4, e.RowBounds.Height);
        TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dataGridNodes.RowHeadersDefaultCellStyle.Font, bounds, dataGridNodes.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

        DataGridViewRow row = dataGridNodes.Rows[e.RowIndex];
        // The cast expects every bound item to be a ConfigBlock, and this handler has no try
        // block.
        ConfigBlock block = (ConfigBlock)row.DataBoundItem;
        ShowValue(row.Cells[1], block.Name);
        // recordType and number receive the split parts of Address. They only hold the values of
        // the last painted row.
        PackingUtils.SplitBytes(block.Address, ref recordType, ref number);
        ShowValue(row.Cells[2], GetTypeText(recordType));
        ShowValue(row.Cells[3], number.ToString());
    }

    /// <summary>
    /// Writes a cell only when its value differs: under Mono every write repaints the row, so an
    /// unconditional write from the paint handler repaints without end and starves the window.
    /// </summary>
    private static void ShowValue(DataGridViewCell cell, object value)
    {
        if (!Equals(cell.Value, value))
        {
            cell.Value = value;
        }
    }

    /// <summary>
    /// Only kinds 1, 2 and 3 have a label. Any other value split from the address gives an empty
    /// cell.
    /// </summary>
    private string GetTypeText(int kind)
    {
        string text = string.Empty;
        switch (kind)
        {
            case 1:
                text = ResourceStrings.GetString(3585);
                break;
            case 2:
                text = ResourceStrings.GetString(3586);
                break;
            case 3:
                text = ResourceStrings.GetString(3587);
                break;
        }
        return text;
    }

    /// <summary>
    /// Any click, including a header click with row -1 or a click outside column 0, still resyncs
    /// the select-all box and the delete button. Example: with 3 rows, checking the third sets
    /// select-all once the count reaches 3. Unchecking one then clears select-all while delete
    /// stays enabled.
    /// </summary>
    private void dataGridNodes_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex >= 0 && e.ColumnIndex == 0)
        {
            DataGridViewCell cell = dataGridNodes.Rows[e.RowIndex].Cells[0];
            if (cell.Value == null || cell.Value.ToString() == "False")
            {
                cell.Value = "True";
            }
            else
            {
                cell.Value = "False";
            }
        }
        if (CountChecked() == 0)
        {
            enableCheckAll = false;
            checkBox_haveAll.Checked = false;
            buttonDel.Enabled = false;
            enableCheckAll = true;
            return;
        }
        enableCheckAll = false;
        checkBox_haveAll.Checked = CountChecked() == dataGridNodes.Rows.Count;
        buttonDel.Enabled = true;
        enableCheckAll = true;
    }

    private int CountChecked()
    {
        int count = 0;
        for (int i = 0; i < dataGridNodes.Rows.Count; i++)
        {
            object value = dataGridNodes.Rows[i].Cells[0].Value;
            if (value != null && value.ToString() == "True")
            {
                count++;
            }
        }
        return count;
    }

    private void buttonAdd_Click(object sender, EventArgs e)
    {
        try
        {
            // The new analog entry goes straight to the editor with true as the third argument,
            // where a double-click passes false. Unlike the generate handler, this code doesn't
            // call Add itself.
            ConfigBlock block = channelHost.GetComponents().GetEntries().CreateEntry(ComponentIndex.Analog);
            EntryEditDialog dialog = new EntryEditDialog(block, channelHost, true);
            dialog.ShowDialog();
            buttonGroup_SelectedIndexChanged(null, null);
        }
        catch
        {
        }
    }

    private void buttonDel_Click(object sender, EventArgs e)
    {
        try
        {
            string message = ResourceStrings.GetString(6149);
            // Checking every row selects a different confirmation text.
            if (CountChecked() == dataGridNodes.Rows.Count)
            {
                message = ResourceStrings.GetString(6237);
            }
            if (JALBETIX_Common.JALBETIX_MessageBox.OKCancelMessage(this.ParentForm, message) == DialogResult.OK)
            {
                IList<ushort> ids = new List<ushort>();
                for (int i = 0; i < dataGridNodes.Rows.Count; i++)
                {
                    object value = dataGridNodes.Rows[i].Cells[0].Value;
                    if (value != null && value.ToString() == "True")
                    {
                        ConfigBlock block = (ConfigBlock)dataGridNodes.Rows[i].DataBoundItem;
                        ids.Add(block.Id);
                    }
                }
                if (ids.Count > 0)
                {
                    // When every row is checked, the first id is dropped, so one entry is always
                    // kept. For example, with 4 rows all checked, 3 are removed and the first row
                    // stays.
                    if (ids.Count == dataGridNodes.Rows.Count)
                    {
                        ids.RemoveAt(0);
                    }
                    for (int i = 0; i < ids.Count; i++)
                    {
                        channelHost.GetComponents().GetEntries().RemoveById(ids[i]);
                    }
                }
                buttonGroup_SelectedIndexChanged(null, null);
            }
        }
        catch
        {
        }
    }

    private void dataGridNodes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        try
        {
            // Any data cell opens the editor, including a cell in the check column.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                ConfigBlock block = (ConfigBlock)dataGridNodes.Rows[e.RowIndex].DataBoundItem;
                EntryEditDialog dialog = new EntryEditDialog(block, channelHost, false);
                dialog.ShowDialog();
                buttonGroup_SelectedIndexChanged(null, null);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Ignores the selected index and both arguments. This is why other handlers call it with nulls
    /// as a shared refresh-and-resync step.
    /// </summary>
    private void buttonGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshGrid();
        if (CountChecked() == 0)
        {
            enableCheckAll = false;
            checkBox_haveAll.Checked = false;
            buttonDel.Enabled = false;
            enableCheckAll = true;
            return;
        }
        enableCheckAll = false;
        checkBox_haveAll.Checked = CountChecked() == dataGridNodes.Rows.Count;
        buttonDel.Enabled = true;
        enableCheckAll = true;
    }

    /// <summary>
    /// The dialog's count is used as given for the loop. Capacity is only looked at afterwards by
    /// RefreshGrid, which then disables this button when the list is full.
    /// </summary>
    private void buttonMove_Click(object sender, EventArgs e)
    {
        GenerateDialog dialog = new GenerateDialog(1);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            int count = dialog.GetCount();
            var records = channelHost.GetComponents().GetEntries();
            // Any kind other than Analog produces Digital entries.
            if (dialog.GetKind() == ComponentIndex.Analog)
            {
                for (int i = 0; i < count; i++)
                {
                    records.Add(records.CreateEntry(ComponentIndex.Analog));
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    records.Add(records.CreateEntry(ComponentIndex.Digital));
                }
            }
            buttonGroup_SelectedIndexChanged(null, null);
        }
    }

    private void checkBox_haveAll_CheckedChanged(object sender, EventArgs e)
    {
        if (!enableCheckAll)
        {
            return;
        }
        // Every row gets the same string. Delete is then enabled only if some row ends up checked,
        // so it stays disabled when the grid is empty.
        string value = checkBox_haveAll.Checked ? "True" : "False";
        for (int i = 0; i < dataGridNodes.Rows.Count; i++)
        {
            dataGridNodes.Rows[i].Cells[0].Value = value;
        }
        buttonDel.Enabled = CountChecked() != 0;
    }
}
