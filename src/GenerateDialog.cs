using System;
using System.Windows.Forms;

/// <summary>
/// Asks how many contacts of which kind RecordListControl generates: the count starts at, and
/// cannot go below, the number given to the constructor; the kinds are listed as EntryEditDialog
/// lists them, so the chosen index + 1 is the ComponentIndex.
/// </summary>
internal sealed class GenerateDialog : Form
{
    private readonly NumericUpDown countUpDown = new NumericUpDown();
    private readonly ComboBox kindComboBox = new ComboBox();

    public GenerateDialog(int minimumCount)
    {
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.StartPosition = FormStartPosition.CenterParent;
        this.MaximizeBox = this.MinimizeBox = false;
        this.ClientSize = new System.Drawing.Size(260, 110);
        this.countUpDown.SetBounds(12, 12, 236, 20);
        this.countUpDown.Minimum = minimumCount;
        this.countUpDown.Maximum = 1000;
        this.countUpDown.Value = minimumCount;
        this.kindComboBox.SetBounds(12, 42, 236, 20);
        this.kindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.kindComboBox.Items.AddRange(new object[] { ResourceStrings.GetText(3585), ResourceStrings.GetText(3586) });
        this.kindComboBox.SelectedIndex = 0;
        Button okButton = new Button { Text = ResourceStrings.GetText(6400), DialogResult = DialogResult.OK };
        Button cancelButton = new Button { Text = ResourceStrings.GetText(6401), DialogResult = DialogResult.Cancel };
        okButton.SetBounds(92, 76, 75, 23);
        cancelButton.SetBounds(173, 76, 75, 23);
        this.AcceptButton = okButton;
        this.CancelButton = cancelButton;
        this.Controls.AddRange(new Control[] { this.countUpDown, this.kindComboBox, okButton, cancelButton });
    }

    /// <summary>The number of contacts to generate.</summary>
    public int GetCount()
    {
        return (int)this.countUpDown.Value;
    }

    /// <summary>The kind of contact to generate.</summary>
    public ComponentIndex GetKind()
    {
        return (ComponentIndex)(this.kindComboBox.SelectedIndex + 1);
    }
}
