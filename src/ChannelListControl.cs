/*
 * Shows the host's channel records in a grid and lets the user add, delete and edit them. On Load
 * it sets the localized texts, binds the grid to the collection from
 * radio.GetComponents().Records() and registers OnDataChanged, so a reload from the host rebinds
 * the grid. Add and delete change that collection and rebind the grid, and the buttons are enabled
 * by comparing the record count with GetRecordCapacity(). The type combo writes Kind straight onto
 * the bound record, while start and stop edits are checked in CellEndEdit and saved through
 * ReplaceItem. RowPostPaint draws row numbers and pushes record values into the cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ChannelListControl : UserControl
{
    ChannelHost         radio;
    /// <summary>
    /// The bound collection, replaced on each LoadChannels; every add, delete and save acts on it,
    /// so it must be loaded before the buttons or edits are used.
    /// </summary>
    ItemCollection      _decoderSettingLists;

    IContainer                  components;
    TableLayoutPanel            tlpLayout;
    DataGridView                dgvDecoderList;
    Label                       gbBasicSetting;
    Button                      btnDel;
    Button                      btnAdd;
    DataGridViewTextBoxColumn   TransGroupColumn;
    DataGridViewComboBoxColumn  TransTypeColumn;
    DataGridViewTextBoxColumn   TransCodeColumn;
    DataGridViewTextBoxColumn   RecvCodeColumn;

#region Construction and Destruction

    public ChannelListControl( ref ChannelHost radio )
    {
      InitializeComponent();

      this.radio = radio;
    }

    protected override void Dispose( Boolean disposing )
    {
      if( disposing && components != null )
        components.Dispose();

      base.Dispose( disposing );
    }

#endregion

#region Event Handlers

    /// <summary>
    /// ApplyTexts runs before LoadChannels so the type column already has its Key/Value list when
    /// rows are bound.
    /// </summary>
    private void ChannelListControl_Load( object sender, EventArgs e )
    {
      ApplyTexts();
      LoadChannels();
      this.radio.GetComponents().RegisterReload( new MethodInvoker( OnDataChanged ) );
    }

    private void OnDataChanged()
    {
      LoadChannels();
    }

#endregion

#region Private Implementation

    /// <summary>
    /// Header and button texts set here replace those from InitializeComponent. The type column
    /// lists pairs with Byte keys 0 and 1, and ValueMember is Key, so a cell's value is a Byte that
    /// matches record.Kind directly.
    /// </summary>
    private void ApplyTexts()
    {
        this.gbBasicSetting.Text                     =  ResourceStrings.GetString( 4892 );
        this.TransGroupColumn.HeaderText      =  ResourceStrings.GetString( 3846 );
        this.TransTypeColumn.HeaderText       =  ResourceStrings.GetString( 4893 );
        this.TransCodeColumn.HeaderText       =  ResourceStrings.GetString( 3338 );
        this.RecvCodeColumn.HeaderText        =  ResourceStrings.GetString( 3339 );
        this.btnAdd.Text                             =  ResourceStrings.GetString( 1280 );
        this.btnDel.Text                             =  ResourceStrings.GetString( 1281 );

        // 发射类型
        List<KeyValuePair<Byte, String>>  lstType  =  new List<KeyValuePair<Byte, String>>();
        lstType.Add( new KeyValuePair<Byte, String>( (Byte)0, ResourceStrings.GetString( 1927 ) ) );
        lstType.Add( new KeyValuePair<Byte, String>( (Byte)1, ResourceStrings.GetString( 6665 ) ) );
        this.TransTypeColumn.DisplayMember           =  "Value";
        this.TransTypeColumn.ValueMember             =  "Key";
        this.TransTypeColumn.DataSource              =  lstType;
    }

    /// <summary>
    /// Delete is enabled only when there is more than one record and a current row, so the button
    /// cannot remove the last record; with several records but no current row, its state is left as
    /// it was. Add stays enabled while the count is below capacity: with a capacity of 16, a count
    /// of 15 enables it and a count of 16 disables it.
    /// </summary>
    void SetAddBtnEnableState()
    {
      if( _decoderSettingLists.Count > 1 )
      {
          if( dgvDecoderList.CurrentRow != null )
          {
              btnDel.Enabled = true;
          }
      }
      else
      {
          btnDel.Enabled  =  false;
      }

      if( _decoderSettingLists.Count < radio.GetComponents().GetRecordCapacity() )   btnAdd.Enabled = true;
      else                                                                  btnAdd.Enabled = false;
    }

    public void LoadChannels()
    {
        // Unbinding first makes the grid drop the old rows; an empty collection leaves the grid
        // unbound and showing no rows.
        this.dgvDecoderList.DataSource                 =  null;

        this._decoderSettingLists = radio.GetComponents().Records();
        if( this._decoderSettingLists.Count > 0 )
        {
            this.dgvDecoderList.AutoGenerateColumns    =  false;
            this.dgvDecoderList.DataSource             =  this._decoderSettingLists;
        }

        UpdateGridState();
    }

    public void UpdateGridState()
    {
        // Without record support the whole layout, grid and buttons included, is disabled, and the
        // button states are not recomputed.
        if( !radio.GetFeatureSet().HasRecords() )
        {
            this.tlpLayout.Enabled                     =  false;
            return;
        }

        this.tlpLayout.Enabled                         =  true;
        SetAddBtnEnableState();
    }

    private void DataGridView1_RowPostPaint( Object sender , DataGridViewRowPostPaintEventArgs e )
    {
      // Draws the 1-based row number right-aligned in the row header, inset 4 pixels from its
      // right edge.
      Rectangle  headerBounds    =  new Rectangle( e.RowBounds.Location.X , e.RowBounds.Location.Y , dgvDecoderList.RowHeadersWidth - 4 , e.RowBounds.Height );
      TextRenderer.DrawText( e.Graphics , ( e.RowIndex + 1 ).ToString() , dgvDecoderList.RowHeadersDefaultCellStyle.Font , headerBounds , dgvDecoderList.RowHeadersDefaultCellStyle.ForeColor , TextFormatFlags.Right | TextFormatFlags.VerticalCenter );

      // Cells are then filled from the bound record by column Name; DESIndexColumn is the Name
      // given to the hidden TransGroupColumn.
      ChannelRecord record = (ChannelRecord)dgvDecoderList.Rows[e.RowIndex].DataBoundItem;

      ShowValue( dgvDecoderList.Rows[ e.RowIndex ].Cells[ "DESIndexColumn" ] , record.GetId().ToString() );
      ShowValue( dgvDecoderList.Rows[ e.RowIndex ].Cells[ "TransTypeColumn" ] , record.Kind );
      ShowValue( dgvDecoderList.Rows[ e.RowIndex ].Cells[ "TransCodeColumn" ] , record.Start.ToString() );
      ShowValue( dgvDecoderList.Rows[e.RowIndex].Cells["RecvCodeColumn"] , record.Stop.ToString() );
    }

    /// <summary>
    /// Writes a cell only when its value changes: a written cell is painted again, so writing the
    /// same value on every paint would repaint the grid without end.
    /// </summary>
    private static void ShowValue( DataGridViewCell cell , Object value )
    {
      if( !Object.Equals( cell.Value , value ) )   cell.Value = value;
    }

    private void btnAdd_Click( object sender , EventArgs e )
    {
        // Commits any open edit first, so CellEndEdit runs against the current list before a row
        // is added.
        dgvDecoderList.EndEdit();

        if( _decoderSettingLists.Count >= radio.GetComponents().GetRecordCapacity() )
            return;

        ChannelRecord setting = new ChannelRecord();
        _decoderSettingLists.Add(setting);
        // Clearing DataSource and binding again makes the grid show the appended record as a new
        // row.
        dgvDecoderList.DataSource = null;
        dgvDecoderList.AutoGenerateColumns = false;
        dgvDecoderList.DataSource = _decoderSettingLists;
        SetAddBtnEnableState();
    }

    private void btnDel_Click( object sender , EventArgs e )
    {
        if( dgvDecoderList.CurrentRow == null )
            return;
        ChannelRecord selected = (ChannelRecord)dgvDecoderList.CurrentRow.DataBoundItem;
        if( _decoderSettingLists == null )
            return;
        for( int i = 0 ; i < _decoderSettingLists.Count ; i++ )
        {
            // Entries are matched by their GetId() value, and only the first match is removed.
            if( selected.GetId().Equals(_decoderSettingLists[i].GetId())  )
            {
                _decoderSettingLists.RemoveAt( i );
                break;
            }
        }

        this.dgvDecoderList.DataSource = null;
        // The list raises no change events, so the window's position for it may still point at
        // the removed row; refreshing brings it back into the list before the grid binds it.
        ((CurrencyManager)this.dgvDecoderList.BindingContext[_decoderSettingLists]).Refresh();
        this.dgvDecoderList.DataSource = _decoderSettingLists;
        dgvDecoderList.AutoGenerateColumns = false;

        SetAddBtnEnableState();
    }

    private void dgvDecoderList_CellClick( Object sender , DataGridViewCellEventArgs e )
    {
    }

    /// <summary>
    /// Rebuilds the row as a new record from cells 0 to 3 (ID, kind, start, stop), so the column
    /// order set in InitializeComponent matters. Any parse failure, such as an empty ID or a value
    /// too large for its type, ends in the empty catch, and nothing is saved.
    /// </summary>
    private void dgvDecoderList_CellEndEdit( Object sender , DataGridViewCellEventArgs e )
    {
        Boolean changed  = false;

        ChannelRecord current = (ChannelRecord)dgvDecoderList.Rows[e.RowIndex].DataBoundItem;

        ChannelRecord edited  =  new ChannelRecord();
        Int32 rowIndex  =  e.RowIndex;

        try
        {
            edited.SetId( Byte.Parse( dgvDecoderList[ 0 , rowIndex ].Value.ToString() ) );

            edited.Kind  =  Byte.Parse( dgvDecoderList[ 1 , rowIndex ].Value.ToString() );

            if( dgvDecoderList[2, rowIndex].Value != null )
            {
                UInt32 transmitCode = UInt32.Parse(dgvDecoderList[2, rowIndex].Value.ToString());
                // A start outside 1 to 16776415 keeps the old start without resetting the cell.
                // Within that range, a new start is accepted only if it is not above the current
                // stop. For example, with start 100 and stop 200, typing 150 saves, 250 resets the
                // cell to 100, and 0 keeps 100.
                if (transmitCode > 16776415 || transmitCode <= 0)
                    edited.Start = current.Start;
                else
                {
                    if (transmitCode != current.Start)
                    {
                        if (transmitCode > current.Stop)
                        {
                            dgvDecoderList[2, rowIndex].Value = current.Start.ToString();
                            edited.Start = current.Start;
                        }
                        else
                        {
                            edited.Start = transmitCode;
                            changed = true;
                        }
                    }
                    else
                        edited.Start = transmitCode;
                }
            }
            else
            {
                dgvDecoderList[2, rowIndex].Value = current.Start.ToString();
                edited.Start = current.Start;
            }
            if( dgvDecoderList[ 3 , rowIndex ].Value != null )
            {
                UInt32 receiveCode = UInt32.Parse( dgvDecoderList[ 3 , rowIndex ].Value.ToString() );
                // Stop follows the same range rule and is accepted only when it is not below the
                // current start, meaning the start as it was before this edit.
                if( receiveCode > 16776415 || receiveCode <= 0 )
                    edited.Stop = current.Stop;
                else
                {
                    if (receiveCode != current.Stop)
                    {
                        if (current.Start > receiveCode)
                        {
                            dgvDecoderList[3, rowIndex].Value = current.Stop.ToString();
                            edited.Stop = current.Stop;
                        }
                        else
                        {
                            edited.Stop = receiveCode;
                            changed = true;
                        }
                    }
                    else
                        edited.Stop = receiveCode;
                }
            }
            else
            {
                dgvDecoderList[3, rowIndex].Value = current.Stop.ToString();
                edited.Stop = current.Stop;
            }

            // Only a changed start or stop triggers a save; kind edits are saved by
            // ComboBox_SelectionChangeCommitted instead.
            if( changed == true )
            {
                SaveSetting( edited );
            }
        }
        catch
        {

        }
    }

    private void SaveSetting( ChannelRecord setting )
    {
      // The edit path passes a newly built record here, while the combo path passes the bound
      // record itself.
      _decoderSettingLists.ReplaceItem( setting );
    }

    private void DataGridView1_Validating( object sender , System.ComponentModel.CancelEventArgs e )
    {

    }

    /// <summary>
    /// Column 1 gets a combo commit handler; every other editable column's editor gets the digit
    /// filter, which CellParsing removes again.
    /// </summary>
    private void DataGridView1_EditingControlShowing( object sender , DataGridViewEditingControlShowingEventArgs e )
    {
        if (dgvDecoderList != null &&
            dgvDecoderList.CurrentCell.ColumnIndex == 1 &&
            e.Control is DataGridViewComboBoxEditingControl)
        {
            DataGridViewComboBoxEditingControl cb = e.Control as DataGridViewComboBoxEditingControl;
            if (cb != null)
            {
                cb.SelectionChangeCommitted +=
                    new EventHandler(ComboBox_SelectionChangeCommitted);
                return;
            }
        }
        else
        {
            this.dgvDecoderList.EditingControl.KeyPress += new KeyPressEventHandler(E_KeyPress);
        }
    }

    /// <summary>
    /// Writes Kind onto the bound record as soon as a choice is committed, without waiting for the
    /// cell edit to end, and then saves it.
    /// </summary>
    private void ComboBox_SelectionChangeCommitted( Object sender , EventArgs e )
    {
        if (dgvDecoderList.CurrentCell.ColumnIndex == 1)
        {
            DataGridViewComboBoxEditingControl editingControl  =  sender as DataGridViewComboBoxEditingControl;
            if( editingControl == null )
                return;

            Int32 rowIndex  =  editingControl.EditingControlRowIndex;


            ComboBox comboBox  =  sender as ComboBox;
            if( comboBox != null )
            {
                if(comboBox.SelectedValue != null)
                {
                    ChannelRecord setting = (ChannelRecord)dgvDecoderList.Rows[rowIndex].DataBoundItem;
                    setting.Kind = System.Convert.ToByte(comboBox.SelectedValue);
                    SaveSetting(setting);
                }
            }
        }
    }

    private void DataGridView1_CellParsing( object sender , DataGridViewCellParsingEventArgs e )
    {
        // Removing a fresh delegate works because delegates compare equal by target and method, so
        // this detaches the filter added in EditingControlShowing.
        dgvDecoderList.EditingControl.KeyPress -= new KeyPressEventHandler(E_KeyPress);
    }

    private void tlpLayout_Click( object sender , EventArgs e )
    {
      this.tlpLayout.Select();
    }

    /// <summary>
    /// Lets digits and backspace (character 8) through and marks every other key as handled, so
    /// typed codes hold no sign or separator.
    /// </summary>
    private void E_KeyPress(object sender, KeyPressEventArgs e) // 禁止输入非法字符
    {
        if (e.KeyChar >= '0' && e.KeyChar <= '9') //这是允许输入0-9数字 
        {
            e.Handled = false;
        }
        else if (e.KeyChar == 8) //这是允许输入退格键 
        {
            e.Handled = false;
        }
        else
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// The column order here fixes the indexes CellEndEdit reads (0 ID, 1 type, 2 start, 3 stop).
    /// The ID column is hidden and read-only, and users can neither add nor delete rows directly,
    /// so rows come only from the bound collection.
    /// </summary>
    private void InitializeComponent()
    {
        this.tlpLayout = new TableLayoutPanel();
        this.gbBasicSetting = new Label();
        this.dgvDecoderList = new DataGridView();
        this.btnDel = new Button();
        this.btnAdd = new Button();
        this.TransGroupColumn = new DataGridViewTextBoxColumn();
        this.TransTypeColumn = new DataGridViewComboBoxColumn();
        this.TransCodeColumn = new DataGridViewTextBoxColumn();
        this.RecvCodeColumn = new DataGridViewTextBoxColumn();
        this.tlpLayout.SuspendLayout();
        ((ISupportInitialize)this.dgvDecoderList).BeginInit();
        this.SuspendLayout();
        //
        // tlpLayout
        //
        this.tlpLayout.ColumnCount = 6;
        this.tlpLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        this.tlpLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 66.66666F));
        this.tlpLayout.ColumnStyles.Add(new ColumnStyle());
        this.tlpLayout.ColumnStyles.Add(new ColumnStyle());
        this.tlpLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
        this.tlpLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 36F));
        this.tlpLayout.Controls.Add(this.gbBasicSetting, 1, 0);
        this.tlpLayout.Controls.Add(this.dgvDecoderList, 2, 2);
        this.tlpLayout.Controls.Add(this.btnDel, 3, 5);
        this.tlpLayout.Controls.Add(this.btnAdd, 3, 4);
        this.tlpLayout.Dock = DockStyle.Fill;
        this.tlpLayout.Location = new Point(0, 0);
        this.tlpLayout.Name = ResourceStrings2.GetString(-231503353);
        this.tlpLayout.RowCount = 8;
        this.tlpLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        this.tlpLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.tlpLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.tlpLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.tlpLayout.RowStyles.Add(new RowStyle());
        this.tlpLayout.RowStyles.Add(new RowStyle());
        this.tlpLayout.RowStyles.Add(new RowStyle());
        this.tlpLayout.RowStyles.Add(new RowStyle());
        this.tlpLayout.Size = new Size(567, 418);
        this.tlpLayout.TabIndex = 0;
        this.tlpLayout.Click += new EventHandler(this.tlpLayout_Click);
        //
        // gbBasicSetting
        //
        this.gbBasicSetting.AutoSize = true;
        this.gbBasicSetting.BackColor = SystemColors.ActiveBorder;
        this.tlpLayout.SetColumnSpan(this.gbBasicSetting, 4);
        this.gbBasicSetting.Dock = DockStyle.Fill;
        this.gbBasicSetting.Font = new Font(ResourceStrings2.GetString(-231503244), 15.75F, FontStyle.Bold);
        this.gbBasicSetting.Location = new Point(20, 0);
        this.gbBasicSetting.Margin = new Padding(0);
        this.gbBasicSetting.Name = ResourceStrings2.GetString(-231503249);
        this.gbBasicSetting.Size = new Size(511, 30);
        this.gbBasicSetting.TabIndex = 59;
        this.gbBasicSetting.Text = ResourceStrings2.GetString(-231503265);
        this.gbBasicSetting.TextAlign = ContentAlignment.MiddleCenter;
        //
        // dgvDecoderList
        //
        this.dgvDecoderList.AllowUserToAddRows = false;
        this.dgvDecoderList.AllowUserToDeleteRows = false;
        this.dgvDecoderList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgvDecoderList.Columns.AddRange(new DataGridViewColumn[] {
            this.TransGroupColumn,
            this.TransTypeColumn,
            this.TransCodeColumn,
            this.RecvCodeColumn});
        this.dgvDecoderList.Dock = DockStyle.Fill;
        this.dgvDecoderList.Location = new Point(39, 53);
        this.dgvDecoderList.MultiSelect = false;
        this.dgvDecoderList.Name = ResourceStrings2.GetString(-231503284);
        this.tlpLayout.SetRowSpan(this.dgvDecoderList, 6);
        this.dgvDecoderList.RowTemplate.Height = 25;
        this.dgvDecoderList.SelectionMode = DataGridViewSelectionMode.CellSelect;
        this.dgvDecoderList.Size = new Size(400, 362);
        this.dgvDecoderList.TabIndex = 3;
        this.dgvDecoderList.CellClick += new DataGridViewCellEventHandler(this.dgvDecoderList_CellClick);
        this.dgvDecoderList.CellEndEdit += new DataGridViewCellEventHandler(this.dgvDecoderList_CellEndEdit);
        this.dgvDecoderList.CellParsing += new DataGridViewCellParsingEventHandler(this.DataGridView1_CellParsing);
        this.dgvDecoderList.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.DataGridView1_EditingControlShowing);
        this.dgvDecoderList.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.DataGridView1_RowPostPaint);
        //
        // btnDel
        //
        this.btnDel.Anchor = AnchorStyles.Top;
        this.btnDel.Location = new Point(445, 129);
        this.btnDel.Name = ResourceStrings2.GetString(-231503290);
        this.btnDel.Size = new Size(75, 30);
        this.btnDel.TabIndex = 121;
        this.btnDel.Text = ResourceStrings2.GetString(-231503177);
        this.btnDel.UseVisualStyleBackColor = true;
        this.btnDel.Click += new EventHandler(this.btnDel_Click);
        //
        // btnAdd
        //
        this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
        this.btnAdd.Location = new Point(445, 93);
        this.btnAdd.Name = ResourceStrings2.GetString(-231503198);
        this.btnAdd.Size = new Size(75, 30);
        this.btnAdd.TabIndex = 119;
        this.btnAdd.Text = ResourceStrings2.GetString(-231503216);
        this.btnAdd.UseVisualStyleBackColor = true;
        this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
        //
        // TransGroupColumn
        //
        this.TransGroupColumn.HeaderText = ResourceStrings2.GetString(-231503221);
        this.TransGroupColumn.Name = "DESIndexColumn";
        this.TransGroupColumn.ReadOnly = true;
        this.TransGroupColumn.Visible = false;
        this.TransGroupColumn.Width = 80;
        //
        // TransTypeColumn
        //
        this.TransTypeColumn.HeaderText = ResourceStrings2.GetString(-231503228);
        this.TransTypeColumn.Name = "TransTypeColumn";
        this.TransTypeColumn.Resizable = DataGridViewTriState.True;
        this.TransTypeColumn.SortMode = DataGridViewColumnSortMode.Automatic;
        this.TransTypeColumn.Width = 80;
        //
        // TransCodeColumn
        //
        this.TransCodeColumn.HeaderText = ResourceStrings2.GetString(-231503120);
        this.TransCodeColumn.MaxInputLength = 10;
        this.TransCodeColumn.Name = "TransCodeColumn";
        this.TransCodeColumn.Width = 80;
        //
        // RecvCodeColumn
        //
        this.RecvCodeColumn.HeaderText = ResourceStrings2.GetString(-231503121);
        this.RecvCodeColumn.MaxInputLength = 16;
        this.RecvCodeColumn.Name = "RecvCodeColumn";
        this.RecvCodeColumn.Resizable = DataGridViewTriState.True;
        this.RecvCodeColumn.Width = 80;
        //
        // ChannelListControl
        //
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tlpLayout);
        this.Name = ResourceStrings2.GetString(-231503138);
        this.Size = new Size(567, 418);
        this.Load += new EventHandler(this.ChannelListControl_Load);
        this.Validating += new CancelEventHandler(this.DataGridView1_Validating);
        this.tlpLayout.ResumeLayout(false);
        this.tlpLayout.PerformLayout();
        ((ISupportInitialize)this.dgvDecoderList).EndInit();
        this.ResumeLayout(false);
    }

#endregion
}
