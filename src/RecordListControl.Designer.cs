using System.Windows.Forms;

public sealed partial class RecordListControl : UserControl
{
    /// <summary> 
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 组件设计器生成的代码

    /// <summary> 
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordListControl));
            this.dataGridNodes = new System.Windows.Forms.DataGridView();
            this.checkBox1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.verify = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonMove = new System.Windows.Forms.Button();
            this.buttonGroup = new System.Windows.Forms.ComboBox();
            this.buttonDel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.checkBox_haveAll = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridNodes)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridNodes
            // 
            this.dataGridNodes.AllowUserToAddRows = false;
            this.dataGridNodes.AllowUserToDeleteRows = false;
            this.dataGridNodes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridNodes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.checkBox1,
            this.name,
            this.type,
            this.verify});
            this.dataGridNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridNodes.Location = new System.Drawing.Point(0, 42);
            this.dataGridNodes.Name = "dataGridNodes";
            this.dataGridNodes.ReadOnly = true;
            this.dataGridNodes.RowTemplate.Height = 23;
            this.dataGridNodes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridNodes.Size = new System.Drawing.Size(579, 429);
            this.dataGridNodes.TabIndex = 3;
            this.dataGridNodes.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridNodes_CellClick);
            this.dataGridNodes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridNodes_CellDoubleClick);
            this.dataGridNodes.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridNodes_RowPostPaint);
            // 
            // checkBox1
            // 
            this.checkBox1.FalseValue = "False";
            this.checkBox1.HeaderText = "";
            this.checkBox1.IndeterminateValue = "False";
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.ReadOnly = true;
            this.checkBox1.TrueValue = "True";
            this.checkBox1.Width = 30;
            // 
            // name
            // 
            this.name.HeaderText = "名称";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.Width = 300;
            // 
            // type
            // 
            this.type.HeaderText = "类型";
            this.type.Name = "type";
            this.type.ReadOnly = true;
            // 
            // verify
            // 
            this.verify.HeaderText = "验证状态";
            this.verify.Name = "verify";
            this.verify.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonMove);
            this.panel1.Controls.Add(this.buttonGroup);
            this.panel1.Controls.Add(this.buttonDel);
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(579, 42);
            this.panel1.TabIndex = 2;
            // 
            // buttonMove
            // 
            this.buttonMove.Image = ((System.Drawing.Image)(resources.GetObject("buttonMove.Image")));
            this.buttonMove.Location = new System.Drawing.Point(219, 3);
            this.buttonMove.Name = "buttonMove";
            this.buttonMove.Size = new System.Drawing.Size(56, 33);
            this.buttonMove.TabIndex = 6;
            this.buttonMove.UseVisualStyleBackColor = true;
            this.buttonMove.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // buttonGroup
            // 
            this.buttonGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.buttonGroup.FormattingEnabled = true;
            this.buttonGroup.Location = new System.Drawing.Point(308, 10);
            this.buttonGroup.Name = "buttonGroup";
            this.buttonGroup.Size = new System.Drawing.Size(185, 20);
            this.buttonGroup.TabIndex = 4;
            this.buttonGroup.SelectedIndexChanged += new System.EventHandler(this.buttonGroup_SelectedIndexChanged);
            // 
            // buttonDel
            // 
            this.buttonDel.Image = ((System.Drawing.Image)(resources.GetObject("buttonDel.Image")));
            this.buttonDel.Location = new System.Drawing.Point(136, 3);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(57, 33);
            this.buttonDel.TabIndex = 2;
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
            this.buttonAdd.Location = new System.Drawing.Point(55, 3);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(57, 33);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // checkBox_haveAll
            // 
            this.checkBox_haveAll.AutoSize = true;
            this.checkBox_haveAll.Location = new System.Drawing.Point(50, 46);
            this.checkBox_haveAll.Name = "checkBox_haveAll";
            this.checkBox_haveAll.Size = new System.Drawing.Size(15, 14);
            this.checkBox_haveAll.TabIndex = 5;
            this.checkBox_haveAll.UseVisualStyleBackColor = true;
            this.checkBox_haveAll.CheckedChanged += new System.EventHandler(this.checkBox_haveAll_CheckedChanged);
            // 
            // RecordListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox_haveAll);
            this.Controls.Add(this.dataGridNodes);
            this.Controls.Add(this.panel1);
            this.Name = "qr";
            this.Size = new System.Drawing.Size(579, 471);
            this.Load += new System.EventHandler(this.RecordListControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridNodes)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.DataGridView dataGridNodes;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.ComboBox buttonGroup;
    private System.Windows.Forms.Button buttonDel;
    private System.Windows.Forms.Button buttonAdd;
    private System.Windows.Forms.DataGridViewCheckBoxColumn checkBox1;
    private System.Windows.Forms.DataGridViewTextBoxColumn name;
    private System.Windows.Forms.DataGridViewTextBoxColumn type;
    private System.Windows.Forms.DataGridViewTextBoxColumn verify;
    private System.Windows.Forms.Button buttonMove;
    private System.Windows.Forms.CheckBox checkBox_haveAll;
}
