/*
 * Provides a WinForms control for editing the enable flag, mode and optional zone of the
 * ChannelSink that the host supplies. On Load it sets localized text and fills the combo boxes,
 * loads values from the sink, and registers DoRefresh so that later host reloads refresh it again.
 * Validated writes the values back through DoSave. The zone controls appear only when the feature
 * switches report HasZone. DoLocalize and DoRefresh switch to the UI thread with Invoke.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Drawing;

public sealed class TimeZonePanel : UserControl
{
	#region Private Fields
	private ChannelHost m_host;
	private ChannelSink m_sink;
	private FeatureSwitches m_switches;
	private ReadOnlyCollection<TimeZoneInfo> m_timeZones;
	#endregion Private Fields

	#region Private Methods

	private void DoLoad(object sender, EventArgs e)
	{
		DoLocalize();
		DoRefresh();
		// Registration happens after the first refresh, so reloads update the controls from then
		// on.
		m_host.GetComponents().RegisterReload(new MethodInvoker(DoRefresh));
	}

	private void DoValidated(object sender, EventArgs e)
	{
		DoSave();
	}

	private void DoLocalize()
	{
		// Re-enters on the UI thread and returns. When the handle does not exist yet, nothing is
		// localized.
		if (InvokeRequired)
		{
			MethodInvoker invoker = new MethodInvoker(DoLocalize);
			Invoke(invoker);
			return;
		}
		if (IsHandleCreated)
		{
			tlpItems.SuspendLayout();
			SuspendLayout();
			lblTitle.Text = ResourceStrings.GetString(1049);
			chkEnable.Text = ResourceStrings.GetString(2822);
			lblMode.Text = ResourceStrings.GetString(2827);
			// Each entry pairs an int value with display text, so SelectedValue gives back the int
			// that DoSave expects.
			List<KeyValuePair<int, string>> modes = new List<KeyValuePair<int, string>>();
			modes.Add(new KeyValuePair<int, string>(0, ResourceStrings2.GetString(-231491349)));
			modes.Add(new KeyValuePair<int, string>(1, ResourceStrings2.GetString(-231491355)));
			modes.Add(new KeyValuePair<int, string>(2, ResourceStrings2.GetString(-231491362)));
			cbxMode.DisplayMember = ResourceStrings2.GetString(-231502903);
			cbxMode.ValueMember = ResourceStrings2.GetString(-231502907);
			cbxMode.DataSource = modes;
			bool zoneVisible = m_switches.HasZone();
			cbxZone.Visible = zoneVisible;
			lblZone.Visible = zoneVisible;
			if (m_switches.HasZone())
			{
				lblZone.Text = ResourceStrings.GetString(2818);
				List<KeyValuePair<int, string>> zones = new List<KeyValuePair<int, string>>();
				zones.Add(new KeyValuePair<int, string>(0, ResourceStrings.GetString(2819)));
				zones.Add(new KeyValuePair<int, string>(1, ResourceStrings.GetString(2820)));
				zones.Add(new KeyValuePair<int, string>(2, ResourceStrings.GetString(2821)));
				cbxZone.DataSource = zones;
				cbxZone.ValueMember = ResourceStrings2.GetString(-231502907);
				cbxZone.DisplayMember = ResourceStrings2.GetString(-231502903);
			}
			tlpItems.ResumeLayout(false);
			tlpItems.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}

	private void DoRefresh()
	{
		// The sink is fetched again on every refresh, on the calling thread, before any switch to
		// the UI thread. When it is null, the controls keep their values.
		m_sink = m_host.GetComponents().Channels();
		if (m_sink != null)
		{
			if (InvokeRequired)
			{
				MethodInvoker invoker = new MethodInvoker(DoRefresh);
				Invoke(invoker);
				return;
			}
			if (IsHandleCreated)
			{
				chkEnable.Checked = m_sink.IsEnabled();
				cbxMode.SelectedValue = m_sink.GetMode();
				if (m_switches.HasZone())
				{
					cbxZone.SelectedValue = m_sink.GetZone();
					// A sink zone outside 0..2 selects no entry, so the first zone is chosen
					// instead; for example, zone 5 shows entry 0.
					if (cbxZone.SelectedValue == null && cbxZone.Items.Count > 0)
					{
						cbxZone.SelectedIndex = 0;
					}
				}
				// Called directly because setting Checked to its current value does not raise
				// CheckedChanged.
				DoEnableChanged(null, null);
			}
		}
	}

	private void DoSave()
	{
		// With no sink found yet, edits are not saved.
		if (m_sink == null)
		{
			return;
		}
		m_sink.SetEnabled(chkEnable.Checked);
		// When nothing is selected, SelectedValue is not a boxed int and the stored mode stays as
		// it is.
		if (cbxMode.SelectedValue is int)
		{
			m_sink.SetMode((int)cbxMode.SelectedValue);
		}
		if (m_switches.HasZone() && cbxZone.SelectedValue is int)
		{
			m_sink.SetZone((int)cbxZone.SelectedValue);
		}
	}

	private void DoTableClick(object sender, EventArgs e)
	{
		TableLayoutPanel panel = sender as TableLayoutPanel;
		if (panel != null)
		{
			panel.Select();
		}
	}

	private void DoEnableChanged(object sender, EventArgs e)
	{
		// The zone box is enabled and disabled with the mode box even while it is hidden.
		cbxMode.Enabled = cbxZone.Enabled = chkEnable.Checked;
	}
	#endregion Private Methods

	#region Protected Methods

	protected override void Dispose(bool disposing)
	{
		if (disposing && (m_components != null))
		{
			m_components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion Protected Methods

	#region Public Constructors

	/// <summary>
	/// Initial a new instance of TimeZonePanel.
	/// </summary>
	internal TimeZonePanel(ref ChannelHost host)
	{
		m_timeZones = TimeZoneInfo.GetSystemTimeZones();
		m_host = host;
		// The switches are read once here; HasZone is asked again at each use.
		m_switches = host.GetComponents().GetSwitches();
		InitializeComponent();
	}
	#endregion Public Constructors

	#region Private Components
	private IContainer m_components;
	private TableLayoutPanel tlpItems;
	private Label lblTitle;
	private Label lblMode;
	private ComboBox cbxMode;
	private CheckBox chkEnable;
	private Label lblZone;
	private ComboBox cbxZone;

	/// <summary>
	/// Lays out a 6-column, 5-row table with fixed 20-pixel edge rows and fixed edge columns of 20
	/// and 24 pixels, below a title docked at the top. The Load and Validated handlers are attached
	/// last.
	/// </summary>
	private void InitializeComponent()
	{
		this.tlpItems = new System.Windows.Forms.TableLayoutPanel();
		this.lblMode = new System.Windows.Forms.Label();
		this.cbxMode = new System.Windows.Forms.ComboBox();
		this.chkEnable = new System.Windows.Forms.CheckBox();
		this.lblZone = new System.Windows.Forms.Label();
		this.cbxZone = new System.Windows.Forms.ComboBox();
		this.lblTitle = new System.Windows.Forms.Label();
		this.tlpItems.SuspendLayout();
		this.SuspendLayout();
		tlpItems.AutoScroll = true;
		tlpItems.ColumnCount = 6;
		tlpItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tlpItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
		tlpItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tlpItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tlpItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
		tlpItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24f));
		tlpItems.Controls.Add(this.lblMode, 2, 2);
		tlpItems.Controls.Add(this.cbxMode, 3, 2);
		tlpItems.Controls.Add(this.chkEnable, 2, 1);
		tlpItems.Controls.Add(this.lblZone, 2, 3);
		tlpItems.Controls.Add(this.cbxZone, 3, 3);
		tlpItems.Dock = System.Windows.Forms.DockStyle.Fill;
		tlpItems.Location = new System.Drawing.Point(0, 21);
		tlpItems.Name = ResourceStrings2.GetString(-231503596);
		tlpItems.RowCount = 5;
		tlpItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tlpItems.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tlpItems.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tlpItems.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tlpItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tlpItems.Size = new System.Drawing.Size(460, 212);
		tlpItems.TabIndex = 0;
		tlpItems.Click += new System.EventHandler(DoTableClick);
		lblMode.Anchor = System.Windows.Forms.AnchorStyles.Right;
		lblMode.AutoSize = true;
		lblMode.Location = new System.Drawing.Point(155, 49);
		lblMode.Name = ResourceStrings2.GetString(-231491379);
		lblMode.Size = new System.Drawing.Size(53, 12);
		lblMode.TabIndex = 11;
		lblMode.Text = ResourceStrings2.GetString(-231491781);
		cbxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cbxMode.DropDownWidth = 120;
		cbxMode.FormattingEnabled = true;
		cbxMode.Location = new System.Drawing.Point(214, 45);
		cbxMode.Name = ResourceStrings2.GetString(-231491798);
		cbxMode.Size = new System.Drawing.Size(130, 20);
		cbxMode.TabIndex = 5;
		chkEnable.AutoSize = true;
		chkEnable.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		chkEnable.Location = new System.Drawing.Point(112, 23);
		chkEnable.Name = ResourceStrings2.GetString(-231491429);
		chkEnable.Size = new System.Drawing.Size(96, 16);
		chkEnable.TabIndex = 12;
		chkEnable.Text = ResourceStrings2.GetString(-231491816);
		chkEnable.UseVisualStyleBackColor = true;
		chkEnable.CheckedChanged += new System.EventHandler(DoEnableChanged);
		lblZone.Anchor = System.Windows.Forms.AnchorStyles.Right;
		lblZone.AutoSize = true;
		lblZone.Location = new System.Drawing.Point(155, 75);
		lblZone.Name = ResourceStrings2.GetString(-231491829);
		lblZone.Size = new System.Drawing.Size(53, 12);
		lblZone.TabIndex = 11;
		lblZone.Text = ResourceStrings2.GetString(-231491718);
		tlpItems.SetColumnSpan(cbxZone, 2);
		cbxZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cbxZone.DropDownWidth = 120;
		cbxZone.FormattingEnabled = true;
		cbxZone.Location = new System.Drawing.Point(214, 71);
		cbxZone.Name = ResourceStrings2.GetString(-231491735);
		cbxZone.Size = new System.Drawing.Size(185, 20);
		cbxZone.TabIndex = 5;
		lblTitle.BackColor = System.Drawing.Color.Silver;
		lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
		lblTitle.Font = new System.Drawing.Font(ResourceStrings2.GetString(-231503244), 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
		lblTitle.Location = new System.Drawing.Point(0, 0);
		lblTitle.Name = ResourceStrings2.GetString(-231503155);
		lblTitle.Size = new System.Drawing.Size(460, 21);
		lblTitle.TabIndex = 0;
		lblTitle.Text = ResourceStrings2.GetString(-231491752);
		lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(tlpItems);
		this.Controls.Add(lblTitle);
		this.DoubleBuffered = true;
		this.Name = ResourceStrings2.GetString(-231491767);
		this.Size = new System.Drawing.Size(460, 233);
		this.Load += new System.EventHandler(DoLoad);
		this.Validated += new System.EventHandler(DoValidated);
		tlpItems.ResumeLayout(false);
		tlpItems.PerformLayout();
		this.ResumeLayout(false);
	}

	#endregion Private Components
}
