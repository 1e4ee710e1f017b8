/*
 * Provides an editing panel for one ConfigBlock, with a name, a kind and a number. On load,
 * LoadEntry splits the entry's Address into the kind and number fields and shows them. The kind
 * list can change the name and number through its selection handler. OK runs SaveEntry's checks in
 * order, writes Address and Name back into the entry and adds it to the host's entries when its Id
 * is new. The updating flag keeps the handlers from re-entering each other while the code itself
 * sets control values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALBETIX.IO;
using JALBETIX.Windows.Forms;

using JALBETIX_Common;

public sealed class EntryEditor : UserControl
{
	private ConfigBlock entry;
	/// <summary>
	/// Set while code changes control values, so that KindComboBox_SelectedIndexChanged and
	/// NumberUpDown_KeyPress return without acting.
	/// </summary>
	private bool updating;
	private readonly ChannelHost host;
	/// <summary>
	/// The kind is 1-based, so the combo box index is kind - 1; this and number hold the last
	/// values split from entry.Address and are the values ValidateNumber restores.
	/// </summary>
	private int kind;
	private int number;
	private readonly bool editable;
	private readonly Form owner;
	private IContainer components;
	private TableLayoutPanel tableLayoutPanel;
	private Label numberLabel;
	private ComboBox kindComboBox;
	private Label nameLabel;
	private TextBox nameTextBox;
	private ExNumericUpDown numberUpDown;
	private Label titleLabel;
	private Button okButton;
	private Button cancelButton;
	private Label kindLabel;
	public EntryEditor(Form owner, ConfigBlock entry, ChannelHost host, bool editable)
	{
		this.editable = editable;
		this.owner = owner;
		this.entry = entry;
		this.host = host;
		this.InitializeComponent();
	}
	private void EntryEditor_Load(object sender, EventArgs e)
	{
		try
		{
			// Without a parent form there are no Accept or Cancel buttons to set, so nothing is
			// filled in.
			Form parent = base.ParentForm;
			if (parent == null)
			{
				return;
			}
			parent.AcceptButton = this.okButton;
			parent.CancelButton = this.cancelButton;
			this.ApplyTexts();
			this.FillKinds();
			this.LoadEntry(this.entry);
		}
		catch
		{
		}
	}
	private void ApplyTexts()
	{
		this.titleLabel.Text = ResourceStrings.GetString(7680);
		this.nameLabel.Text = ResourceStrings.GetString(7683);
		this.kindLabel.Text = ResourceStrings.GetString(3584);
		this.numberLabel.Text = ResourceStrings.GetString(7682);
		this.okButton.Text = ResourceStrings.GetString(6400);
		this.cancelButton.Text = ResourceStrings.GetString(6401);
	}
	private void FillKinds()
	{
		this.kindComboBox.Items.Clear();
		// The third kind is left out only when the host already reports a match kind and the entry
		// is editable.
		if (this.host.GetComponents().GetEntries().HasMatchKind(this.host) && this.editable)
		{
			this.kindComboBox.Items.AddRange(new object[]
			{
				ResourceStrings.GetString(3585),
				ResourceStrings.GetString(3586)
			});
			return;
		}
		this.kindComboBox.Items.AddRange(new object[]
		{
			ResourceStrings.GetString(3585),
			ResourceStrings.GetString(3586),
			ResourceStrings.GetString(3587)
		});
	}
	public void LoadEntry(ConfigBlock value)
	{
		// Suppresses the selection handler while the index is set; the handler is run once by hand
		// after the flag is cleared.
		this.updating = true;
		try
		{
			this.entry = value;
			PackingUtils.SplitBytes(this.entry.Address, ref this.kind, ref this.number);
			this.kindComboBox.SelectedIndex = this.kind - 1;
			// Maximum is set before Value so that the number being loaded is within range when it
			// is assigned.
			if (this.kindComboBox.SelectedIndex == 2)
			{
				this.numberUpDown.Enabled = false;
				this.numberUpDown.Maximum = 16777215m;
			}
			else
			{
				this.numberUpDown.Enabled = true;
				this.numberUpDown.Maximum = 16776415m;
			}
			this.nameTextBox.Text = this.entry.Name;
			this.kindComboBox.Enabled = this.editable;
			this.numberUpDown.Value = this.number;
		}
		catch
		{
		}
		this.updating = false;
		this.KindComboBox_SelectedIndexChanged(this.kindComboBox, null);
	}
	private bool ValidateNumber()
	{
		// On a duplicate, the field that changed is put back: if the number still equals the
		// loaded one, the kind must have changed, so the kind is restored; otherwise the number is
		// restored.
		if (this.host.GetComponents().GetEntries().HasDuplicate(this.entry.Id, (int)this.numberUpDown.Value, (ComponentIndex)(this.kindComboBox.SelectedIndex + 1), this.host))
		{
			if (this.numberUpDown.Value == this.number)
			{
				this.kindComboBox.SelectedIndex = this.kind - 1;
			}
			else
			{
				this.numberUpDown.Value = this.number;
			}
			return false;
		}
		return true;
	}
	private bool SaveEntry()
	{
		bool result;
		try
		{
			// The checks run in a fixed order (empty name, duplicate name, then number), and the
			// first failure reports an error and moves focus to the field at fault.
			if (this.nameTextBox.Text.Trim() == string.Empty)
			{
				JALBETIX_MessageBox.ErrorMessage(this.owner, ResourceStrings.GetString(6146));
				this.nameTextBox.Focus();
				result = false;
			}
			else
			{
				if (this.host.GetComponents().GetEntries().HasDuplicateName(this.nameTextBox.Text.Trim(), this.entry.Id, this.host))
				{
					JALBETIX_MessageBox.ErrorMessage(this.owner, ResourceStrings.GetString(6147));
					this.nameTextBox.Focus();
					result = false;
				}
				else
				{
					// Index 2 is kind 3, whose number is fixed, so kind 3 skips the
					// duplicate-number check.
					if (this.kindComboBox.SelectedIndex + 1 != 3 && !this.ValidateNumber())
					{
						JALBETIX_MessageBox.ErrorMessage(this.owner, ResourceStrings.GetString(6148));
						this.numberUpDown.Focus();
						result = false;
					}
					else
					{
						this.entry.Address = PackingUtils.ReplaceTopByte(this.kindComboBox.SelectedIndex + 1, (int)this.numberUpDown.Value);
						this.entry.Name = this.nameTextBox.Text.Trim();
						bool found = false;
						List<ConfigBlock> list = this.host.GetComponents().GetEntries().CopyEntries();
						for (int i = 0; i < this.host.GetComponents().GetEntries().Count; i++)
						{
							// Entries are matched by Id, not by name or number. If no match is
							// found, the entry is added as new.
							if (list[i].Id == this.entry.Id)
							{
								found = true;
								list[i] = this.entry;
								break;
							}
						}
						if (!found)
						{
							this.host.GetComponents().GetEntries().Add(this.entry);
						}
						result = true;
					}
				}
			}
		}
		catch
		{
			result = false;
		}
		return result;
	}
	private void EntryEditor_Click(object sender, EventArgs e)
	{
		this.tableLayoutPanel.Select();
	}
	private void KindComboBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (this.updating)
		{
			return;
		}
		// A read-only editor keeps the values that LoadEntry showed.
		if (!this.editable)
		{
			return;
		}
		this.updating = true;
		try
		{
			if (this.kindComboBox.SelectedIndex == 2)
			{
				// Choosing the third kind replaces the name with that kind's label and pins the
				// number at its maximum.
				this.nameTextBox.Text = ResourceStrings.GetString(3587);
				this.numberUpDown.Enabled = false;
				this.numberUpDown.Maximum = 16777215m;
				this.numberUpDown.Value = 16777215m;
			}
			else
			{
				this.numberUpDown.Maximum = 16776415m;
				// Any other kind restores the stored name and number, and also resets kind and
				// number to the stored Address.
				PackingUtils.SplitBytes(this.entry.Address, ref this.kind, ref this.number);
				this.nameTextBox.Text = this.entry.Name;
				this.numberUpDown.Enabled = true;
				this.numberUpDown.Value = this.number;
			}
		}
		catch
		{
		}
		this.updating = false;
	}
	private void OkButton_Click(object sender, EventArgs e)
	{
		if (!this.SaveEntry())
		{
			return;
		}
		Form parentForm = base.ParentForm;
		if (parentForm != null)
		{
			parentForm.Close();
		}
	}
	private void CancelButton_Click(object sender, EventArgs e)
	{
		Form parentForm = base.ParentForm;
		if (parentForm != null)
		{
			parentForm.Close();
		}
	}
	private void TableLayoutPanel_Click(object sender, EventArgs e)
	{
		this.tableLayoutPanel.Select();
	}
	private void NumberUpDown_KeyPress(object sender, KeyPressEventArgs e)
	{
		if (this.updating)
		{
			return;
		}
		this.updating = true;
		ExNumericUpDown exNumericUpDown = sender as ExNumericUpDown;
		if (exNumericUpDown == null)
		{
			this.updating = false;
			return;
		}
		// Backspace is always let through; a minus sign, or any key once the text is 10 characters
		// long, is blocked. For example, typing into "1234567890" is rejected, but erasing is
		// allowed.
		if ((exNumericUpDown.Text.Length >= 10 || e.KeyChar == '-') && e.KeyChar != '\b')
		{
			e.Handled = true;
		}
		else
		{
			e.Handled = false;
		}
		this.updating = false;
	}
	private void NameTextBox_Leave(object sender, EventArgs e)
	{
		string text = this.nameTextBox.Text.Trim();
		Graphics graphics = this.nameTextBox.CreateGraphics();
		Size size = graphics.MeasureString(this.nameTextBox.Text, this.nameTextBox.Font).ToSize();
		graphics.Dispose();
		// The width follows the measured text: a measured width of 150 gives 162, and any width up
		// to 108 gives the default of 120.
		if (size.Width > 108)
		{
			this.nameTextBox.Width = size.Width + 12;
		}
		else
		{
			this.nameTextBox.Width = 120;
		}
		this.nameTextBox.Clear();
		this.nameTextBox.Text = text;
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Lays out a two-column, nine-row table with the title spanning both columns; the number box
	/// starts with a minimum of 1 and a value of 1.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanel = new TableLayoutPanel();
		this.kindLabel = new Label();
		this.numberLabel = new Label();
		this.kindComboBox = new ComboBox();
		this.nameLabel = new Label();
		this.nameTextBox = new TextBox();
		this.numberUpDown = new ExNumericUpDown();
		this.titleLabel = new Label();
		this.okButton = new Button();
		this.cancelButton = new Button();
		this.tableLayoutPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.numberUpDown).BeginInit();
		base.SuspendLayout();
		this.tableLayoutPanel.ColumnCount = 2;
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37.5f));
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 62.5f));
		this.tableLayoutPanel.Controls.Add(this.kindLabel, 0, 3);
		this.tableLayoutPanel.Controls.Add(this.numberLabel, 0, 4);
		this.tableLayoutPanel.Controls.Add(this.kindComboBox, 1, 3);
		this.tableLayoutPanel.Controls.Add(this.nameLabel, 0, 2);
		this.tableLayoutPanel.Controls.Add(this.nameTextBox, 1, 2);
		this.tableLayoutPanel.Controls.Add(this.numberUpDown, 1, 4);
		this.tableLayoutPanel.Controls.Add(this.titleLabel, 0, 0);
		this.tableLayoutPanel.Controls.Add(this.okButton, 0, 7);
		this.tableLayoutPanel.Controls.Add(this.cancelButton, 1, 7);
		this.tableLayoutPanel.Dock = DockStyle.Fill;
		this.tableLayoutPanel.Location = new Point(0, 0);
		this.tableLayoutPanel.Name = ResourceStrings2.GetString(-231489591);
		this.tableLayoutPanel.RowCount = 9;
		this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
		this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		this.tableLayoutPanel.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
		this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		this.tableLayoutPanel.Size = new Size(415, 424);
		this.tableLayoutPanel.TabIndex = 2;
		this.tableLayoutPanel.Click += new EventHandler(this.TableLayoutPanel_Click);
		this.kindLabel.Anchor = AnchorStyles.Right;
		this.kindLabel.AutoSize = true;
		this.kindLabel.Location = new Point(87, 79);
		this.kindLabel.Name = ResourceStrings2.GetString(-231489989);
		this.kindLabel.Size = new Size(65, 12);
		this.kindLabel.TabIndex = 0;
		this.kindLabel.Text = ResourceStrings2.GetString(-231490002);
		this.numberLabel.Anchor = AnchorStyles.Right;
		this.numberLabel.AutoSize = true;
		this.numberLabel.Location = new Point(87, 105);
		this.numberLabel.Name = ResourceStrings2.GetString(-231490017);
		this.numberLabel.Size = new Size(65, 12);
		this.numberLabel.TabIndex = 2;
		this.numberLabel.Text = ResourceStrings2.GetString(-231490048);
		this.kindComboBox.Anchor = AnchorStyles.Left;
		this.kindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.kindComboBox.FormattingEnabled = true;
		this.kindComboBox.Location = new Point(160, 75);
		this.kindComboBox.Margin = new Padding(5, 3, 3, 3);
		this.kindComboBox.Name = ResourceStrings2.GetString(-231489935);
		this.kindComboBox.Size = new Size(120, 20);
		this.kindComboBox.TabIndex = 38;
		this.kindComboBox.SelectedIndexChanged += new EventHandler(this.KindComboBox_SelectedIndexChanged);
		this.nameLabel.Anchor = AnchorStyles.Right;
		this.nameLabel.AutoSize = true;
		this.nameLabel.Location = new Point(75, 52);
		this.nameLabel.Name = ResourceStrings2.GetString(-231489948);
		this.nameLabel.Size = new Size(77, 12);
		this.nameLabel.TabIndex = 4;
		this.nameLabel.Text = ResourceStrings2.GetString(-231489962);
		this.nameTextBox.Location = new Point(160, 48);
		this.nameTextBox.Margin = new Padding(5, 3, 3, 3);
		this.nameTextBox.MaxLength = 16;
		this.nameTextBox.Name = ResourceStrings2.GetString(-231489863);
		this.nameTextBox.Size = new Size(120, 21);
		this.nameTextBox.TabIndex = 39;
		this.nameTextBox.Leave += new EventHandler(this.NameTextBox_Leave);
		this.numberUpDown.Arithmetic = true;
		this.numberUpDown.Location = new Point(160, 101);
		this.numberUpDown.Margin = new Padding(5, 3, 3, 3);
		this.numberUpDown.Maximum = new decimal(new int[]
		{
			16776415,
			0,
			0,
			0
		});
		this.numberUpDown.MaximumText = string.Empty;
		this.numberUpDown.Minimum = new decimal(new int[]
		{
			1,
			0,
			0,
			0
		});
		this.numberUpDown.MinimumText = null;
		this.numberUpDown.Name = ResourceStrings2.GetString(-231489877);
		this.numberUpDown.Size = new Size(120, 21);
		this.numberUpDown.TabIndex = 40;
		this.numberUpDown.Value = new decimal(new int[]
		{
			1,
			0,
			0,
			0
		});
		this.numberUpDown.KeyPress += new KeyPressEventHandler(this.NumberUpDown_KeyPress);
		this.titleLabel.AutoSize = true;
		this.titleLabel.BackColor = SystemColors.ActiveBorder;
		this.tableLayoutPanel.SetColumnSpan(this.titleLabel, 2);
		this.titleLabel.Dock = DockStyle.Fill;
		this.titleLabel.Font = new Font(ResourceStrings2.GetString(-231503244), 15.75f, FontStyle.Bold);
		this.titleLabel.Location = new Point(0, 0);
		this.titleLabel.Margin = new Padding(0);
		this.titleLabel.Name = ResourceStrings2.GetString(-231489892);
		this.titleLabel.Size = new Size(415, 25);
		this.titleLabel.TabIndex = 41;
		this.titleLabel.Text = ResourceStrings2.GetString(-231489905);
		this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
		this.okButton.Anchor = AnchorStyles.Right;
		this.okButton.Location = new Point(95, 148);
		this.okButton.Name = ResourceStrings2.GetString(-231489806);
		this.okButton.Size = new Size(57, 24);
		this.okButton.TabIndex = 42;
		this.okButton.Text = ResourceStrings2.GetString(-231489823);
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new EventHandler(this.OkButton_Click);
		this.cancelButton.Anchor = AnchorStyles.Left;
		this.cancelButton.Location = new Point(158, 148);
		this.cancelButton.Name = ResourceStrings2.GetString(-231489828);
		this.cancelButton.Size = new Size(57, 24);
		this.cancelButton.TabIndex = 43;
		this.cancelButton.Text = ResourceStrings2.GetString(-231489843);
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
		base.AutoScaleDimensions = new SizeF(6f, 12f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.tableLayoutPanel);
		base.Name = ResourceStrings2.GetString(-231490248);
		base.Size = new Size(415, 424);
		base.Load += new EventHandler(this.EntryEditor_Load);
		base.Click += new EventHandler(this.EntryEditor_Click);
		this.tableLayoutPanel.ResumeLayout(false);
		this.tableLayoutPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.numberUpDown).EndInit();
		base.ResumeLayout(false);
	}
}
