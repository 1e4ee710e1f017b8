/*
 * Supplies predicate base classes whose virtual checks all return false until a subclass overrides
 * them, a logging stub that only exists in DEBUG builds, a plain position-and-visibility holder,
 * and a dialog that edits one entry. The dialog runs in a fixed order: on Load it sets its texts,
 * fills the type list, then loads the entry. It splits the entry's Address into a 1-based type and
 * a number and shows them in a combo box and an up-down. On Save it validates, packs type and
 * number back into the Address, and stores the entry in the host's entry collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using JALBETIX_Common;
using JALBETIX.Windows.Forms;

public class StatusBase
{
    /// <summary>
    /// Each predicate here reports false by default, so a plain StatusBase is never ready, busy, in
    /// error or locked.
    /// </summary>
    public virtual bool IsReady()
    {
        return false;
    }
    public virtual bool IsBusy()
    {
        return false;
    }
    public virtual bool HasErrors()
    {
        return false;
    }
    public virtual bool IsLocked()
    {
        return false;
    }
}

internal sealed class DebugLog
{
    /// <summary>
    /// Because of the Conditional attribute, calls to this method, and the evaluation of their
    /// arguments, are removed from builds that do not define DEBUG.
    /// </summary>
    [Conditional("DEBUG")]
    public static void WriteDebug(string message) {}
}

public sealed class Placement
{
    private int left;
    private int top;
    private bool visible;

    /// <summary>
    /// Goes through the setters, so a new instance starts at left 0, top 0 and hidden.
    /// </summary>
    public Placement()
    {
        SetLeft(0);
        SetTop(0);
        SetVisible(false);
    }
    public int GetLeft()
    {
        return left;
    }
    public void SetLeft(int value)
    {
        left = value;
    }
    public int GetTop()
    {
        return top;
    }
    public void SetTop(int value)
    {
        top = value;
    }
    public bool IsVisible()
    {
        return visible;
    }
    public void SetVisible(bool value)
    {
        visible = value;
    }
}

public class AccessPolicy
{
    public virtual bool CanOpen()
    {
        return false;
    }
    public virtual bool CanClose()
    {
        return false;
    }
    /// <summary>
    /// Short-circuits on the first of the five checks that is true; only when all five are false
    /// does HasPendingChanges decide. With no overrides the result is false. IsSuspended and the
    /// predicates after it do not feed this result.
    /// </summary>
    public virtual bool ShouldBlock()
    {
        if (IsExpired() || IsLocked() || IsHidden() || IsReadOnly() || IsDisabled())
        {
            return true;
        }
        return HasPendingChanges();
    }
    public virtual bool IsExpired()
    {
        return false;
    }
    public virtual bool IsLocked()
    {
        return false;
    }
    public virtual bool IsHidden()
    {
        return false;
    }
    public virtual bool IsReadOnly()
    {
        return false;
    }
    public virtual bool IsDisabled()
    {
        return false;
    }
    public virtual bool HasPendingChanges()
    {
        return false;
    }
    public virtual bool IsSuspended()
    {
        return false;
    }
    public virtual bool IsArchived()
    {
        return false;
    }
    public virtual bool IsDeleted()
    {
        return false;
    }
    public virtual bool IsPinned()
    {
        return false;
    }
    public virtual bool IsShared()
    {
        return false;
    }
    public virtual bool IsFrozen()
    {
        return false;
    }
    public virtual bool IsTrial()
    {
        return false;
    }
}

/// <summary>
/// Dialog for adding or editing one entry. The entry's Address carries the type and the number
/// together.
/// </summary>
public sealed class EntryEditDialog : Form
{
    private ConfigBlock entry;
    /// <summary>
    /// Set while the code itself changes controls, so the SelectedIndexChanged handler does not
    /// react to those changes.
    /// </summary>
    private bool updating;
    private readonly ChannelHost host;
    /// <summary>
    /// The type and number split from an Address. LoadEntry sets them and OnTypeChanged overwrites
    /// them, and CheckNumber reverts the controls to them.
    /// </summary>
    private int entryType;
    private int entryNumber;
    private readonly bool typeEditable;
    private IContainer components;
    private TableLayoutPanel tablePanel;
    private Label typeLabel;
    private Label numberLabel;
    private ComboBox typeComboBox;
    private Label nameLabel;
    private TextBox nameTextBox;
    private ExNumericUpDown numberUpDown;
    private Button saveButton;
    private Button cancelButton;

    public EntryEditDialog(ConfigBlock block, ChannelHost channelHost, bool editable)
    {
        InitializeComponent();
        typeEditable = editable;
        entry = block;
        host = channelHost;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        ApplyTexts();
        FillTypeList();
        LoadEntry(entry);
    }
    private void ApplyTexts()
    {
        Text = ResourceStrings.GetText(7680);
        nameLabel.Text = ResourceStrings.GetText(7683);
        typeLabel.Text = ResourceStrings.GetText(3584);
        numberLabel.Text = ResourceStrings.GetText(7682);
        saveButton.Text = ResourceStrings.GetText(6400);
        cancelButton.Text = ResourceStrings.GetText(6401);
    }
    private void FillTypeList()
    {
        typeComboBox.Items.Clear();
        // When the collection reports a match for this host and the type is editable, only the
        // first two types are offered, so the third cannot be chosen.
        if (host.GetComponents().GetEntries().HasMatchKind(host) && typeEditable)
        {
            typeComboBox.Items.AddRange(new object[2]
            {
                ResourceStrings.GetText(3585),
                ResourceStrings.GetText(3586)
            });
        }
        else
        {
            typeComboBox.Items.AddRange(new object[3]
            {
                ResourceStrings.GetText(3585),
                ResourceStrings.GetText(3586),
                ResourceStrings.GetText(3587)
            });
        }
    }
    /// <summary>
    /// The updating flag keeps the SelectedIndex assignment below from running OnTypeChanged early;
    /// any exception is swallowed and the flag is still cleared. The explicit OnTypeChanged call at
    /// the end then runs fully, and when the type is editable it replaces the loaded name and
    /// number with those of a fresh entry of that type.
    /// </summary>
    public void LoadEntry(ConfigBlock value)
    {
        updating = true;
        try
        {
            entry = value;
            // The Address is split into a 1-based type and a number.
            PackingUtils.SplitBytes(entry.Address, ref entryType, ref entryNumber);
            // Type 2 gives index 1. A type past the end of the list throws, the empty catch skips
            // the remaining assignments, and the controls keep their previous state.
            typeComboBox.SelectedIndex = entryType - 1;
            // The third type disables the number and widens its maximum so any stored number fits.
            if (typeComboBox.SelectedIndex == 2)
            {
                numberUpDown.Enabled = false;
                numberUpDown.Maximum = new decimal(16777215);
            }
            else
            {
                numberUpDown.Enabled = true;
                numberUpDown.Maximum = new decimal(16776415);
            }
            numberUpDown.Value = new decimal(entryNumber);
            nameTextBox.Text = entry.Name;
            typeComboBox.Enabled = typeEditable;
        }
        catch
        {
        }
        updating = false;
        OnTypeChanged(typeComboBox, null);
    }
    private void OnTypeChanged(object sender, EventArgs e)
    {
        if (updating)
        {
            return;
        }
        updating = true;
        if (!typeEditable)
        {
            return;
        }
        try
        {
            if (typeComboBox.SelectedIndex == 2)
            {
                nameTextBox.Text = ResourceStrings.GetText(3587);
                numberUpDown.Enabled = false;
                numberUpDown.Maximum = new decimal(16777215);
                numberUpDown.Value = new decimal(16777215);
            }
            else
            {
                numberUpDown.Maximum = new decimal(16776415);
                // ComponentIndex is 1-based, so the selected index is shifted up by one.
                ConfigBlock created = host.GetComponents().GetEntries().CreateEntry((ComponentIndex)(typeComboBox.SelectedIndex + 1));
                PackingUtils.SplitBytes(created.Address, ref entryType, ref entryNumber);
                numberUpDown.Value = new decimal(entryNumber);
                nameTextBox.Text = created.Name;
                numberUpDown.Enabled = true;
            }
        }
        catch
        {
        }
        updating = false;
    }
    private void OnSaveClick(object sender, EventArgs e)
    {
        if (!TrySave())
        {
            return;
        }
        Close();
    }
    private bool TrySave()
    {
        try
        {
            // Checks run in order: blank name, a name already used by another Index, then a number
            // clash. The first failure shows a message, focuses its control, and keeps the dialog
            // open.
            if (nameTextBox.Text.Trim() == string.Empty)
            {
                JALBETIX_MessageBox.ErrorMessage(this, ResourceStrings.GetText(6146));
                nameTextBox.Focus();
                return false;
            }
            if (host.GetComponents().GetEntries().HasDuplicateName(nameTextBox.Text.Trim(), entry.Index, host))
            {
                JALBETIX_MessageBox.ErrorMessage(this, ResourceStrings.GetText(6147));
                nameTextBox.Focus();
                return false;
            }
            // Index 2 is the third type, whose number is fixed, so the clash check is skipped for
            // it.
            if (typeComboBox.SelectedIndex + 1 != 3 && !CheckNumber())
            {
                JALBETIX_MessageBox.ErrorMessage(this, ResourceStrings.GetText(6148));
                numberUpDown.Focus();
                return false;
            }

            // The 1-based type is packed back together with the chosen number to form the Address.
            entry.Address = PackingUtils.ReplaceTopByte(typeComboBox.SelectedIndex + 1, (int)numberUpDown.Value);
            entry.Name = nameTextBox.Text.Trim();

            bool found = false;
            // An item with the same Index is replaced in the list returned by CopyEntries.
            // Otherwise the entry is added to the collection. The loop is bounded by the
            // collection's Count. Any exception makes TrySave return false.
            List<ConfigBlock> list = host.GetComponents().GetEntries().CopyEntries();
            for (int i = 0; i < host.GetComponents().GetEntries().Count; i++)
            {
                if (list[i].Index == entry.Index)
                {
                    found = true;
                    list[i] = entry;
                    break;
                }
            }
            if (!found)
            {
                host.GetComponents().GetEntries().Add(entry);
            }
            return true;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// On a clash, an unchanged number means the type must have caused it, so the type is reverted.
    /// Otherwise the number is reverted, for example from a taken 7 back to 5. The result is false
    /// either way.
    /// </summary>
    private bool CheckNumber()
    {
        EntryCollection entries = host.GetComponents().GetEntries();
        if (entries.HasDuplicate(entry.Index, (int)numberUpDown.Value, (ComponentIndex)(typeComboBox.SelectedIndex + 1), host))
        {
            if (numberUpDown.Value == entryNumber)
            {
                typeComboBox.SelectedIndex = entryType - 1;
            }
            else
            {
                numberUpDown.Value = entryNumber;
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// Closing comes from the button's DialogResult.Cancel and the form's CancelButton, so this
    /// handler has nothing to do.
    /// </summary>
    private void OnCancelClick(object sender, EventArgs e)
    {
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds the layout and wires the events. The name is limited to 16 characters, and the number
    /// defaults to 1 with a minimum of 1. Enter triggers Save, Escape triggers Cancel, and Load
    /// calls OnFormLoad.
    /// </summary>
    private void InitializeComponent()
    {
        tablePanel = new TableLayoutPanel();
        typeLabel = new Label();
        numberLabel = new Label();
        typeComboBox = new ComboBox();
        nameLabel = new Label();
        nameTextBox = new TextBox();
        numberUpDown = new ExNumericUpDown();
        saveButton = new Button();
        cancelButton = new Button();
        tablePanel.SuspendLayout();
        ((ISupportInitialize)numberUpDown).BeginInit();
        SuspendLayout();
        tablePanel.ColumnCount = 4;
        tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        tablePanel.ColumnStyles.Add(new ColumnStyle());
        tablePanel.ColumnStyles.Add(new ColumnStyle());
        tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        tablePanel.Controls.Add(typeLabel, 1, 2);
        tablePanel.Controls.Add(numberLabel, 1, 3);
        tablePanel.Controls.Add(typeComboBox, 2, 2);
        tablePanel.Controls.Add(nameLabel, 1, 1);
        tablePanel.Controls.Add(nameTextBox, 2, 1);
        tablePanel.Controls.Add(numberUpDown, 2, 3);
        tablePanel.Controls.Add(cancelButton, 2, 5);
        tablePanel.Controls.Add(saveButton, 1, 5);
        tablePanel.Dock = DockStyle.Fill;
        tablePanel.Location = new System.Drawing.Point(0, 0);
        tablePanel.Name = ResourceStrings2.Get(-231489591);
        tablePanel.RowCount = 7;
        tablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
        tablePanel.RowStyles.Add(new RowStyle());
        tablePanel.RowStyles.Add(new RowStyle());
        tablePanel.RowStyles.Add(new RowStyle());
        tablePanel.RowStyles.Add(new RowStyle());
        tablePanel.RowStyles.Add(new RowStyle());
        tablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        tablePanel.Size = new System.Drawing.Size(341, 150);
        tablePanel.TabIndex = 3;
        typeLabel.Anchor = AnchorStyles.Right;
        typeLabel.AutoSize = true;
        typeLabel.Location = new System.Drawing.Point(34, 44);
        typeLabel.Name = ResourceStrings2.Get(-231489989);
        typeLabel.Size = new System.Drawing.Size(65, 12);
        typeLabel.TabIndex = 0;
        typeLabel.Text = ResourceStrings2.Get(-231490002);
        numberLabel.Anchor = AnchorStyles.Right;
        numberLabel.AutoSize = true;
        numberLabel.Location = new System.Drawing.Point(34, 70);
        numberLabel.Name = ResourceStrings2.Get(-231490017);
        numberLabel.Size = new System.Drawing.Size(65, 12);
        numberLabel.TabIndex = 2;
        numberLabel.Text = ResourceStrings2.Get(-231490048);
        typeComboBox.Anchor = AnchorStyles.Left;
        typeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        typeComboBox.FormattingEnabled = true;
        typeComboBox.Location = new System.Drawing.Point(107, 40);
        typeComboBox.Margin = new Padding(5, 3, 3, 3);
        typeComboBox.Name = ResourceStrings2.Get(-231489935);
        typeComboBox.Size = new System.Drawing.Size(120, 20);
        typeComboBox.TabIndex = 38;
        typeComboBox.SelectedIndexChanged += new EventHandler(OnTypeChanged);
        nameLabel.Anchor = AnchorStyles.Right;
        nameLabel.AutoSize = true;
        nameLabel.Location = new System.Drawing.Point(22, 17);
        nameLabel.Name = ResourceStrings2.Get(-231489948);
        nameLabel.Size = new System.Drawing.Size(77, 12);
        nameLabel.TabIndex = 4;
        nameLabel.Text = ResourceStrings2.Get(-231489962);
        nameTextBox.Location = new System.Drawing.Point(107, 13);
        nameTextBox.Margin = new Padding(5, 3, 3, 3);
        nameTextBox.MaxLength = 0x10;
        nameTextBox.Name = ResourceStrings2.Get(-231489863);
        nameTextBox.Size = new System.Drawing.Size(212, 21);
        nameTextBox.TabIndex = 39;
        nameTextBox.Text = ResourceStrings2.Get(-231492014);
        numberUpDown.Arithmetic = true;
        numberUpDown.Location = new System.Drawing.Point(107, 66);
        numberUpDown.Margin = new Padding(5, 3, 3, 3);
        numberUpDown.Maximum = new decimal(new int[4] {
            16776415,
            0,
            0,
            0
        });
        numberUpDown.MaximumText = string.Empty;
        numberUpDown.Minimum = new decimal(new int[4] {
            0x1,
            0,
            0,
            0
        });
        numberUpDown.MinimumText = null;
        numberUpDown.Name = ResourceStrings2.Get(-231489877);
        numberUpDown.Size = new System.Drawing.Size(120, 21);
        numberUpDown.TabIndex = 40;
        numberUpDown.Value = new decimal(new int[4] {
            0x1,
            0,
            0,
            0
        });
        saveButton.Anchor = AnchorStyles.Right;
        saveButton.Location = new System.Drawing.Point(42, 93);
        saveButton.Name = ResourceStrings2.Get(-231489806);
        saveButton.Size = new System.Drawing.Size(57, 24);
        saveButton.TabIndex = 42;
        saveButton.Text = ResourceStrings2.Get(-231489823);
        saveButton.UseVisualStyleBackColor = true;
        saveButton.Click += new EventHandler(OnSaveClick);
        cancelButton.Anchor = AnchorStyles.None;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new System.Drawing.Point(183, 93);
        cancelButton.Name = ResourceStrings2.Get(-231489828);
        cancelButton.Size = new System.Drawing.Size(57, 24);
        cancelButton.TabIndex = 43;
        cancelButton.Text = ResourceStrings2.Get(-231489843);
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += new EventHandler(OnCancelClick);
        AcceptButton = saveButton;
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(341, 150);
        Controls.Add(tablePanel);
        Name = ResourceStrings2.Get(-231487119);
        StartPosition = FormStartPosition.CenterScreen;
        Text = ResourceStrings2.Get(-231487119);
        Load += new EventHandler(OnFormLoad);
        tablePanel.ResumeLayout(false);
        tablePanel.PerformLayout();
        ((ISupportInitialize)numberUpDown).EndInit();
        ResumeLayout(false);
    }
}
