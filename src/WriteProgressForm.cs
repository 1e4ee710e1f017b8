/*
 * Dialog that sends text values to a connected device on a BackgroundWorker. It shows the login
 * state that AppSession reports through a callback. A click on the upgrade button locks the inputs
 * and starts the worker with the trimmed texts of the three boxes. The worker sets the AES key
 * from the first box, connects in WriteParam mode and sends the other two texts, then command 10.
 * Progress is reported at 0, 50 and 100, and the completion handler unlocks the inputs whatever
 * the outcome. The callback is registered in Load and removed in FormClosing.
 */
#region Using
using System;
using System.Drawing;
using System.Windows.Forms;
using JALBETIX.IO;
using JALBETIX.Windows.Forms;
using JALBETIX.Common;
using System.ComponentModel;
#endregion

/// <summary>
/// 设备写入窗口
/// </summary>
public sealed class WriteProgressForm : Form
{
    #region 字段、属性

    private BackgroundWorker backgroundWorker;
    /// <summary>
    /// Last login flag reported by AppSession; the upgrade button checks it before starting the
    /// worker.
    /// </summary>
    private bool _是否登录;
    private InterfaceType _ConnectionMode;
    private IContainer components;
    private TableLayoutPanel tableLayoutPanel;
    private ProgressBar progressBar;
    private Label ConnectionState;
    private Label label_ConnectionState;
    private Button button_Upgrade;
    private Button button_cancel;
    private TextBox textBox_Password;
    private Label label_IDNo;
    public TextBox NewPassword;
    public TextBox ConfirmPassword;
    private Label label_password;
    #endregion

    #region 构造函数
    /// <summary>
    /// 
    /// </summary>
    public WriteProgressForm()
    {
        this.InitializeComponent();
    }
    #endregion

    #region 窗体装载
    /// <summary>
    /// 
    /// </summary>
    /// <param name="eventSender"></param>
    /// <param name="eventArgs"></param>
    private void Upgrade_Window_Load(object eventSender, EventArgs eventArgs)
    {
        ApplyTexts();
        // The worker exists only after Load runs, which is why the click handler checks it for
        // null.
        backgroundWorker = new BackgroundWorker();
        backgroundWorker.WorkerReportsProgress = true;
        backgroundWorker.DoWork += new DoWorkEventHandler(DoUpgrade);
        backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(UpgradeProgressChanged);
        backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpgradeCompleted);
        // OnConnectionChanged stores the mode and login flag and updates the status label. It
        // stays registered until FormClosing calls AppSession.Unsubscribe.
        AppSession.Subscribe(new AppSession.StartCallback(OnConnectionChanged));
    }
    #endregion

    #region 控件文本
    /// <summary>
    /// 设置控件文本
    /// </summary>
    public void ApplyTexts()
    {
        this.Text = ResourceStrings.GetString(6670);
        this.ConnectionState.Text = ResourceStrings.GetString(6661);
        this.label_IDNo.Text = ResourceStrings.GetString(1816);
        this.label_password.Text = ResourceStrings.GetString(1817);
        this.button_Upgrade.Text = ResourceStrings.GetString(6408);
        this.button_cancel.Text = ResourceStrings.GetString(6401);
    }
    #endregion

    #region 连接设备
    /// <summary>
    /// 连接设备
    /// </summary>
    /// <param name="ConnectionMode"></param>
    /// <param name="是否登录"></param>
    private void OnConnectionChanged(InterfaceType ConnectionMode, bool 是否登录)
    {
        _ConnectionMode = ConnectionMode;
        _是否登录 = 是否登录;
        UpdateStatus(是否登录);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="是否登录"></param>
    private void UpdateStatus(bool 是否登录)
    {
        // The upgrade button is enabled only while the session reports a login.
        if (是否登录)
        {
            label_ConnectionState.Text = ResourceStrings.GetString(6181);
            label_ConnectionState.BackColor = Color.LimeGreen;
            button_Upgrade.Enabled = true;
            return;
        }
        label_ConnectionState.Text = ResourceStrings.GetString(6182);
        this.label_ConnectionState.BackColor = this.BackColor;
        button_Upgrade.Enabled = false;
    }
    #endregion

    #region 升级
    /// <summary>
    /// 
    /// </summary>
    /// <param name="eventSender"></param>
    /// <param name="eventArgs"></param>
    private void button_Upgrade_Click(object eventSender, EventArgs eventArgs)
    {
        // AcceptButton can raise Click through the Enter key, so the disabled state is checked
        // here as well.
        if (!this.button_Upgrade.Enabled)
        {
            return;
        }
        if (!_是否登录)
        {
            Dialogs.ShowMessage(this, ResourceStrings.GetString(6179));
            button_Upgrade.Enabled = true;
            button_cancel.Enabled = true;
            return;
        }
        // Starts only when the worker exists and is idle; otherwise message 6178 is shown and the
        // buttons are left enabled.
        if (this.backgroundWorker != null && !this.backgroundWorker.IsBusy)
        {
            Cursor = Cursors.WaitCursor;
            textBox_Password.Enabled = false;
            button_Upgrade.Enabled = false;
            button_cancel.Enabled = false;
            if (_ConnectionMode == InterfaceType.USB)
            {
                // Resets the USB pipe before the worker starts, and only for USB connections.
                AppSession.GetUsbDevice().ResetPipe();
            }
            this.progressBar.Style = ProgressBarStyle.Marquee;
            // The worker gets the typed texts, read here on the window's thread.
            this.backgroundWorker.RunWorkerAsync(new string[] { textBox_Password.Text.Trim(), NewPassword.Text.Trim(), ConfirmPassword.Text.Trim() });
            return;
        }
        Dialogs.ShowMessage(this, ResourceStrings.GetString(6178));
        button_Upgrade.Enabled = true;
        button_cancel.Enabled = true;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="eventSender"></param>
    /// <param name="eventArgs"></param>
    private void DoUpgrade(object eventSender, DoWorkEventArgs eventArgs)
    {
        // Runs on the worker thread. Result is set to false first, and each early return leaves
        // the progress where it was.
        eventArgs.Result = false;
        BackgroundWorker bgWorker = eventSender as BackgroundWorker;
        string[] texts = (string[])eventArgs.Argument;
        if (bgWorker != null)
        {
            bgWorker.ReportProgress(0);
            // The key is cleared for the connection check and then set from the first text before
            // ConnectDevice, so the device session uses the typed key.
            DeviceProtocol.SetAesKey(string.Empty);
            if (!DeviceCheck.EnsureConnected(this, true))
            {
                return;
            }
            bgWorker.ReportProgress(50);
            DeviceProtocol.SetAesKey(texts[0]);
            int errorCode = 0;
            DeviceHeader deviceHeader = DeviceProtocol.ConnectDevice(OperationMode.WriteParam, ProtocolMode.ReadContinuous, out errorCode);
            if (deviceHeader != null)
            {
                // The new and confirm texts go out in this order with command codes 3 and 4. If
                // either send fails, message 6175 is shown and the remaining steps are skipped.
                if (!DeviceProtocol.SendStringCommand(texts[1], ProtocolMode.ReadContinuous, (byte)3))
                {
                    Dialogs.ShowMessage(this, ResourceStrings.GetString(6175));
                    return;
                }

                if (!DeviceProtocol.SendStringCommand(texts[2], ProtocolMode.ReadContinuous, (byte)4))
                {
                    Dialogs.ShowMessage(this, ResourceStrings.GetString(6175));
                    return;
                }
                // A failed command 10 still reports 100 but shows no message; a successful one
                // shows message 6166 first.
                if (!DeviceProtocol.SendCommand(ProtocolMode.ReadContinuous, (byte)10))
                {
                    bgWorker.ReportProgress(100);
                    return;
                }
                Dialogs.ShowMessage(this, ResourceStrings.GetString(6166));
                bgWorker.ReportProgress(100);
                return;
            }
            // An error code of 0 becomes 6165. The code doubles as the ID of the resource string
            // that is shown.
            if (errorCode == 0)
            {
                errorCode = 6165;
            }
            Dialogs.ShowMessage(this, ResourceStrings.GetString(errorCode));
        }
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="eventSender"></param>
    /// <param name="eventArgs"></param>
    private void UpgradeProgressChanged(object eventSender, ProgressChangedEventArgs eventArgs)
    {
        // Caps the value at Maximum only: with Maximum 100, a report of 150 shows as 100.
        progressBar.Value = (eventArgs.ProgressPercentage <= progressBar.Maximum) ? eventArgs.ProgressPercentage : progressBar.Maximum;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="eventSender"></param>
    /// <param name="eventArgs"></param>
    private void UpgradeCompleted(object eventSender, RunWorkerCompletedEventArgs eventArgs)
    {
        // Runs after every outcome of DoUpgrade. It ends the marquee, unlocks the inputs and
        // clears the bar for the next run.
        progressBar.Style = ProgressBarStyle.Blocks;
        textBox_Password.Enabled = true;
        button_Upgrade.Enabled = true;
        button_Upgrade.Focus();
        button_cancel.Enabled = true;
        Cursor = Cursors.Default;
        progressBar.Value = 0;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="eventSender"></param>
    /// <param name="eventArgs"></param>
    private void Upgrade_Window_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
    {
        AppSession.Unsubscribe();
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="eventSender"></param>
    /// <param name="eventArgs"></param>
    private void button_cancel_Click(object eventSender, EventArgs eventArgs)
    {
        // Sets DialogResult to Cancel before closing, so ShowDialog callers see Cancel.
        DialogResult = DialogResult.Cancel;
        Close();
    }
    #endregion

    /// <summary>
    /// 
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Places the controls in a 6-column, 8-row table; each of the three password boxes accepts up
    /// to 8 characters and masks them with '*'.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanel = new TableLayoutPanel();
        this.textBox_Password = new TextBox();
        this.progressBar = new ProgressBar();
        this.ConnectionState = new Label();
        this.label_ConnectionState = new Label();
        this.button_Upgrade = new Button();
        this.button_cancel = new Button();
        this.label_IDNo = new Label();
        this.NewPassword = new TextBox();
        this.label_password = new Label();
        this.ConfirmPassword = new TextBox();
        this.tableLayoutPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanel
        // 
        this.tableLayoutPanel.AutoSize = true;
        this.tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanel.BackgroundImageLayout = ImageLayout.None;
        this.tableLayoutPanel.ColumnCount = 6;
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanel.Controls.Add(this.ConfirmPassword, 2, 4);
        this.tableLayoutPanel.Controls.Add(this.label_password, 0, 4);
        this.tableLayoutPanel.Controls.Add(this.progressBar, 0, 6);
        this.tableLayoutPanel.Controls.Add(this.button_Upgrade, 3, 4);
        this.tableLayoutPanel.Controls.Add(this.button_cancel, 4, 4);
        this.tableLayoutPanel.Controls.Add(this.NewPassword, 2, 3);
        this.tableLayoutPanel.Controls.Add(this.label_ConnectionState, 2, 1);
        this.tableLayoutPanel.Controls.Add(this.ConnectionState, 3, 1);
        this.tableLayoutPanel.Controls.Add(this.textBox_Password, 4, 1);
        this.tableLayoutPanel.Controls.Add(this.label_IDNo, 0, 3);
        this.tableLayoutPanel.Location = new Point(-3, 4);
        this.tableLayoutPanel.Name = ResourceStrings2.GetString(-231503596);
        this.tableLayoutPanel.RowCount = 8;
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle());
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle());
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanel.Size = new Size(506, 196);
        this.tableLayoutPanel.TabIndex = 1;
        // 
        // textBox_Password
        // 
        this.textBox_Password.Anchor = AnchorStyles.Left;
        this.textBox_Password.Font = new Font(ResourceStrings2.GetString(-231503244), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.textBox_Password.Location = new Point(403, 23);
        this.textBox_Password.MaxLength = 8;
        this.textBox_Password.Name = ResourceStrings2.GetString(-231496787);
        this.textBox_Password.PasswordChar = '*';
        this.textBox_Password.Size = new Size(80, 23);
        this.textBox_Password.TabIndex = 87;
        // 
        // progressBar
        // 
        this.tableLayoutPanel.SetColumnSpan(this.progressBar, 6);
        this.progressBar.Dock = DockStyle.Bottom;
        this.progressBar.Location = new Point(3, 150);
        this.progressBar.Name = ResourceStrings2.GetString(-231496805);
        this.progressBar.Size = new Size(500, 23);
        this.progressBar.TabIndex = 1;
        // 
        // ConnectionState
        // 
        this.ConnectionState.Anchor = AnchorStyles.Right;
        this.ConnectionState.AutoSize = true;
        this.ConnectionState.Location = new Point(338, 28);
        this.ConnectionState.Name = ResourceStrings2.GetString(-231496818);
        this.ConnectionState.Size = new Size(59, 12);
        this.ConnectionState.TabIndex = 0;
        this.ConnectionState.Text = ResourceStrings2.GetString(-231496708);
        // 
        // label_ConnectionState
        // 
        this.label_ConnectionState.Anchor = AnchorStyles.None;
        this.label_ConnectionState.AutoSize = true;
        this.label_ConnectionState.BackColor = SystemColors.Control;
        this.label_ConnectionState.Font = new Font(ResourceStrings2.GetString(-231503244), 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.label_ConnectionState.Location = new Point(201, 24);
        this.label_ConnectionState.Name = ResourceStrings2.GetString(-231496723);
        this.label_ConnectionState.Size = new Size(76, 21);
        this.label_ConnectionState.TabIndex = 5;
        this.label_ConnectionState.Text = ResourceStrings2.GetString(-231496739);
        // 
        // button_Upgrade
        // 
        this.button_Upgrade.Anchor = AnchorStyles.Left;
        this.button_Upgrade.Location = new Point(322, 101);
        this.button_Upgrade.Name = ResourceStrings2.GetString(-231496758);
        this.button_Upgrade.Size = new Size(75, 23);
        this.button_Upgrade.TabIndex = 1;
        this.button_Upgrade.Text = ResourceStrings2.GetString(-231496761);
        this.button_Upgrade.UseVisualStyleBackColor = true;
        this.button_Upgrade.Click += new EventHandler(this.button_Upgrade_Click);
        // 
        // button_cancel
        // 
        this.button_cancel.Anchor = AnchorStyles.Right;
        this.button_cancel.DialogResult = DialogResult.Cancel;
        this.button_cancel.Location = new Point(408, 101);
        this.button_cancel.Name = ResourceStrings2.GetString(-231497166);
        this.button_cancel.Size = new Size(75, 23);
        this.button_cancel.TabIndex = 2;
        this.button_cancel.Text = ResourceStrings2.GetString(-231489843);
        this.button_cancel.UseVisualStyleBackColor = true;
        this.button_cancel.Click += new EventHandler(this.button_cancel_Click);
        // 
        // label_IDNo
        // 
        this.label_IDNo.Anchor = AnchorStyles.Right;
        this.label_IDNo.AutoSize = true;
        this.tableLayoutPanel.SetColumnSpan(this.label_IDNo, 2);
        this.label_IDNo.Location = new Point(80, 77);
        this.label_IDNo.Name = ResourceStrings2.GetString(-231497087);
        this.label_IDNo.Size = new Size(77, 12);
        this.label_IDNo.TabIndex = 88;
        this.label_IDNo.Text = ResourceStrings2.GetString(-231496980);
        // 
        // NewPassword
        // 
        this.NewPassword.Anchor = AnchorStyles.Left;
        this.NewPassword.Location = new Point(165, 73);
        this.NewPassword.Margin = new Padding(5, 3, 3, 3);
        this.NewPassword.MaxLength = 8;
        this.NewPassword.Name = ResourceStrings2.GetString(-231496993);
        this.NewPassword.PasswordChar = '*';
        this.NewPassword.Size = new Size(120, 21);
        this.NewPassword.TabIndex = 89;
        // 
        // label_password
        // 
        this.label_password.Anchor = AnchorStyles.Right;
        this.label_password.AutoSize = true;
        this.tableLayoutPanel.SetColumnSpan(this.label_password, 2);
        this.label_password.Location = new Point(80, 106);
        this.label_password.Name = ResourceStrings2.GetString(-231497414);
        this.label_password.Size = new Size(77, 12);
        this.label_password.TabIndex = 104;
        this.label_password.Text = ResourceStrings2.GetString(-231497434);
        // 
        // ConfirmPassword
        // 
        this.ConfirmPassword.Anchor = AnchorStyles.Left;
        this.ConfirmPassword.Location = new Point(165, 102);
        this.ConfirmPassword.Margin = new Padding(5, 3, 3, 3);
        this.ConfirmPassword.MaxLength = 8;
        this.ConfirmPassword.Name = ResourceStrings2.GetString(-231497463);
        this.ConfirmPassword.PasswordChar = '*';
        this.ConfirmPassword.Size = new Size(120, 21);
        this.ConfirmPassword.TabIndex = 105;
        // 
        // WriteProgressForm
        // 
        this.AcceptButton = this.button_Upgrade;
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.button_cancel;
        this.ClientSize = new Size(503, 179);
        this.Controls.Add(this.tableLayoutPanel);
        this.MaximizeBox = false;
        this.MaximumSize = new Size(519, 217);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(519, 217);
        this.Name = ResourceStrings2.GetString(-231497355);
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = ResourceStrings2.GetString(-231497066);
        this.FormClosing += new FormClosingEventHandler(this.Upgrade_Window_FormClosing);
        this.Load += new EventHandler(this.Upgrade_Window_Load);
        this.tableLayoutPanel.ResumeLayout(false);
        this.tableLayoutPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
