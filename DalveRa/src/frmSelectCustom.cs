/*
 * Presents a customer picker dialog. LoadData fills the read-only grid from COPI01, and
 * SelectProduct returns the code in column 0 of the current row through m_TextSelect. Typing or
 * switching radio buttons reloads with a 50-row cap; the query button reloads without it. The OK
 * button, a double-click and Enter all end in SelectProduct, which closes with Yes, while cancel
 * closes with No. Callers should read m_TextSelect only after a Yes result.
 */
namespace DalveRa
{
    using ERP.Plugins;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using UILibrary.SkinForm;
    using UILibrary.WinControls;

    /// <summary>
    /// 选择客户 (CopPlugin SPL01): lists the customers not deleted (COPI01 MA023=0); Yes hands the
    /// chosen customer code back in m_TextSelect.
    /// </summary>
    public class frmSelectCustom : VistaSkinForm
    {
        private VistaButton vistaButton2;
        public TextBox textBox1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private VistaButton vistaButton3;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private Label label1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column13;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private VistaButton vistaButton4;
        private Label label2;
        public IPluginContext m_context = null;
        /// <summary>
        /// Stays empty unless the dialog closes with Yes.
        /// </summary>
        public string m_TextSelect = "";
        private IContainer components = null;

        public frmSelectCustom(IPluginContext context)
        {
            this.m_context = context;
            this.InitializeComponent();
            // CheckedChanged was wired in InitializeComponent, so checking radioButton1 here fills
            // the grid once at construction, using the capped query and the search text "%%".
            this.radioButton1.Checked = true;
        }

        private void SelectProduct()
        {
            // CurrentCell is null when the grid has no rows, for example after a search that
            // matched nothing, and the dialog then stays open.
            if (this.dataGridViewEx1.CurrentCell == null)
            {
                this.m_context.MessageBoxEx("请先选择一客户", "", "0");
                this.textBox1.Focus();
                this.textBox1.SelectAll();
            }
            else
            {
                // Column 0 holds MA001 because LoadData copies the selected columns into the grid
                // in select order.
                this.m_TextSelect = this.dataGridViewEx1[0, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                base.DialogResult = DialogResult.Yes;
                base.Close();
            }
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            this.SelectProduct();
        }

        private void vistaButton3_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.No;
            base.Close();
        }

        /// <summary>
        /// i of 1 drops the TOP 50 limit.
        /// </summary>
        public void LoadData(int i = 0)
        {
            // The text is passed as parameter @p0 rather than spliced into the SQL, so typing abc
            // searches for %abc%.
            string keyword = "%" + this.textBox1.Text + "%";
            string searchtext = this.radioButton1.Checked ? " ( MA002 like @p0 or MA001 like @p0) " : " MA004 like @p0 ";
            // With i = 0 the statement starts "select TOP 50 MA001,..."; with i = 1 the
            // placeholder is empty and every match comes back, sorted by MA001.
            string sql = string.Format("select {0} MA001,MA002,MA003,MA005,MA008,MA013,MA014,MA004 from COPI01 where MA023=0 and {1} order by MA001", i == 1 ? "" : "TOP 50", searchtext);
            DataSet ds = this.m_context.m_IDataBase.GetDataSet(sql, 0, keyword);
            this.dataGridViewEx1.Rows.Clear();
            this.dataGridViewEx1.EnabledAutoSizeMode(false);
            if (ds != null)
            {
                for (int r = 0; r < ds.Tables[0].Rows.Count; r++)
                {
                    int index = this.dataGridViewEx1.Rows.Add();
                    // The 8 must equal both the selected column count and the grid column count,
                    // so adding a column means changing all three together.
                    for (int c = 0; c < 8; c++)
                    {
                        this.dataGridViewEx1[c, index].Value = ds.Tables[0].Rows[r][c].ToString();
                    }
                }
                ds.Dispose();
            }
            this.dataGridViewEx1.EnabledAutoSizeMode(true);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            this.LoadData(0);
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.SelectProduct();
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and one switch raises CheckedChanged on the
            // button unchecked and on the one checked, so the query runs twice.
            this.LoadData(0);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter is caught at form level, so it picks the current row even while the text box
            // has focus.
            if (keyData == Keys.Return)
            {
                this.SelectProduct();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void vistaButton4_Click(object sender, EventArgs e)
        {
            this.LoadData(1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSelectCustom));
            this.vistaButton2 = new VistaButton();
            this.textBox1 = new TextBox();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.vistaButton3 = new VistaButton();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column13 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.vistaButton4 = new VistaButton();
            this.label2 = new Label();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            base.SuspendLayout();
            this.vistaButton2.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonText = "确定";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(21, 402);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(143, 33);
            this.vistaButton2.TabIndex = 6;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            this.textBox1.Location = new Point(21, 66);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(319, 21);
            this.textBox1.TabIndex = 4;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.radioButton2.AutoSize = true;
            this.radioButton2.BackColor = Color.Transparent;
            this.radioButton2.Location = new Point(140, 44);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabIndex = 2;
            this.radioButton2.Text = "客户快捷码";
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            this.radioButton1.AutoSize = true;
            this.radioButton1.BackColor = Color.Transparent;
            this.radioButton1.Location = new Point(21, 44);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabIndex = 1;
            this.radioButton1.Text = "客户编号或名称";
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            this.vistaButton3.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.vistaButton3.BackColor = Color.Transparent;
            this.vistaButton3.BaseColor = Color.Transparent;
            this.vistaButton3.ButtonText = "取消";
            this.vistaButton3.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton3.GlowColor = Color.MintCream;
            this.vistaButton3.Location = new Point(175, 402);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(97, 33);
            this.vistaButton3.TabIndex = 7;
            this.vistaButton3.Click += new EventHandler(this.vistaButton3_Click);
            this.dataGridViewEx1.AllowUserToAddRows = false;
            style.BackColor = Color.LightCyan;
            this.dataGridViewEx1.AlternatingRowsDefaultCellStyle = style;
            this.dataGridViewEx1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column4, this.Column5, this.Column2, this.Column3, this.Column13, this.Column7, this.Column8 });
            this.dataGridViewEx1.Location = new Point(21, 93);
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(699, 303);
            this.dataGridViewEx1.TabIndex = 0;
            this.dataGridViewEx1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellDoubleClick);
            this.Column1.HeaderText = "客户编号";
            this.Column1.Name = "Column1";
            this.Column4.HeaderText = "客户名称";
            this.Column4.Name = "Column4";
            this.Column5.HeaderText = "联系人";
            this.Column5.Name = "Column5";
            this.Column2.HeaderText = "电话";
            this.Column2.Name = "Column2";
            this.Column3.HeaderText = "手机";
            this.Column3.Name = "Column3";
            this.Column13.HeaderText = "积分";
            this.Column13.Name = "Column13";
            this.Column7.HeaderText = "最近消费";
            this.Column7.Name = "Column7";
            this.Column8.HeaderText = "快捷码";
            this.Column8.Name = "Column8";
            this.label1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = SystemColors.ButtonShadow;
            this.label1.Location = new Point(298, 411);
            this.label1.Name = "label1";
            this.label1.Text = "双击可选择";
            this.vistaButton4.BackColor = Color.Transparent;
            this.vistaButton4.BaseColor = Color.Transparent;
            this.vistaButton4.ButtonText = "查询";
            this.vistaButton4.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton4.GlowColor = Color.MintCream;
            this.vistaButton4.Location = new Point(346, 62);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new Size(61, 25);
            this.vistaButton4.TabIndex = 5;
            this.vistaButton4.Click += new EventHandler(this.vistaButton4_Click);
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.ForeColor = SystemColors.ButtonShadow;
            this.label2.Location = new Point(413, 69);
            this.label2.Name = "label2";
            this.label2.Text = "默认仅显示最匹配的前50条记录.";
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(732, 455);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.dataGridViewEx1);
            base.Controls.Add(this.vistaButton3);
            base.Controls.Add(this.vistaButton4);
            base.Controls.Add(this.vistaButton2);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.radioButton2);
            base.Controls.Add(this.radioButton1);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "frmSelectCustom";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择客户";
            ((ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
