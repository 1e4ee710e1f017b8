/*
 * Runs a remote upgrade: a form that uploads a chosen file to a device connected over USB or TCP.
 * Load forces the IfUSB setting on, fills the combo boxes and calls their change handlers once, so
 * the upgrade type, connection and file mode start in step with the first items. Those handlers
 * open or drop the AppSession connection, whose callback OnConnectionChanged keeps isConnected,
 * interfaceType and the status controls current. The upgrade button starts a BackgroundWorker
 * whose DoWork either sends the file as it is or unzips a package into a temp folder and sends its
 * single matching file. Closing is refused while that worker runs.
 */
using JALBETIX.TR8500.Properties;
using JALBETIX.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ZipHelper;

public sealed class UpgradeForm : Form
{
	public delegate void StatusCallback(bool connected);
	private string title;
	private string witness;
	private BackgroundWorker bgwUpdater;
	/// <summary>
	/// Key of the selected FileTypeBox item (10, 9 or 12), cast to byte when the file is uploaded.
	/// </summary>
	private ushort remoteUpgradeType;
	private string filePath;
	/// <summary>
	/// Set by the UsingUSB combo, not by the connection: true sends the chosen file as it is, false
	/// treats it as a zip package to extract first.
	/// </summary>
	private bool UseUSB;
	private string tmpDir;
	/// <summary>
	/// Path of the last non-directory entry written by ExtractPackage; DoWork searches that entry's
	/// folder for the file to send.
	/// </summary>
	private string extractedFile;
	/// <summary>
	/// IfUSB value found at load, put back when the form closes.
	/// </summary>
	private bool previousIfUsb;
	private bool isConnected;
	/// <summary>
	/// Interface reported by the last connection callback; decides the USB pipe reset before an
	/// upgrade and the disconnect after a TCP upgrade.
	/// </summary>
	private InterfaceType interfaceType;
	private readonly ProductInfo product;
	private string productDescribe;
	private IContainer components;
	private ProgressBar UpdateProcessBar;
	private Label lbConnStatus;
	private Button UpdateButton;
	private Button ExitButton;
	private ComboBox FileTypeBox;
	private TextBox FilePathBox;
	private Button BrowseButton;
	private Button UpdateIPStatus;
	private TableLayoutPanel tlpNetwork;
	private IPAddressBox udbIP;
	private ComboBox UsingNetwork;
	private ComboBox UsingUSB;
	private TableLayoutPanel tlpTable;
	private TableLayoutPanel tlpInfo;
	private Label lbProdInfo;
	private TextBox LocalPort;
	public UpgradeForm(ProductInfo product, string prodDescribe)
	{
		InitializeComponent();
		// Kept for InitTexts, which runs at load and puts the product name and description in
		// lbProdInfo.
		this.product = product;
		productDescribe = prodDescribe;
	}
	private void InitTexts()
	{
		Text = ResourceStrings.GetString(544);
		UpdateButton.Text = ResourceStrings.GetString(6408);
		ExitButton.Text = ResourceStrings.GetString(6401);
		udbIP.Text = Settings.Default.UpdateIP;
		LocalPort.Text = ResourceStrings2.GetString(-231474854);
		lbProdInfo.Text = string.Format(ResourceStrings2.GetString(-231474858), product.ProductName, productDescribe);
		title = ResourceStrings.GetString(6662);
		witness = ResourceStrings.GetString(6663);
	}
	private void InitComboBoxes()
	{
		// DisplayMember and ValueMember must be set before DataSource here: the change handler
		// parses SelectedValue as a ushort, and without ValueMember that value would be the whole
		// pair, which does not parse.
		FileTypeBox.DisplayMember = "Value";
		FileTypeBox.ValueMember = "Key";
		List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
		list.Add(new KeyValuePair<int, string>(10, ResourceStrings.GetString(8733)));
		list.Add(new KeyValuePair<int, string>(9, ResourceStrings.GetString(8739)));
		list.Add(new KeyValuePair<int, string>(12, ResourceStrings.GetString(8735)));
		FileTypeBox.DataSource = list;
		FileTypeBox.SelectedIndex = 0;
		List<KeyValuePair<int, string>> list2 = new List<KeyValuePair<int, string>>();
		list2.Add(new KeyValuePair<int, string>(0, ResourceStrings2.GetString(-231474875) + ResourceStrings.GetString(546)));
		list2.Add(new KeyValuePair<int, string>(1, ResourceStrings2.GetString(-231474768) + ResourceStrings.GetString(546)));
		UsingNetwork.DataSource = list2;
		UsingNetwork.DisplayMember = "Value";
		UsingNetwork.ValueMember = "Key";
		List<KeyValuePair<int, string>> list3 = new List<KeyValuePair<int, string>>();
		list3.Add(new KeyValuePair<int, string>(0, ResourceStrings2.GetString(-231474773) + ResourceStrings.GetString(544)));
		list3.Add(new KeyValuePair<int, string>(1, ResourceStrings2.GetString(-231474778) + ResourceStrings.GetString(544)));
		UsingUSB.DataSource = list3;
		UsingUSB.DisplayMember = "Value";
		UsingUSB.ValueMember = "Key";
	}
	private void UpgradeForm_Load(object sender, EventArgs e)
	{
		previousIfUsb = Settings.Default.IfUSB;
		Settings.Default.IfUSB = true;
		Settings.Default.Save();
		InitTexts();
		InitComboBoxes();
		tmpDir = Path.GetTempPath() + ResourceStrings2.GetString(-231474798);
		// Value 0 keeps UseUSB false, so the package mode is the starting file mode.
		UsingUSB.SelectedValue = 0;
		bgwUpdater = new BackgroundWorker
		{
			WorkerReportsProgress = true
		};
		bgwUpdater.DoWork += Updater_DoWork;
		bgwUpdater.ProgressChanged += Updater_ProgressChanged;
		bgwUpdater.RunWorkerCompleted += Updater_RunWorkerCompleted;
		// The three handlers are called by hand so their state matches the first items:
		// remoteUpgradeType becomes 10, UsingNetwork index 0 starts a USB connection, and UseUSB
		// stays false.
		FileTypeBox_SelectedIndexChanged(FileTypeBox, null);
		UsingNetwork_SelectedIndexChanged(UsingNetwork, null);
		UsingUSB_SelectedIndexChanged(UsingUSB, null);
	}
	private void OnConnectionChanged(InterfaceType type, bool connected)
	{
		Logger.Write(string.Format(ResourceStrings2.GetString(-231474802), type.ToString(), connected.ToString()));
		// isConnected mirrors the last reported connection state. It decides whether the connect
		// button connects or disconnects, and whether choosing USB starts a USB connection.
		isConnected = connected;
		interfaceType = type;
		UpdateConnectionStatus(connected);
	}
	private void UpdateConnectionStatus(bool con)
	{
		object[] args;
		// Called from threads other than the UI thread, the method re-runs itself there through
		// Invoke with the same flag.
		if (InvokeRequired)
		{
			StatusCallback d = UpdateConnectionStatus;
			args = new object[]
			{
				con
			};
			Invoke(d, args);
			return;
		}
		// Without a window handle there are no controls to update, so the call does nothing.
		if (IsHandleCreated)
		{
			if (con)
			{
				lbConnStatus.Text = ResourceStrings.GetString(6181);
				lbConnStatus.BackColor = Color.LimeGreen;
				UpdateButton.Enabled = true;
				// While connected the IP and port boxes are locked and the connect button turns
				// into a disconnect button.
				udbIP.Enabled = false;
				LocalPort.Enabled = false;
				UpdateIPStatus.Text = ResourceStrings.GetString(2458);
				return;
			}
			lbConnStatus.Text = ResourceStrings.GetString(6182);
			lbConnStatus.BackColor = BackColor;
			UpdateButton.Enabled = false;
			udbIP.Enabled = true;
			LocalPort.Enabled = true;
			UpdateIPStatus.Text = ResourceStrings.GetString(546);
		}
	}
	private void Updater_DoWork(object sender, DoWorkEventArgs e)
	{
		e.Result = false;
		BackgroundWorker backgroundWorker = sender as BackgroundWorker;
		if (backgroundWorker == null)
		{
			return;
		}
		backgroundWorker.ReportProgress(0);
		DeviceProtocol.SetAesKey(string.Empty);
		backgroundWorker.ReportProgress(1);
		// Each failure branch returns early, so only a completed upload reaches the final command
		// and message.
		if (!DeviceCheck.EnsureConnected(this, true))
		{
			return;
		}
		if (!File.Exists(filePath))
		{
			Dialogs.ShowMessage(this, ResourceStrings.GetString(6212));
			return;
		}
		if (UseUSB)
		{
			// File mode: the chosen file goes to the device unchanged, in the BOOT operation mode.
			FileInfo fileInfo = new FileInfo(filePath);
			if (!DeviceProtocol.UploadFile(this, (byte)remoteUpgradeType, OperationMode.RemoteUpgradeBOOT, fileInfo))
			{
				return;
			}
		}
		else
		{
			if (!ExtractPackage(filePath))
			{
				Dialogs.ShowMessage(this, ResourceStrings.GetString(8743));
				return;
			}
			string directoryName = Path.GetDirectoryName(extractedFile);
			DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
			// Exactly one file in the extracted folder must match the pattern; with none or
			// several the upgrade stops and the folder is deleted.
			FileInfo[] files = directoryInfo.GetFiles(ResourceStrings2.GetString(-231474719));
			if (files.Length != 1)
			{
				if (Directory.Exists(directoryName))
				{
					Directory.Delete(directoryName, true);
				}
				return;
			}
			// The temp folder is deleted whether this upload succeeds or fails.
			if (!DeviceProtocol.UploadFile(this, (byte)remoteUpgradeType, OperationMode.RemoteUpgradeApp, files[0]))
			{
				if (Directory.Exists(directoryName))
				{
					Directory.Delete(directoryName, true);
				}
				return;
			}
			if (Directory.Exists(directoryName))
			{
				Directory.Delete(directoryName, true);
			}
		}
		Logger.Write(ResourceStrings2.GetString(-231474723));
		DeviceProtocol.SendCommand(ProtocolMode.Default, 10);
		Dialogs.ShowMessage(this, ResourceStrings.GetString(6211));
		// After a TCP upgrade the session is closed and the status controls are reset through
		// OnConnectionChanged.
		if (interfaceType == InterfaceType.TCP)
		{
			AppSession.Disconnect();
			Logger.Write(ResourceStrings2.GetString(-231474750));
			OnConnectionChanged(InterfaceType.TCP, false);
		}
	}
	private void Updater_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		int value;
		// Caps the reported value at the bar's Maximum before it is assigned.
		if (e.ProgressPercentage <= UpdateProcessBar.Maximum)
		{
			value = e.ProgressPercentage;
		}
		else
		{
			value = UpdateProcessBar.Maximum;
		}
		UpdateProcessBar.Value = value;
	}
	private void Updater_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		// The UI is always restored here, whatever DoWork returned; an error it threw is shown.
		if (e.Error != null)
		{
			Dialogs.ShowMessage(this, e.Error.Message);
		}
		UpdateProcessBar.Style = ProgressBarStyle.Blocks;
		SetBusy(false);
		Cursor = Cursors.Default;
		UpdateProcessBar.Value = 0;
	}
	private void UpdateButton_Click(object sender, EventArgs e)
	{
		if (string.IsNullOrEmpty(FilePathBox.Text))
		{
			MessageBox.Show(ResourceStrings.GetString(7999));
			return;
		}
		// The empty-path check comes first, so a missing file is reported even when the button is
		// disabled.
		if (!UpdateButton.Enabled)
		{
			return;
		}
		if (bgwUpdater != null && !bgwUpdater.IsBusy)
		{
			Cursor = Cursors.WaitCursor;
			SetBusy(true);
			// A USB connection has its pipe reset before the worker starts sending.
			if (interfaceType == InterfaceType.USB)
			{
				AppSession.GetUsbDevice().ResetPipe();
			}
			UpdateProcessBar.Style = ProgressBarStyle.Marquee;
			bgwUpdater.RunWorkerAsync();
			return;
		}
		// Reached when the worker is missing or already running; both buttons are enabled again.
		ExitButton.Enabled = true;
		UpdateButton.Enabled = true;
	}
	private void ExitButton_Click(object sender, EventArgs e)
	{
		Close();
	}
	private void SetBusy(bool busy)
	{
		// Every input control sits inside tlpTable, so one flag locks or frees the whole form.
		tlpTable.Enabled = !busy;
	}
	private void UpgradeForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		// A running upgrade keeps the window open. Otherwise closing drops the session, then saves
		// the IP and the original IfUSB value.
		if (bgwUpdater != null && bgwUpdater.IsBusy)
		{
			e.Cancel = true;
			return;
		}
		AppSession.Disconnect();
		Settings.Default.IfUSB = previousIfUsb;
		Settings.Default.UpdateIP = udbIP.Text;
		Settings.Default.Save();
	}
	private void FileTypeBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Throws if SelectedValue is not a number, which is why InitComboBoxes sets ValueMember
		// before DataSource.
		remoteUpgradeType = ushort.Parse(FileTypeBox.SelectedValue.ToString());
	}
	private void BrowseButton_Click(object sender, EventArgs e)
	{
		SelectFile();
	}
	private bool SelectFile()
	{
		OpenFileDialog openFileDialog = new OpenFileDialog();
		openFileDialog.Filter = ResourceStrings2.GetString(-231475164);
		// The file filter follows the file mode: one list for files sent as they are, another for
		// packages.
		if (UseUSB)
		{
			openFileDialog.Filter = ResourceStrings2.GetString(-231475190);
		}
		openFileDialog.ValidateNames = true;
		openFileDialog.CheckFileExists = true;
		openFileDialog.CheckPathExists = true;
		if (openFileDialog.ShowDialog() == DialogResult.OK)
		{
			filePath = openFileDialog.FileName;
			FilePathBox.Text = filePath;
			return true;
		}
		return false;
	}
	private void UpdateIPStatus_Click(object sender, EventArgs e)
	{
		try
		{
			// Works as a toggle: a live session is dropped, otherwise a TCP connection is started.
			if (isConnected)
			{
				Logger.Write(ResourceStrings2.GetString(-231475074));
				AppSession.Disconnect();
				OnConnectionChanged(InterfaceType.None, false);
				UpdateProcessBar.Style = ProgressBarStyle.Blocks;
				UpdateProcessBar.Value = 0;
				udbIP.Enabled = true;
				LocalPort.Enabled = true;
			}
			else
			{
				Logger.Write(ResourceStrings2.GetString(-231475099));
				IPAddress iPAddress;
				// An IP that does not parse does nothing. A port that is not numeric or is above
				// 65535 (for example 70000) makes Convert throw, and the catch below only logs it.
				if (IPAddress.TryParse(udbIP.Text, out iPAddress))
				{
					string iPvFourAddress = iPAddress.ToString();
					ushort localPort = Convert.ToUInt16(LocalPort.Text);
					LocalPort.Enabled = false;
					// The outcome of the connection arrives later through OnConnectionChanged, not
					// as a return value.
					AppSession.ConnectTcp(new AppSession.StartCallback(OnConnectionChanged), iPvFourAddress, localPort);
				}
			}
		}
		catch (Exception ex)
		{
			Logger.Write(ex.ToString());
			Logger.Write(ex.StackTrace);
		}
	}
	private bool ExtractPackage(string fileName)
	{
		try
		{
			InflateZipFile inflateZipFile = new InflateZipFile();
			inflateZipFile.OpenZipFile(fileName);
			List<FileHeader> zipDir = inflateZipFile.ZipDir;
			// A trailing separator is added, so a sibling such as temp\abcd does not pass the
			// prefix test for base temp\abc.
			string basePath = Path.GetFullPath(tmpDir);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			foreach (FileHeader dirEntry in zipDir)
			{
				string pathName = string.Format(ResourceStrings2.GetString(-231496859), tmpDir, dirEntry.FileName);
				// Each entry must resolve inside the temp folder; one that climbs out with ".."
				// throws, and extraction reports it and returns false.
				if (!Path.GetFullPath(pathName).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
				{
					throw new InvalidDataException(dirEntry.FileName);
				}
				if ((dirEntry.FileAttr & FileAttributes.Directory) != 0)
				{
					if (!Directory.Exists(pathName))
					{
						Directory.CreateDirectory(pathName);
					}
				}
				else
				{
					inflateZipFile.DecompressZipFile(dirEntry, null, pathName, true, true);
					// Overwritten for each file entry, so only the last file's folder is used
					// later.
					extractedFile = pathName;
				}
			}
			return true;
		}
		catch (Exception ex)
		{
			MessageBox.Show(string.Format(ResourceStrings2.GetString(-231475124), fileName, ex.ToString(), ResourceStrings.GetString(8745)));
			return false;
		}
	}
	private void UsingNetwork_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			// The int test skips calls made while SelectedValue is not yet a Key, such as when
			// DataSource is assigned before ValueMember.
			if (UsingNetwork.SelectedValue is int)
			{
				int type = (int)UsingNetwork.SelectedValue;
				// The IP and port panel can only be used in network mode.
				tlpNetwork.Enabled = type == 1;
				// Value 0 means USB: any TCP session is dropped first, then USB connects only if
				// nothing is connected.
				if (type == 0)
				{
					if (AppSession.GetInterfaceType() == InterfaceType.TCP)
					{
						Logger.Write(ResourceStrings2.GetString(-231475017));
						AppSession.Disconnect();
						OnConnectionChanged(InterfaceType.None, false);
					}
					if (!isConnected)
					{
						Logger.Write(ResourceStrings2.GetString(-231475065));
						AppSession.ConnectUsb(new AppSession.StartCallback(OnConnectionChanged));
					}
				}
				else
				{
					Logger.Write(ResourceStrings2.GetString(-231474986));
					AppSession.Disconnect();
					OnConnectionChanged(InterfaceType.None, false);
				}
			}
		}
		catch (Exception ex)
		{
			Logger.Write(ex.ToString());
			Logger.Write(ex.StackTrace);
		}
	}
	private void UsingUSB_SelectedIndexChanged(object sender, EventArgs e)
	{
		bool wasUsb = UseUSB;
		if (UsingUSB.SelectedValue is int)
		{
			UseUSB = ((int)UsingUSB.SelectedValue == 1);
			// Switching file mode clears the chosen path, because the two modes accept different
			// kinds of file.
			if (wasUsb != UseUSB)
			{
				filePath = string.Empty;
				FilePathBox.Text = filePath;
			}
		}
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
	/// Builds the layout: a 7 by 10 table with fixed 20-pixel margin rows and columns. It also
	/// wires the events, so the change handlers can already fire while InitComboBoxes assigns data
	/// sources.
	/// </summary>
	private void InitializeComponent()
	{
		BrowseButton = new Button();
		UpdateProcessBar = new ProgressBar();
		UpdateButton = new Button();
		lbConnStatus = new Label();
		tlpNetwork = new TableLayoutPanel();
		udbIP = new IPAddressBox();
		UpdateIPStatus = new Button();
		LocalPort = new TextBox();
		FilePathBox = new TextBox();
		ExitButton = new Button();
		FileTypeBox = new ComboBox();
		UsingNetwork = new ComboBox();
		UsingUSB = new ComboBox();
		tlpTable = new TableLayoutPanel();
		tlpInfo = new TableLayoutPanel();
		lbProdInfo = new Label();
		tlpNetwork.SuspendLayout();
		tlpTable.SuspendLayout();
		tlpInfo.SuspendLayout();
		SuspendLayout();
		BrowseButton.Dock = DockStyle.Fill;
		BrowseButton.Location = new Point(530, 156);
		BrowseButton.Name = "BrowseButton";
		BrowseButton.Size = new Size(44, 21);
		BrowseButton.TabIndex = 22;
		BrowseButton.Text = "...";
		BrowseButton.UseVisualStyleBackColor = true;
		BrowseButton.Click += new EventHandler(BrowseButton_Click);
		tlpTable.SetColumnSpan(UpdateProcessBar, 5);
		UpdateProcessBar.Dock = DockStyle.Fill;
		UpdateProcessBar.Location = new Point(23, 232);
		UpdateProcessBar.Name = "UpdateProcessBar";
		UpdateProcessBar.Size = new Size(551, 24);
		UpdateProcessBar.TabIndex = 1;
		UpdateButton.Anchor = AnchorStyles.None;
		tlpTable.SetColumnSpan(UpdateButton, 2);
		UpdateButton.Location = new Point(88, 203);
		UpdateButton.Name = "UpdateButton";
		UpdateButton.Size = new Size(75, 23);
		UpdateButton.TabIndex = 1;
		UpdateButton.Text = "开始升级";
		UpdateButton.UseVisualStyleBackColor = true;
		UpdateButton.Click += new EventHandler(UpdateButton_Click);
		lbConnStatus.Anchor = AnchorStyles.None;
		lbConnStatus.AutoSize = true;
		lbConnStatus.BackColor = SystemColors.Control;
		lbConnStatus.Font = new Font("微软雅黑", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 134);
		lbConnStatus.Location = new Point(82, 14);
		lbConnStatus.Name = "lbConnStatus";
		lbConnStatus.Size = new Size(76, 21);
		lbConnStatus.TabIndex = 5;
		lbConnStatus.Text = "未连接";
		tlpNetwork.ColumnCount = 2;
		tlpTable.SetColumnSpan(tlpNetwork, 2);
		tlpNetwork.ColumnStyles.Add(new ColumnStyle());
		tlpNetwork.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 88f));
		tlpNetwork.Controls.Add(udbIP, 0, 0);
		tlpNetwork.Controls.Add(UpdateIPStatus, 1, 0);
		tlpNetwork.Controls.Add(LocalPort, 0, 1);
		tlpNetwork.Dock = DockStyle.Fill;
		tlpNetwork.Location = new Point(23, 49);
		tlpNetwork.Name = "tlpNetwork";
		tlpNetwork.RowCount = 3;
		tlpNetwork.RowStyles.Add(new RowStyle());
		tlpNetwork.RowStyles.Add(new RowStyle());
		tlpNetwork.RowStyles.Add(new RowStyle());
		tlpNetwork.Size = new Size(205, 55);
		tlpNetwork.TabIndex = 37;
		udbIP.AllowInternalTab = false;
		udbIP.Anchor = AnchorStyles.Left;
		udbIP.AutoHeight = true;
		udbIP.BackColor = SystemColors.Window;
		udbIP.BorderStyle = BorderStyle.Fixed3D;
		udbIP.Cursor = Cursors.IBeam;
		udbIP.Location = new Point(3, 3);
		udbIP.MinimumSize = new Size(96, 21);
		udbIP.Name = "udbIP";
		udbIP.ReadOnly = false;
		udbIP.Size = new Size(111, 21);
		udbIP.TabIndex = 24;
		udbIP.Text = "...";
		UpdateIPStatus.Dock = DockStyle.Fill;
		UpdateIPStatus.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
		UpdateIPStatus.Location = new Point(120, 3);
		UpdateIPStatus.Name = "UpdateIPStatus";
		tlpNetwork.SetRowSpan(UpdateIPStatus, 2);
		UpdateIPStatus.Size = new Size(82, 48);
		UpdateIPStatus.TabIndex = 1;
		UpdateIPStatus.Text = "按钮：连接";
		UpdateIPStatus.UseVisualStyleBackColor = true;
		UpdateIPStatus.Click += new EventHandler(UpdateIPStatus_Click);
		LocalPort.BackColor = SystemColors.Window;
		LocalPort.Location = new Point(3, 30);
		LocalPort.Name = "LocalPort";
		LocalPort.Size = new Size(111, 21);
		LocalPort.TabIndex = 37;
		LocalPort.Text = "1025";
		tlpTable.SetColumnSpan(FilePathBox, 3);
		FilePathBox.Dock = DockStyle.Fill;
		FilePathBox.Location = new Point(169, 156);
		FilePathBox.Name = "FilePathBox";
		FilePathBox.ReadOnly = true;
		FilePathBox.Size = new Size(355, 21);
		FilePathBox.TabIndex = 21;
		ExitButton.Anchor = AnchorStyles.None;
		tlpTable.SetColumnSpan(ExitButton, 2);
		ExitButton.DialogResult = DialogResult.Cancel;
		ExitButton.Location = new Point(416, 203);
		ExitButton.Name = "ExitButton";
		ExitButton.Size = new Size(75, 23);
		ExitButton.TabIndex = 2;
		ExitButton.Text = "退出程序";
		ExitButton.UseVisualStyleBackColor = true;
		ExitButton.Click += new EventHandler(ExitButton_Click);
		FileTypeBox.Dock = DockStyle.Fill;
		FileTypeBox.DropDownStyle = ComboBoxStyle.DropDownList;
		FileTypeBox.FormattingEnabled = true;
		FileTypeBox.Location = new Point(23, 156);
		FileTypeBox.Name = "FileTypeBox";
		FileTypeBox.Size = new Size(140, 20);
		FileTypeBox.TabIndex = 19;
		FileTypeBox.SelectedIndexChanged += new EventHandler(FileTypeBox_SelectedIndexChanged);
		tlpTable.SetColumnSpan(UsingNetwork, 2);
		UsingNetwork.Dock = DockStyle.Fill;
		UsingNetwork.DropDownStyle = ComboBoxStyle.DropDownList;
		UsingNetwork.FormattingEnabled = true;
		UsingNetwork.Location = new Point(23, 23);
		UsingNetwork.Name = "UsingNetwork";
		UsingNetwork.Size = new Size(205, 20);
		UsingNetwork.TabIndex = 1;
		UsingNetwork.SelectedIndexChanged += new EventHandler(UsingNetwork_SelectedIndexChanged);
		UsingUSB.Dock = DockStyle.Fill;
		UsingUSB.DropDownStyle = ComboBoxStyle.DropDownList;
		UsingUSB.FormattingEnabled = true;
		UsingUSB.Location = new Point(23, 130);
		UsingUSB.Name = "UsingUSB";
		UsingUSB.Size = new Size(140, 20);
		UsingUSB.TabIndex = 0;
		UsingUSB.SelectedIndexChanged += new EventHandler(UsingUSB_SelectedIndexChanged);
		tlpTable.ColumnCount = 7;
		tlpTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tlpTable.ColumnStyles.Add(new ColumnStyle());
		tlpTable.ColumnStyles.Add(new ColumnStyle());
		tlpTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tlpTable.ColumnStyles.Add(new ColumnStyle());
		tlpTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
		tlpTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tlpTable.Controls.Add(tlpInfo, 4, 1);
		tlpTable.Controls.Add(BrowseButton, 5, 5);
		tlpTable.Controls.Add(UpdateProcessBar, 1, 8);
		tlpTable.Controls.Add(tlpNetwork, 1, 2);
		tlpTable.Controls.Add(UpdateButton, 1, 7);
		tlpTable.Controls.Add(UsingNetwork, 1, 1);
		tlpTable.Controls.Add(ExitButton, 4, 7);
		tlpTable.Controls.Add(UsingUSB, 1, 4);
		tlpTable.Controls.Add(FileTypeBox, 1, 5);
		tlpTable.Controls.Add(FilePathBox, 2, 5);
		tlpTable.Dock = DockStyle.Fill;
		tlpTable.Location = new Point(0, 0);
		tlpTable.Name = "tlpTable";
		tlpTable.RowCount = 10;
		tlpTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tlpTable.RowStyles.Add(new RowStyle());
		tlpTable.RowStyles.Add(new RowStyle());
		tlpTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tlpTable.RowStyles.Add(new RowStyle());
		tlpTable.RowStyles.Add(new RowStyle());
		tlpTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tlpTable.RowStyles.Add(new RowStyle());
		tlpTable.RowStyles.Add(new RowStyle());
		tlpTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tlpTable.Size = new Size(597, 269);
		tlpTable.TabIndex = 3;
		tlpInfo.ColumnCount = 1;
		tlpTable.SetColumnSpan(tlpInfo, 2);
		tlpInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tlpInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tlpInfo.Controls.Add(lbConnStatus, 0, 0);
		tlpInfo.Controls.Add(lbProdInfo, 0, 1);
		tlpInfo.Dock = DockStyle.Fill;
		tlpInfo.Location = new Point(334, 23);
		tlpInfo.Name = "tlpInfo";
		tlpInfo.RowCount = 2;
		tlpTable.SetRowSpan(tlpInfo, 4);
		tlpInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 40f));
		tlpInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 60f));
		tlpInfo.Size = new Size(240, 127);
		tlpInfo.TabIndex = 4;
		lbProdInfo.Anchor = AnchorStyles.None;
		lbProdInfo.AutoSize = true;
		lbProdInfo.Font = new Font("微软雅黑", 18f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lbProdInfo.Location = new Point(62, 75);
		lbProdInfo.Name = "lbProdInfo";
		lbProdInfo.Size = new Size(115, 27);
		lbProdInfo.TabIndex = 38;
		lbProdInfo.Text = "500017010";
		base.AutoScaleDimensions = new SizeF(6f, 12f);
		base.AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(597, 269);
		base.Controls.Add(tlpTable);
		MaximizeBox = false;
		MinimizeBox = false;
		base.Name = "UpgradeRemoteForm";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "PelmeTo产品 订制化远程升级程序";
		FormClosing += new FormClosingEventHandler(UpgradeForm_FormClosing);
		Load += new EventHandler(UpgradeForm_Load);
		tlpNetwork.ResumeLayout(false);
		tlpNetwork.PerformLayout();
		tlpTable.ResumeLayout(false);
		tlpTable.PerformLayout();
		tlpInfo.ResumeLayout(false);
		tlpInfo.PerformLayout();
		ResumeLayout(false);
	}
}
