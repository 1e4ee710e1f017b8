/*
 * A dialog that shows whether a device is connected and, once the user confirms, sends it a
 * command on a background worker. Load fills in the texts and subscribes OnConnectionChanged to
 * AppSession. That callback records the interface type and the connected flag, then recolours the
 * status label and enables or disables OK. The OK handler checks readiness and the recorded flag,
 * resets the USB pipe when needed and starts the worker. The worker reads the device name, sends
 * the command and reports the outcome. Closing the form unsubscribes.
 */
using JALBETIX.IO;
using JALBETIX.IO.USB;
using JALBETIX.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
public sealed class DeviceCheckForm : System.Windows.Forms.Form
{
	private ProUSB usbDevice;
	private string connectedText;
	private string notConnectedText;
	private bool isConnected;
	private InterfaceType interfaceType;
	private System.ComponentModel.IContainer components;
	private System.ComponentModel.BackgroundWorker worker;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
	private System.Windows.Forms.Label statusLabel;
	private System.Windows.Forms.Button cancelButton;
	public DeviceCheckForm()
	{
		InitializeComponent();
	}
	/// <summary>
	/// The texts are loaded before subscribing so that UpdateStatus finds them already set when a
	/// connection update arrives.
	/// </summary>
	private void DeviceCheckForm_Load(object sender, System.EventArgs e)
	{
		ApplyTexts();
		AppSession.Subscribe(new AppSession.StartCallback(OnConnectionChanged));
	}
	/// <summary>
	/// okButton_Click reads both stored values later to decide whether to start the worker and
	/// whether to reset the USB pipe.
	/// </summary>
	private void OnConnectionChanged(InterfaceType type, bool connected)
	{
		this.isConnected = connected;
		this.interfaceType = type;
		this.UpdateStatus(connected);
	}
	private void UpdateStatus(bool connected)
	{
		if (connected)
		{
			this.statusLabel.Text = this.connectedText;
			this.statusLabel.BackColor = Color.LimeGreen;
			this.okButton.Enabled = true;
			return;
		}
		// When not connected, the label takes the form's own background colour, so the green
		// highlight disappears.
		this.statusLabel.Text = this.notConnectedText;
		this.statusLabel.BackColor = this.BackColor;
		this.okButton.Enabled = false;
	}
	private void DeviceCheckForm_FormClosed(object sender, FormClosedEventArgs e)
	{
		// This stops connection callbacks from reaching a closed form.
		AppSession.Unsubscribe();
	}
	private void ApplyTexts()
	{
		this.Text = ResourceStrings.Get(1945);
		this.okButton.Text = ResourceStrings.Get(1946);
		this.connectedText = ResourceStrings.Get(6181);
		this.notConnectedText = ResourceStrings.Get(6182);
	}
	private void worker_DoWork(object sender, DoWorkEventArgs e)
	{
		e.Result = false;
		try
		{
			// The worker runs in three stages. The name read failing shows the text returned by
			// TryReadName. The command's success and failure each get their own message. Any
			// exception is caught and shown as a generic error, so RunWorkerCompleted still runs
			// normally.
			if (DeviceCheck.IsReady(this, true))
			{
				string message = string.Empty;
				if (DeviceProtocol.TryReadName(ProtocolMode.Normal, out message))
				{
					if (DeviceProtocol.SendCommand(ProtocolMode.Normal, 10))
					{
						Dialogs.ShowMessage(this, ResourceStrings.Get(6238), ResourceStrings.Get(1946));
						return;
					}
					Dialogs.ShowMessage(this, ResourceStrings.Get(6239), ResourceStrings.Get(1946));
					return;
				}
				Dialogs.ShowMessage(this, message, ResourceStrings.Get(1946));
			}
		}
		catch
		{
			Dialogs.ShowMessage(this, ResourceStrings.Get(5673), ResourceStrings.Get(5674));
		}
	}
	private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
	}
	private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		// This runs after DoWork whatever the outcome, and undoes the wait cursor and disabled
		// button set before the worker started.
		this.okButton.Enabled = true;
		this.Cursor = System.Windows.Forms.Cursors.Default;
	}
	private void okButton_Click(object sender, System.EventArgs e)
	{
		DialogResult result = System.Windows.Forms.MessageBox.Show(this, ResourceStrings.Get(6231), ResourceStrings.Get(1946), MessageBoxButtons.OKCancel);
		if (result == DialogResult.Cancel)
		{
			return;
		}
		if (DeviceCheck.IsReady())
		{
			if (this.isConnected)
			{
				// The IsBusy check matters because RunWorkerAsync throws if the worker is already
				// running. A busy worker gets a message instead.
				if (this.worker != null && !this.worker.IsBusy)
				{
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					this.okButton.Enabled = false;
					if (this.interfaceType == InterfaceType.USB)
					{
						AppSession.GetUsbDevice().ResetPipe();
					}
					this.worker.RunWorkerAsync();
					return;
				}
				Dialogs.ShowMessage(this, ResourceStrings.Get(6178));
				this.okButton.Enabled = true;
				return;
			}
			else
			{
				Dialogs.ShowMessage(this, ResourceStrings.Get(6179));
				this.okButton.Enabled = true;
				return;
			}
		}
		// When the readiness check fails, only the message is shown and the OK button is left as
		// it was.
		Dialogs.ShowMessage(this, ResourceStrings.Get(5662));
	}
	private void cancelButton_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceCheckForm));
		this.worker = new System.ComponentModel.BackgroundWorker();
		this.okButton = new System.Windows.Forms.Button();
		this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
		this.cancelButton = new System.Windows.Forms.Button();
		this.statusLabel = new System.Windows.Forms.Label();
		this.tableLayoutPanel.SuspendLayout();
		this.SuspendLayout();
		this.worker.WorkerReportsProgress = true;
		this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
		this.worker.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChanged);
		this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
		this.okButton.Location = new Point(289, 53);
		this.okButton.Name = "m_btnOK";
		this.okButton.Size = new Size(75, 23);
		this.okButton.TabIndex = 1;
		this.okButton.Text = "更改";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new System.EventHandler(this.okButton_Click);
		this.tableLayoutPanel.ColumnCount = 5;
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		this.tableLayoutPanel.Controls.Add(this.okButton, 2, 2);
		this.tableLayoutPanel.Controls.Add(this.cancelButton, 3, 2);
		this.tableLayoutPanel.Controls.Add(this.statusLabel, 1, 1);
		this.tableLayoutPanel.Dock = DockStyle.Fill;
		this.tableLayoutPanel.Location = new Point(0, 0);
		this.tableLayoutPanel.Name = "tableLayoutPanel1";
		this.tableLayoutPanel.RowCount = 4;
		this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
		this.tableLayoutPanel.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		this.tableLayoutPanel.Size = new Size(468, 112);
		this.tableLayoutPanel.TabIndex = 2;
		this.cancelButton.Location = new Point(370, 53);
		this.cancelButton.Name = "m_btnCancel";
		this.cancelButton.Size = new Size(75, 23);
		this.cancelButton.TabIndex = 3;
		this.cancelButton.Text = "取消";
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
		this.statusLabel.Anchor = AnchorStyles.None;
		this.statusLabel.AutoSize = true;
		this.tableLayoutPanel.SetColumnSpan(this.statusLabel, 3);
		this.statusLabel.Font = new Font("BF_Font", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.statusLabel.Location = new Point(209, 28);
		this.statusLabel.Name = "m_tbxStatus";
		this.statusLabel.Size = new Size(49, 14);
		this.statusLabel.TabIndex = 2;
		this.statusLabel.Text = "label1";
		this.AutoScaleDimensions = new SizeF(6f, 12f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(468, 112);
		this.Controls.Add(this.tableLayoutPanel);
		this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "m_Frm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "m_Frm";
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DeviceCheckForm_FormClosed);
		this.Load += new System.EventHandler(this.DeviceCheckForm_Load);
		this.tableLayoutPanel.ResumeLayout(false);
		this.tableLayoutPanel.PerformLayout();
		this.ResumeLayout(false);
	}
}
